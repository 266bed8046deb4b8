using System;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// The course's state, read by ballControl, arrow and camPivot. It sits on the hole: the ball
/// entering the hole's trigger ends the strokes.
/// </summary>
[Serializable]
public class game : MonoBehaviour
{
	[NonSerialized]
	public static bool isInHole;

	[NonSerialized]
	public static int menu;

	[NonSerialized]
	public static int gameMenu;

	[NonSerialized]
	public static int noOfHits;

	public	game()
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
