/*
 * Each frame, gives this object the arrow material while the ball is at rest and not holed, and
 * the invisible material otherwise.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class arrow : MonoBehaviour
{
	public	Material	matArrow;

	public	Material	matInvisible;

	public	arrow()
	{
	}

	public virtual void  Update()
	{
		if ((((ballControl.speedX == 0) && (ballControl.speedY == 0)) && (ballControl.speedZ == 0)) && !game.isInHole)
		{
			(GetComponent<Renderer>()).material = matArrow;
		}
		else
		{
			(GetComponent<Renderer>()).material = matInvisible;
		}
	}

	public virtual void  Main()
	{
	}

}
