/*
 * Checks each script's job by building a level with Levels.Build, running frames through
 * Scene.Frame, and calling the engine's collision, trigger and gizmo messages by hand. Expected
 * values follow from the layout: the fall limit at y -10, the booster's power of 20 turned toward
 * +x, nineteen bar textures and 0.02 s frames. Levels' fields and the scripts' statics outlive a
 * test, so the constructor resets the statics and parallel runs are turned off.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Levels;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds a level as the example does, runs its frames on the stand-in's frame call and
// sends the engine's messages. The scripts keep state in statics: each test starts them afresh.
public class JobTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before each one and undoes what
	/// earlier tests left in the statics and engine settings.
	/// </summary>
	public JobTests()
	{
		game.isInHole = testhole.isInHole = false;
		game.noOfHits = 0;
		ballControl.hitPower = ballControl.speedX = ballControl.speedY = ballControl.speedZ = 0;
		Application.requestedLevel = null;
		Application.quitRequested = false;
		Time.deltaTime = 0.02f;
		Screen.width = 1024;
		Screen.height = 768;
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		// Compares by distance, within 0.001, to allow for float rounding.
		Assert.True((expected - actual).magnitude < 0.001f, $"expected {expected}, got {actual}");
	}

	// Two presses on the stroke button, the second at power 10 in a frame that adds none.
	static void Stroke()
	{
		Press();
		ballControl.hitPower = 10;
		// With deltaTime 0, the second press's frame adds no power, so the hit is at exactly 10;
		// deltaTime is restored right after.
		Time.deltaTime = 0;
		Press();
		Time.deltaTime = 0.02f;
	}

	[Fact]
	public void Splash_DrawsTheFrameOfItsSetAndLoadsTheNextLevelOnlyAfterItsSeconds()
	{
		Screen.width = 1200;
		Screen.height = 600;
		// At 0.5 s per frame, six frames make the 3 seconds and the request comes on the seventh;
		// the rectangles below are for a 1200 by 600 screen.
		Time.deltaTime = 0.5f;
		for (int level = 0; level < 2; level++)
		{
			Build(level);
			// Build does not reset a request left by the previous splash, so it is cleared here.
			Application.requestedLevel = null;
			Run(6);
			Assert.Null(Application.requestedLevel);
			Run(1);
			Assert.Equal(level + 1, Application.requestedLevel);
			string set = level == 1 ? "Color" : "BW";
			Assert.Equal(10, GUI.drawn.Count);
			Assert.All(GUI.drawn, d => Assert.StartsWith(set, d.image.name));
			Assert.Equal(new Rect(0, 0, 100, 100), GUI.drawn[0].rect);
			Assert.Equal(new Rect(100, 0, 1000, 100), GUI.drawn[1].rect);
			Assert.Equal(new Rect(1100, 500, 100, 100), GUI.drawn[8].rect);
			Assert.Equal(new Rect(300, 100, 600, 400), GUI.drawn[9].rect);
			Assert.Empty(Scene.objects);
		}
	}

	[Fact]
	public void ButtonStroke_HitsHorizontallyAlongTheCameraWhateverItsPitch()
	{
		Build(3);
		// A steep 60-degree pitch shows that the hit still has no y part.
		cam.transform.localRotation = Quaternion.Euler(60, 0, 0);
		Run(1);
		Stroke();
		Near(new Vector3(0, 0, 10), Body.velocity);
		Assert.Equal(1, game.noOfHits);
		Assert.Equal("hit", Sounds);
		Near(new Vector3(0, 0.7f, 0), Control.hitPosition);
		Assert.Equal(0, ballControl.hitPower);
		Run(1);
		Assert.Equal("none", Bar);
	}

	[Fact]
	public void MouseStroke_LeftReleasesPressAndARightReleaseCancels()
	{
		Build(2);
		Run(1);
		Input.mouseButtonsUp.Add(0);
		Run(10);
		Assert.True(ballControl.hitPower > 0);
		Input.mouseButtonsUp.Add(1);
		Run(1);
		Assert.Equal(0, ballControl.hitPower);
		Assert.Equal(0, Control.clicks);
		Input.mouseButtonsUp.Add(0);
		Run(10);
		Input.mouseButtonsUp.Add(0);
		Run(1);
		Assert.Equal(1, game.noOfHits);
		Assert.True(Body.velocity.z > 0);
	}

	[Fact]
	public void Terrain_ByNameOrTag_ReturnsTheBallAtOnce()
	{
		Build(3);
		Run(1);
		Control.hitPosition = new Vector3(1, 0.7f, 2);
		// One object matches only by its name, Terrain, and the other only by its tag, terrain;
		// each must send the ball back.
		GameObject named = new GameObject("Terrain"), tagged = new GameObject("Rough") { tag = "terrain" };
		foreach (GameObject ground in new[] { named, tagged })
		{
			Place(20, -2, 0);
			Body.velocity = new Vector3(3, 0, 0);
			Control.OnCollisionEnter(new Collision { gameObject = ground });
			Near(Control.hitPosition, ball.transform.position);
			Near(new Vector3(0, 0, 0), Body.velocity);
		}
		Assert.Equal("ahhhh ahhhh", Sounds);
		Place(3, 0.5f, 3);
		Control.OnCollisionEnter(new Collision { gameObject = new GameObject("Green") });
		Near(new Vector3(3, 0.5f, 3), ball.transform.position);
	}

	[Fact]
	public void DelayedReturn_WaitsTerrainDelay_AndAFallBelowTheLimitCancelsIt()
	{
		Build(3);
		Run(1);
		Control.hitPosition = new Vector3(1, 0.7f, 2);
		Control.useDelay = true;
		// At 0.25 s per frame, terrainDelay 1 takes four frames, so the return shows on the fifth.
		Time.deltaTime = 0.25f;
		Place(20, -2, 0);
		Control.OnCollisionEnter(new Collision { gameObject = terrain });
		Run(4);
		Near(new Vector3(20, -2, 0), ball.transform.position);
		Run(1);
		Near(Control.hitPosition, ball.transform.position);
		Place(20, -2, 0);
		Control.OnCollisionEnter(new Collision { gameObject = terrain });
		Run(1);
		Near(new Vector3(20, -2, 0), ball.transform.position);
		// y -11 is below the limit at -10, which returns the ball at once.
		Place(0, -11, 0);
		Run(10);
		Near(Control.hitPosition, ball.transform.position);
		Assert.Equal("ahhhh ahhhh", Sounds);
	}

	[Fact]
	public void FallLimit_ReturnsABallBelowIt_AndItsMarkerShowsTheHeight()
	{
		Build(3);
		Run(1);
		Control.hitPosition = new Vector3(1, 0.7f, 2);
		Place(0, -11, 0);
		Body.velocity = new Vector3(0, -5, 0);
		Run(1);
		Near(Control.hitPosition, ball.transform.position);
		Near(new Vector3(0, 0, 0), Body.velocity);
		Assert.Equal("ahhhh", Sounds);
		// The Gizmos lists are static and only grow, so they are emptied before drawing.
		Gizmos.lines.Clear();
		Gizmos.spheres.Clear();
		limit.GetComponent<falllimit>().OnDrawGizmos();
		Assert.Equal(new[] { (new Vector3(-1000, -10, 0), new Vector3(1000, -10, 0), Color.red), (new Vector3(0, -10, -1000), new Vector3(0, -10, 1000), Color.red) }, Gizmos.lines);
		Assert.Equal((new Vector3(0, -10, 0), 0.5f, Color.red), Gizmos.spheres.Single());
	}

	[Fact]
	public void Booster_PushesAlongItsForward()
	{
		Build(3);
		// No frame runs first: OnTriggerStay from rest adds power 20 times deltaTime 0.02 along
		// the booster's forward, giving (0.4, 0, 0).
		boost.GetComponent<booster>().OnTriggerStay(BallCollider);
		Near(new Vector3(0.4f, 0, 0), Body.velocity);
	}

	[Fact]
	public void CameraPivot_FollowsTurnsWithADragSetsTheShadowMaskAndQuits()
	{
		Build(3);
		Run(1);
		Assert.Equal(1280, Mask);
		Place(20, -2, 0);
		Run(1);
		Near(ball.transform.position, pivot.transform.position);
		Assert.Equal(256, Mask);
		Place(500, 0.5f, 0);
		Run(1);
		Assert.Equal(256, Mask);
		Place(0, 0.5f, 0);
		// A drag of 180 at sensitivity 0.5 turns the pivot 90 degrees, so the stroke goes along
		// +x.
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(180, 0) } };
		Run(1);
		Stroke();
		Near(new Vector3(10, 0, 0), Body.velocity);
		Input.keys.Add("escape");
		Run(1);
		Assert.True(Application.quitRequested);
		Gizmos.icons.Clear();
		pivot.GetComponent<camPivot>().OnDrawGizmos();
		Assert.Equal("camcontrol.png", Gizmos.icons.Single().name);
	}

	[Fact]
	public void Arrow_ShowsOnlyWhileTheBallRests()
	{
		Build(3);
		Run(1);
		Assert.Equal("matArrow", Arrow);
		Body.velocity = new Vector3(0, 0, 1);
		Run(1);
		Assert.Equal("matInvisible", Arrow);
	}

	[Fact]
	public void Stroke_NeedsTheBallAtRestAndOnTheCourse()
	{
		Build(3);
		Body.velocity = new Vector3(1, 0, 0);
		Run(1);
		Press();
		Assert.Equal(0, Control.clicks);
		Body.velocity = new Vector3(0, 0, 0);
		Run(1);
		Control.useDelay = true;
		Control.OnCollisionEnter(new Collision { gameObject = terrain });
		Press();
		Assert.Equal(0, Control.clicks);
	}

	[Fact]
	public void PowerBar_ClimbsTo18FallsTo0AndClimbsAgain_ShowingTheRoundedPower()
	{
		Build(3);
		Run(1);
		Press();
		Run(1);
		// A click beside the button sends OnGUI more events, but the frame adds no more power.
		float start = ballControl.hitPower;
		GUI.click = new Vector2(10, 10);
		Run(1);
		float clickFrame = ballControl.hitPower - start;
		Run(1);
		// Compares the click frame's step with the next plain frame's step, to four decimal
		// places.
		Assert.Equal(clickFrame, ballControl.hitPower - start - clickFrame, 4);
		List<float> power = new List<float>();
		for (int i = 0; i < 250; i++)
		{
			Run(1);
			power.Add(ballControl.hitPower);
		}
		// 250 frames make 5 s: the power must peak near 18, fall back near 0 after the peak, and
		// be climbing again above 1 at the end.
		int top = power.IndexOf(power.Max());
		Assert.InRange(power[top], 17.9f, 18.2f);
		Assert.InRange(power.Skip(top).Min(), -0.2f, 0.1f);
		Assert.True(power.Last() > 1);
		// deltaTime 0 holds the power at 7.6 through the frame, which rounds to 8 and draws pBar8.
		Time.deltaTime = 0;
		ballControl.hitPower = 7.6f;
		Run(1);
		Assert.Equal("pBar8", Bar);
	}

	[Fact]
	public void Hole_TakesOnlyTheBall_ThenNoStrokeNoArrowNoFollowing()
	{
		Build(3);
		Run(1);
		// The booster's collider is Untagged, so it must not count as the ball.
		hole.GetComponent<game>().OnTriggerEnter(boost.GetComponent<Collider>());
		Assert.False(game.isInHole);
		hole.GetComponent<game>().OnTriggerEnter(BallCollider);
		Assert.True(game.isInHole);
		Place(0, 0.5f, 14);
		Press();
		Assert.Equal(0, Control.clicks);
		Assert.Equal("matInvisible", Arrow);
		// The pivot is expected to stay at the ball's place before the hole, (0, 0.5, 0).
		Near(new Vector3(0, 0.5f, 0), pivot.transform.position);
		Build(2);
		Run(1);
		hole.GetComponent<testhole>().OnTriggerEnter(BallCollider);
		Assert.True(testhole.isInHole);
		Input.mouseButtonsUp.Add(0);
		Run(1);
		Assert.Equal(0, Control.clicks);
	}
}
