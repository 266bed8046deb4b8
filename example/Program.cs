// Does the engine's part for the scripts of src/ on the stand-in of stubs/: builds the levels in
// code, sets what Unity's Inspector would set (named textures, clips and materials stand for the
// art), runs frames, gives a player's input, sends the engine's collision and trigger messages,
// and prints what each job did. It has no physics of its own: where the ball rolls, it is placed.
using System;
using System.Linq;
using UnityEngine;
using static Levels;

public static class Levels
{
	/// <summary>
	/// Build sets these only for levels 2 and 3; after a splash build they still hold the earlier
	/// build's objects, which Scene.objects no longer has.
	/// </summary>
	public static GameObject ball, pivot, cam, shadow, arrowObject, limit, terrain, boost, hole;

	// 0 and 1: the splashes; 2: the test hole; 3: the course.
	public static void Build(int level)
	{
		// Each GameObject constructor adds itself to Scene.objects, and Scene.Frame runs every
		// script found there, so without this the old level's scripts would keep getting Start,
		// Update and OnGUI.
		Scene.objects.Clear();
		if (level < 2)
		{
			GameObject logo = new GameObject("Splash");
			// dynamic binds the assignments below at run time to whichever of the two splash types
			// was added.
			dynamic splash = level == 0 ? logo.AddComponent<DalbeRaPresents>() : logo.AddComponent<DalbeRaSplash>();
			// Only fields of exactly type Texture are filled, each named after its field with the
			// first nine characters dropped; the splash test expects every drawn name to begin
			// with BW on level 0 and Color on level 1.
			foreach (var field in ((object)splash).GetType().GetFields().Where(f => f.FieldType == typeof(Texture)))
			{
				field.SetValue(splash, new Texture { name = field.Name.Substring(9) });
			}
			splash.blnBTLogoHasWhiteBackground = level == 1;
			splash.intNextLevelID = level + 1;
			splash.intShowSplashForSeconds = 3;
			return;
		}
		limit = new GameObject("FallLimit");
		limit.transform.position = new Vector3(0, -10, 0);
		limit.AddComponent<falllimit>();
		// The terrain spans y -3.5 to -2.5 and x, z from -100 to 100, so Place(20, -2, 0) puts the
		// ball over it and off the green, and x 500 puts it over nothing.
		terrain = Box("Terrain", "terrain", new Vector3(0, -3, 0), new Vector3(200, 1, 200));
		Box("Green", "Untagged", new Vector3(0, -0.5f, 0), new Vector3(10, 1, 30));
		ball = Box("Ball", "ball", new Vector3(0, 0.5f, 0), new Vector3(1, 1, 1));
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<AudioSource>();
		ballControl control = ball.AddComponent<ballControl>();
		// Nineteen textures, pBar0 to pBar18, give one for each rounded power from 0 to the peak
		// near 18 that the tests expect.
		control.pBar = Enumerable.Range(0, 19).Select(i => new Texture2D { name = "pBar" + i }).ToArray();
		control.btnTexture = new Texture2D { name = "button" };
		control.gSkin = new GUISkin { name = "skin" };
		control.ahhhhSound = new AudioClip { name = "ahhhh" };
		control.ballHitSound = new AudioClip { name = "hit" };
		control.terrainDelay = 1;
		pivot = new GameObject("CamPivot");
		cam = new GameObject("Camera") { tag = "ballCam" };
		cam.transform.parent = pivot.transform;
		cam.transform.localRotation = Quaternion.Euler(20, 0, 0);
		shadow = new GameObject("BallShadow");
		shadow.AddComponent<Projector>();
		camPivot turn = pivot.AddComponent<camPivot>();
		// At 0.5, a drag of 180 turns the view 90 degrees, so the next stroke goes along +x
		// instead of +z.
		turn.sensitivity = 0.5f;
		turn.bShadow = shadow;
		arrowObject = new GameObject("Arrow");
		arrowObject.AddComponent<Renderer>();
		arrow aim = arrowObject.AddComponent<arrow>();
		aim.matArrow = new Material { name = "matArrow" };
		aim.matInvisible = new Material { name = "matInvisible" };
		boost = Box("Booster", "Untagged", new Vector3(0, 0.5f, 8), new Vector3(2, 1, 2));
		// The turn makes forward (1, 0, 0); at power 20, one 0.02 s step from rest is expected to
		// give 20 × 0.02 = 0.4 along x.
		boost.transform.rotation = Quaternion.Euler(0, 90, 0);
		boost.AddComponent<booster>().boosterPower = 20;
		hole = Box("Hole", "Untagged", new Vector3(0, 0.5f, 14), new Vector3(1, 1, 1));
		if (level == 2)
		{
			hole.AddComponent<testhole>();
		}
		else
		{
			hole.AddComponent<game>();
		}
	}

