/*
 * While a body stays inside this trigger, pushes it along this object's forward axis with
 * boosterPower acceleration every physics step.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class booster : MonoBehaviour
{
	public	booster()
	{
	}

	public virtual void  OnTriggerStay(Collider col)
	{
		Vector3 boostDirection = this.transform.forward;
		col.GetComponent<Rigidbody>().AddForce(boostDirection.normalized * this.boosterPower, ForceMode.Acceleration);
	}

	public virtual void  Main()
	{
	}

	public	float	boosterPower;

}
