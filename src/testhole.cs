using System;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// The test hole's state, read by ballControl's mouse path. It sits on the hole: the ball
/// entering the hole's trigger ends the strokes.
/// </summary>
[Serializable]
public class testhole : MonoBehaviour
{
	[NonSerialized]
	public static bool isInHole;

	[NonSerialized]
	public static int menu;

	[NonSerialized]
	public static int gameMenu;

	public	testhole()
	{
	}

	public virtual void  OnTriggerEnter(Collider col)
	{
		if (UnityRuntimeServices.Equals(col.gameObject.tag, "ball"))
		{
			isInHole = true;
		}
	}

	public virtual void  Main()
	{
	}

}