	static GameObject Box(string name, string tag, Vector3 at, Vector3 size)
	{
		GameObject box = new GameObject(name) { tag = tag };
		box.transform.position = at;
		box.AddComponent<Collider>().size = size;
		return box;
	}

	public static void Run(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			Scene.Frame();
		}
	}

	// A click on the stroke button that ballControl.OnGUI draws.
	public static void Press()
	{
		// (512, 700) is taken to lie in the button's rectangle; Scene.Frame sends MouseUp only
		// while GUI.click is set, and clears it after the frame.
		GUI.click = new Vector2(512, 700);
		Scene.Frame();
	}

	public static ballControl Control => ball.GetComponent<ballControl>();
	public static Rigidbody Body => ball.GetComponent<Rigidbody>();
	public static Collider BallCollider => ball.GetComponent<Collider>();
	/// <summary>
	/// GUI.drawn is emptied at the start of each frame, so this is the last bar that the latest
	/// frame drew, or none.
	/// </summary>
	public static string Bar => GUI.drawn.Select(d => d.image.name).LastOrDefault(n => n.StartsWith("pBar")) ?? "none";
	public static int Mask => shadow.GetComponent<Projector>().ignoreLayers;
	public static string Arrow => arrowObject.GetComponent<Renderer>().material.name;
	/// <summary>
	/// Nothing clears played, so this lists every clip since Build, as in ahhhh ahhhh.
	/// </summary>
	public static string Sounds => string.Join(" ", ball.GetComponent<AudioSource>().played);

	public static void Place(float x, float y, float z)
	{
		ball.transform.position = new Vector3(x, y, z);
	}

	// Builds the level that the last Application.LoadLevel asked for.
	public static int Load()
	{
		// .Value throws if no level was asked for; clearing the request lets Main's next wait loop
		// run until the new level asks again.
		int level = Application.requestedLevel.Value;
		Application.requestedLevel = null;
		Build(level);
		return level;
	}
}

