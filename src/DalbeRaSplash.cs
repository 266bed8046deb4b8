/*
 * Displays a logo splash over the whole screen for a configured number of seconds, then switches
 * to the scene at intNextLevelID. Start clears fltTimerForSplash and Update grows it by the frame
 * time. OnGUI both ends the splash when the timer passes the limit and draws the logo frame. The
 * frame is a 3×3 grid of tiles built from the screen height, from the colour or black-and-white
 * set, with a 3:2 centre image on top.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DalbeRaSplash : MonoBehaviour
{
	/// <summary>
	/// Tiles 1–9 run left to right, top to bottom. Corners are square, the top and bottom middles
	/// stretch horizontally, the side middles stretch vertically, and tile 5 covers the interior.
	/// </summary>
	public	Texture	texBTLogoColorTile1;

	public	Texture	texBTLogoColorTile2;

	public	Texture	texBTLogoColorTile3;

	public	Texture	texBTLogoColorTile4;

	public	Texture	texBTLogoColorTile5;

	public	Texture	texBTLogoColorTile6;

	public	Texture	texBTLogoColorTile7;

	public	Texture	texBTLogoColorTile8;

	public	Texture	texBTLogoColorTile9;

	public	Texture	texBTLogoColorCenter;

	/// <summary>
	/// Alternative tile set, in the same order as the colour tiles; drawn when
	/// blnBTLogoHasWhiteBackground is false.
	/// </summary>
	public	Texture	texBTLogoBWTile1;

	public	Texture	texBTLogoBWTile2;

	public	Texture	texBTLogoBWTile3;

	public	Texture	texBTLogoBWTile4;

	public	Texture	texBTLogoBWTile5;

	public	Texture	texBTLogoBWTile6;

	public	Texture	texBTLogoBWTile7;

	public	Texture	texBTLogoBWTile8;

	public	Texture	texBTLogoBWTile9;

	public	Texture	texBTLogoBWTileCenter;

	/// <summary>
	/// True draws the colour textures, false the black-and-white ones.
	/// </summary>
	public	bool	blnBTLogoHasWhiteBackground;

	/// <summary>
	/// Scene build index loaded once the splash time is up.
	/// </summary>
	public	int	intNextLevelID;

	/// <summary>
	/// Duration in whole seconds; the scene changes only once the timer exceeds it.
	/// </summary>
	public	int	intShowSplashForSeconds;

	/// <summary>
	/// Elapsed seconds, accumulated in Update and compared in OnGUI.
	/// </summary>
	internal	float	fltTimerForSplash;

	public	DalbeRaSplash()
	{
	}

	public virtual void  Start()
	{
		this.fltTimerForSplash = 0f;
	}

	public virtual void  Update()
	{
		this.fltTimerForSplash = this.fltTimerForSplash + (1f * Time.deltaTime);
	}

	public virtual void  OnGUI()
	{
		if (((float)this.fltTimerForSplash) > ((float)this.intShowSplashForSeconds))
		{
			// Zeroing the timer before loading keeps further OnGUI passes in the same frame from
			// loading again, as long as the duration is not negative.
			this.fltTimerForSplash = 0f;
			Application.LoadLevel(this.intNextLevelID);
		}
		// One sixth of the screen height, rounded down: a 600-pixel-high screen gives 100-pixel
		// borders and a 400-pixel inner area.
		int tileSize = Screen.height / 6;
		if (blnBTLogoHasWhiteBackground)
		{
			GUI.DrawTexture(new Rect(((float)0), ((float)0), ((float)tileSize), ((float)tileSize)), texBTLogoColorTile1);
			// This width, the screen width less two corners, is what absorbs changes in screen
			// width.
			GUI.DrawTexture(new Rect(((float)tileSize), ((float)0), ((float)(Screen.width - tileSize * 2)), ((float)tileSize)), texBTLogoColorTile2);
			GUI.DrawTexture(new Rect(((float)(Screen.width - tileSize)), ((float)0), ((float)tileSize), ((float)tileSize)), texBTLogoColorTile3);
			GUI.DrawTexture(new Rect(((float)0), ((float)tileSize), ((float)tileSize), ((float)(Screen.height - tileSize * 2))), texBTLogoColorTile4);
			GUI.DrawTexture(new Rect(((float)tileSize), ((float)tileSize), ((float)(Screen.width - tileSize * 2)), ((float)(Screen.height - tileSize * 2))), texBTLogoColorTile5);
			GUI.DrawTexture(new Rect(((float)(Screen.width - tileSize)), ((float)tileSize), ((float)tileSize), ((float)(Screen.height - tileSize * 2))), texBTLogoColorTile6);
			GUI.DrawTexture(new Rect(((float)0), ((float)(Screen.height - tileSize)), ((float)tileSize), ((float)tileSize)), texBTLogoColorTile7);
			GUI.DrawTexture(new Rect(((float)tileSize), ((float)(Screen.height - tileSize)), ((float)(Screen.width - tileSize * 2)), ((float)tileSize)), texBTLogoColorTile8);
			GUI.DrawTexture(new Rect(((float)(Screen.width - tileSize)), ((float)(Screen.height - tileSize)), ((float)tileSize), ((float)tileSize)), texBTLogoColorTile9);
			// Centre image height is the inner height and its width is 1.5 times that, centred
			// across the screen. For 1024×768 that is 768×512 starting at x = 128, matching tile 5
			// exactly.
			GUI.DrawTexture(new Rect((Screen.width - (Screen.height - tileSize * 2) * 1.5f) / 2, ((float)tileSize), (Screen.height - tileSize * 2) * 1.5f, ((float)Screen.height - tileSize * 2)), texBTLogoColorCenter);
		}
		else
		{
			// Black-and-white tiles in the same positions as the colour branch.
			GUI.DrawTexture(new Rect(((float)0), ((float)0), ((float)tileSize), ((float)tileSize)), texBTLogoBWTile1);
			GUI.DrawTexture(new Rect(((float)tileSize), ((float)0), ((float)(Screen.width - tileSize * 2)), ((float)tileSize)), texBTLogoBWTile2);
			GUI.DrawTexture(new Rect(((float)(Screen.width - tileSize)), ((float)0), ((float)tileSize), ((float)tileSize)), texBTLogoBWTile3);
			GUI.DrawTexture(new Rect(((float)0), ((float)tileSize), ((float)tileSize), ((float)(Screen.height - tileSize * 2))), texBTLogoBWTile4);
			GUI.DrawTexture(new Rect(((float)tileSize), ((float)tileSize), ((float)(Screen.width - tileSize * 2)), ((float)(Screen.height - tileSize * 2))), texBTLogoBWTile5);
			GUI.DrawTexture(new Rect(((float)(Screen.width - tileSize)), ((float)tileSize), ((float)tileSize), ((float)(Screen.height - tileSize * 2))), texBTLogoBWTile6);
			GUI.DrawTexture(new Rect(((float)0), ((float)(Screen.height - tileSize)), ((float)tileSize), ((float)tileSize)), texBTLogoBWTile7);
			GUI.DrawTexture(new Rect(((float)tileSize), ((float)(Screen.height - tileSize)), ((float)(Screen.width - tileSize * 2)), ((float)tileSize)), texBTLogoBWTile8);
			GUI.DrawTexture(new Rect(((float)(Screen.width - tileSize)), ((float)(Screen.height - tileSize)), ((float)tileSize), ((float)tileSize)), texBTLogoBWTile9);
			GUI.DrawTexture(new Rect((Screen.width - (Screen.height - tileSize * 2) * 1.5f) / 2, ((float)tileSize), (Screen.height - tileSize * 2) * 1.5f, ((float)Screen.height - tileSize * 2)), texBTLogoBWTileCenter);
		}
	}

	/// <summary>
	/// Clears the timer as Start does.
	/// </summary>
	public virtual void  Main()
	{
		this.fltTimerForSplash = 0f;
	}

}
