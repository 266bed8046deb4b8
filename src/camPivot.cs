/*
 * Keeps a camera pivot on the ball and turns it about the vertical axis with one-finger horizontal
 * drags. A downward raycast switches the shadow projector's ignored layers depending on whether
 * the ground below is terrain. Pressing Escape quits the application.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class camPivot : MonoBehaviour
{
	public	float	sensitivity;

	public	float	deltaMouseX;

	public	GameObject	ballObject;

	public	GameObject	bShadow;

	public	camPivot()
	{
	}

	public virtual void  Start()
	{
		this.ballObject = GameObject.FindWithTag("ball");
		this.transform.rotation = this.ballObject.transform.rotation;
		// Starts with the mask used over non-terrain ground until Update's raycast picks one.
		this.bShadow.GetComponent<Projector>().ignoreLayers = 1280;
	}

	public virtual void  OnDrawGizmos()
	{
		Gizmos.DrawIcon(this.transform.position, "camcontrol.png");
	}

	public virtual void  Update()
	{
		if (game.isInHole == false)
		{
			this.transform.position = new Vector3(this.ballObject.transform.position.x, this.ballObject.transform.position.y, this.ballObject.transform.position.z);
			// Only a single moving touch turns the pivot; deltaPosition.x times sensitivity gives
			// the degrees of yaw.
			if ((Input.touchCount == 1) && (Input.GetTouch(0).phase == TouchPhase.Moved))
			{
				Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;
				this.transform.Rotate(0, touchDeltaPosition.x * this.sensitivity, 0);
			}
		}
		RaycastHit hit;
		if (Physics.Raycast(this.transform.position, new Vector3(0, -1, 0), out hit))
		{
			if (UnityRuntimeServices.Equals(hit.collider.tag, "terrain") || UnityRuntimeServices.Equals((hit.collider).name, "Terrain"))
			{
				this.bShadow.GetComponent<Projector>().ignoreLayers = 256;
			}
			else
			{
				this.bShadow.GetComponent<Projector>().ignoreLayers = 1280;
			}
		}
		if (Input.GetKey("escape"))
		{
			Application.Quit();
		}
	}

	public virtual void  Main()
	{
	}

}
