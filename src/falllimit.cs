/*
 * Each frame, publishes this object's height as the static fallLimit the ball checks against. In
 * the editor it marks that height with a red cross of 2000-unit lines and a sphere.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class falllimit : MonoBehaviour
{
	public	Vector3	xPlus;

	public	Vector3	xMinus;

	public	Vector3	zPlus;

	public	Vector3	zMinus;

	[NonSerialized]
	public static float fallLimit;

	public	falllimit()
	{
	}

	public virtual void  Update()
	{
		// Read from the transform every frame, so moving this object moves the limit.
		fallLimit = (this.transform).position.y;
	}

	public virtual void  OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		this.xPlus = (this.transform).position;
		this.xPlus.x = this.xPlus.x + 1000f;
		this.xMinus = (this.transform).position;
		this.xMinus.x = this.xMinus.x - 1000f;
		this.zPlus = (this.transform).position;
		this.zPlus.z = this.zPlus.z + 1000f;
		this.zMinus = (this.transform).position;
		this.zMinus.z = this.zMinus.z - 1000f;
		 Gizmos.DrawLine(this.xMinus, this.xPlus);
		 Gizmos.DrawLine(this.zMinus, this.zPlus);
		 Gizmos.DrawSphere((this.transform).position, 0.5f);
	}

	public virtual void  Main()
	{
	}

}