public static class Program
{
	public static void Main()
	{
		Build(0);
		for (int level = 0; level < 2; level++)
		{
			int frames = 0;
			for (; Application.requestedLevel == null; frames++)
			{
				Scene.Frame();
			}
			// tiles is GUI.drawn itself, not a copy, so it is read before the next frame clears
			// it; it holds what the frame that asked for the next level drew.
			var tiles = GUI.drawn;
			Console.WriteLine($"1. level {level}: {tiles.Count} textures at {Screen.width}x{Screen.height}: {tiles[0].image} {tiles[0].rect}, {tiles[4].image} {tiles[4].rect}, {tiles[9].image} {tiles[9].rect}");
			Console.WriteLine($"   after {frames} frames ({frames * Time.deltaTime:F2} s) it loads level {Application.requestedLevel}");
			Load();
		}

		Console.WriteLine("Level 2, the test hole:");
		// A left release starts the charge; Scene.Frame clears the release after one frame, so
		// each release lasts exactly one frame.
		Input.mouseButtonsUp.Add(0);
		Run(1);
		Run(50);
		Console.WriteLine($"3. left release: bar {Bar} at power {ballControl.hitPower:F2}");
		Input.mouseButtonsUp.Add(0);
		Run(1);
		Console.WriteLine($"   left release: hit, velocity {Body.velocity}, hits {game.noOfHits}");
		// Nothing moves the ball, so it is stopped by hand and given a frame at rest before the
		// next stroke.
		Body.velocity = new Vector3(0, 0, 0);
		Run(1);
		Input.mouseButtonsUp.Add(0);
		Run(20);
		Console.WriteLine($"   left release: power {ballControl.hitPower:F2}, bar {Bar}");
		Input.mouseButtonsUp.Add(1);
		Run(1);
		Console.WriteLine($"   right release: power {ballControl.hitPower:F2}, bar {Bar}, clicks {Control.clicks}");
		hole.GetComponent<testhole>().OnTriggerEnter(BallCollider);
		Input.mouseButtonsUp.Add(0);
		Run(1);
		Console.WriteLine($"9. ball in the test hole: testhole.isInHole {testhole.isInHole}; a left release now: clicks {Control.clicks}");
		Application.LoadLevel(3);

		Console.WriteLine($"Level {Load()}, the course:");
		Run(1);
		Console.WriteLine($"8. at rest: arrow {Arrow}");
		Console.WriteLine($"7. shadow over the green: ignoreLayers {Mask}");
		Press();
		Run(1);
		string first = Bar;
		float top = 0;
		string peak = null, low = null;
		// Over 600 frames, 12 s, peak keeps the bar at the highest power seen and low keeps the
		// first pBar0 after it.
		for (int i = 0; i < 600; i++)
		{
			Run(1);
			if (ballControl.hitPower > top)
			{
				top = ballControl.hitPower;
				peak = Bar;
			}
			else if (peak != null && low == null && Bar == "pBar0")
			{
				low = Bar;
			}
		}
		Console.WriteLine($"2. first press: bar {first}; it climbs to {peak} (power {top:F2}), falls to {low}, climbs again to {Bar}");
		// For comparison, the button test strikes at power 10 and expects velocity (0, 0, 10), one
		// hit, the hit sound, a reset point of (0, 0.7, 0) for a ball at (0, 0.5, 0), and power 0.
		Press();
		Run(1);
		Console.WriteLine($"   second press: velocity {Body.velocity}, hits {game.noOfHits}, sound {Sounds}, reset point {Control.hitPosition}, power {ballControl.hitPower}, bar {Bar}");
		Console.WriteLine($"8. moving: arrow {Arrow}");

		Place(20, -2, 0);
		Run(1);
		Console.WriteLine($"7. shadow over terrain: ignoreLayers {Mask}");
		Place(500, 0.5f, 0);
		Run(1);
		Console.WriteLine($"   shadow over nothing: ignoreLayers {Mask}");
		Place(20, -2, 0);
		Control.OnCollisionEnter(new Collision { gameObject = terrain });
		Console.WriteLine($"4. terrain: ball at {ball.transform.position}, velocity {Body.velocity}, sounds {Sounds}");
		// With useDelay the return waits terrainDelay seconds; the loop ends once the ball is back
		// at x 0, the reset point's x from the stroke at the origin.
		Control.useDelay = true;
		Place(20, -2, 0);
		Control.OnCollisionEnter(new Collision { gameObject = terrain });
		int waited = 0;
		for (; ball.transform.position.x != 0; waited++)
		{
			Run(1);
		}
		Console.WriteLine($"   terrain with useDelay, terrainDelay {Control.terrainDelay}: ball back at {ball.transform.position} after {waited * Time.deltaTime:F2} s");

		Place(20, -2, 0);
		Control.OnCollisionEnter(new Collision { gameObject = terrain });
		// Falling below the limit returns the ball at once, and the pending delayed return then
		// adds no further sound.
		Place(0, -20, 0);
		Run(1);
		Console.WriteLine($"5. below the limit {falllimit.fallLimit}: ball at {ball.transform.position}, velocity {Body.velocity}");
		string before = Sounds;
		Run(100);
		Console.WriteLine($"   the pending terrain return was cancelled: sounds {before}, and 2 s later {Sounds}");
		limit.GetComponent<falllimit>().OnDrawGizmos();
		Console.WriteLine($"   editor: {string.Join(", ", Gizmos.lines.Select(l => $"line {l.from} to {l.to}"))}, sphere at {Gizmos.spheres[0].center} radius {Gizmos.spheres[0].radius}, colour {(Gizmos.lines[0].color.Equals(Color.red) ? "red" : "not red")}");

		boost.GetComponent<booster>().OnTriggerStay(BallCollider);
		Console.WriteLine($"6. booster along {boost.transform.forward}, power {boost.GetComponent<booster>().boosterPower}: velocity {Body.velocity} after one step of {Time.deltaTime} s");
		Body.velocity = new Vector3(0, 0, 0);
		Run(1);

		Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(180, 0) } };
		Run(1);
		Console.WriteLine($"7. a drag of 180 at sensitivity 0.5: camera forward {cam.transform.forward}");
		Press();
		Run(100);
		Press();
		Console.WriteLine($"   next hit: velocity {Body.velocity}, along {Body.velocity.normalized}");
		Body.velocity = new Vector3(0, 0, 0);
		Run(1);

		// Once the ball is in the hole, a press counts no click, the arrow hides, and the pivot
		// stays put instead of following the ball.
		hole.GetComponent<game>().OnTriggerEnter(BallCollider);
		Place(0, 0.5f, 14);
		Press();
		Console.WriteLine($"9. ball in the hole: game.isInHole {game.isInHole}; a press: clicks {Control.clicks}; arrow {Arrow}; camera pivot stays at {pivot.transform.position}");
		Input.keys.Add("escape");
		Run(1);
		pivot.GetComponent<camPivot>().OnDrawGizmos();
		Console.WriteLine($"7. Escape: quit asked {Application.quitRequested}; editor icon {Gizmos.icons[0].name} at {Gizmos.icons[0].center}");
	}
}
