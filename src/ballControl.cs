/*
 * Drives the golf ball with a two-press shot: the first press starts a power meter rising and
 * falling between 0 and 18, and the second fires an impulse along the camera's level forward
 * direction. Update runs the meter, the delayed reset after touching terrain and the fall-limit
 * reset. It then copies the rigidbody velocity into static speedX/Y/Z, which other scripts read to
 * tell when the ball is at rest. OnGUI draws the meter and the shot button, and HitBall records
 * where the ball is put back after going out.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ballControl : MonoBehaviour
{
	public	Vector3	camDirection;

	public	GameObject	camObject;

	public	int	clicks;

	public	bool	powerDown;

	public	Vector3	hitPosition;

	/// <summary>
	/// Meter frames indexed by the rounded hitPower, so indices 0 through 18 need entries.
	/// </summary>
	public	Texture2D[]	pBar;

	public	Texture2D	btnTexture;

	public	GUISkin	gSkin;

	[NonSerialized]
	public static float hitPower;

	[NonSerialized]
	public static bool ballMove;

	[NonSerialized]
	public static float speedX;

	[NonSerialized]
	public static float speedY;

	[NonSerialized]
	public static float speedZ;

	[NonSerialized]
	public static int intCountM;

	public	AudioClip	ahhhhSound;

	public	AudioClip	ballHitSound;

	private	bool	outOfCourse;

	/// <summary>
	/// Seconds spent out of course so far, compared with terrainDelay in Update.
	/// </summary>
	private	float	counter;

	public	bool	useDelay;

	public	float	terrainDelay;

	public	ballControl()
	{
	}

	public virtual void  CheckSpeed()
	{
		// Called at the end of Update, so the at-rest checks in the next Update and OnGUI use this
		// velocity; they test for exactly 0.
		speedX = (GetComponent<Rigidbody>()).velocity.x;
		speedY = (GetComponent<Rigidbody>()).velocity.y;
		speedZ = (GetComponent<Rigidbody>()).velocity.z;
	}

	public virtual void  HitBall()
	{
		this.camObject = GameObject.FindWithTag("ballCam");
		this.camDirection = (Vector3)this.camObject.transform.forward;
		// Zeroing y keeps the shot level, and normalizing makes hitPower the whole impulse
		// whatever the camera's pitch.
		this.camDirection.y = 0;
		this.hitPosition = (Vector3)(this.transform).position;
		// Raised 0.2 so a returned ball lands slightly above the spot it was hit from.
		this.hitPosition.y = this.hitPosition.y + 0.2f;
		game.noOfHits++;
		 (GetComponent<AudioSource>()).PlayOneShot(ballHitSound);
		 (GetComponent<Rigidbody>()).AddForce((Vector3)(this.camDirection.normalized * hitPower), ForceMode.Impulse);
		this.clicks = 0;
		hitPower = 0;
	}

	public virtual void  OnCollisionEnter(Collision col)
	{
		if (UnityRuntimeServices.Equals((col.gameObject).name, "Terrain") || UnityRuntimeServices.Equals(col.gameObject.tag, "terrain"))
		{
			// With no delay the ball returns to hitPosition at once; otherwise Update returns it
			// after terrainDelay seconds.
			if (!this.useDelay)
			{
				(this.transform).position = (Vector3)this.hitPosition;
				 (GetComponent<AudioSource>()).PlayOneShot(ahhhhSound);
				 (GetComponent<Rigidbody>()).velocity = (Vector3)new Vector3(((float)0), ((float)0), ((float)0));
				return;
			}
			else
			{
				this.outOfCourse = true;
				return;
			}
		}
	}

	public virtual void  Update()
	{
		if (speedX == 0 && speedY == 0 && speedZ == 0 && !this.outOfCourse)
		{
			if (!game.isInHole && game.menu == game.gameMenu)
			{
				// The button's presses are read in OnGUI, as GUI calls work only there; the power
				// climbs here, once a frame.
				if ((this.clicks == 1))
				{
					// Power climbs 4 per second until it reaches 18, about 4.5 seconds. powerDown
					// then makes it fall at the same rate to 0, where the flag clears and it
					// climbs again.
					if (!(hitPower >= 18f) && !this.powerDown)
					{
						hitPower = hitPower + (4f * Time.deltaTime);
					}
					else
					{
						this.powerDown = true;
						if (hitPower > 0 && this.powerDown)
						{
							hitPower = hitPower - (4f * Time.deltaTime);
						}
						else
						{
							this.powerDown = false;
						}
					}
				}
			}
			if (!testhole.isInHole && testhole.menu == testhole.gameMenu)
			{
				if ((Input.GetMouseButtonUp(0)))
				{
					// Mouse releases count as presses: the first starts the meter and the second
					// fires.
					this.clicks++;
					if ((this.clicks == 2))
					{
						this.HitBall();
					}
				}
				// A right-button release cancels a shot in progress.
				if ((Input.GetMouseButtonUp(1)))
				{
					this.clicks = 0;
					hitPower = 0;
				}
				if ((this.clicks == 1))
				{
					if (!(hitPower >= 18f) && !this.powerDown)
					{
						hitPower = hitPower + (4f * Time.deltaTime);
					}
					else
					{
						this.powerDown = true;
						if (hitPower > 0 && this.powerDown)
						{
							hitPower = hitPower - (4f * Time.deltaTime);
						}
						else
						{
							this.powerDown = false;
						}
					}
				}
			}
		}
		// Counts time after a terrain touch; once terrainDelay is reached, the ball is put back
		// and stopped.
		if (this.useDelay && this.outOfCourse)
		{
			if (((float)this.counter) >= ((float)this.terrainDelay))
			{
				this.outOfCourse = false;
				this.counter = 0;
				(this.transform).position = (Vector3)this.hitPosition;
				 (GetComponent<AudioSource>()).PlayOneShot(ahhhhSound);
				 (GetComponent<Rigidbody>()).velocity = (Vector3)new Vector3(((float)0), ((float)0), ((float)0));
			}
			else
			{
				this.counter = this.counter + (1f * Time.deltaTime);
			}
		}
		// Dropping below the fall limit returns the ball at once and also cancels any pending
		// delayed reset.
		if (((float)(this.transform).position.y) < ((float)falllimit.fallLimit))
		{
			(this.transform).position = (Vector3)this.hitPosition;
			 (GetComponent<AudioSource>()).PlayOneShot(ahhhhSound);
			 (GetComponent<Rigidbody>()).velocity = (Vector3)new Vector3(((float)0), ((float)0), ((float)0));
			this.counter = 0;
			this.outOfCourse = false;
		}
		this.CheckSpeed();
	}

	public virtual void  OnGUI()
	{
		GUI.skin = this.gSkin;
		// Scales the GUI so these fixed rectangles, laid out for 1024×768, fit any screen.
		GUI.matrix = Matrix4x4.Scale(new Vector3(((float)Screen.width) / 1024f, ((float)Screen.height) / 768f, ((float)1)));
		if (this.clicks == 1)
		{
			// Round maps the power to a meter frame: 7.6 shows pBar[8].
			GUI.DrawTexture(new Rect(((float)449), ((float)368), ((float)126), ((float)66)), this.pBar[System.Convert.ToInt32(Mathf.Round(hitPower))]);
		}
		// The button appears only while the ball is at rest, no terrain reset is pending, the ball
		// is not holed and the game menu is active.
		if (speedX == 0 && speedY == 0 && speedZ == 0 && !this.outOfCourse
			 && !game.isInHole
			 && game.menu == game.gameMenu)
		{
			if (GUI.Button(new Rect(((float)449), ((float)622), ((float)126), ((float)146)), this.btnTexture))
			{
				this.clicks++;
				if ((this.clicks == 2))
				{
					this.HitBall();
				}
			}
		}
	}

	public virtual void  Main()
	{
	}

}
