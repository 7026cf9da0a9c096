/*
 * Drives the game's input and HUD scripts through the UnityEngine classes. Each test builds a few
 * objects around one HUD camera and sets the platform, screen or input. It then steps frames
 * through World's helpers and checks positions, scales, sprites, drawn textures or lines. Pointing
 * is fed as mouse state and as a touch in the same frame, so each Theory covers one path for the
 * desktop player and one for Android.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ControlTests : World {
	Camera camera;
	GameObject clicked;
	int clicks;

	/// <summary>
	/// Placed at z = -10 with the default orthographicSize of 5, so on a 960x640 screen one world
	/// unit is 64 pixels.
	/// </summary>
	public ControlTests() {
		camera = Level.Make("HUDCamera", "HUDCamera", 0, 0, -10).AddComponent<Camera>();
	}

	// One frame of mouse button 0 and of one touch at x, y in the world, as the camera sees it.
	void Point(TouchPhase phase, float x, float y = 0) {
		// WorldToScreenPoint turns the world point into pixels, which ScreenPointToRay later maps
		// back to a ray along +z through that point. The touch is cleared after its frame, while
		// the mouse stays held unless the phase is Ended.
		Input.mousePosition = camera.WorldToScreenPoint(new Vector3(x, y, 0));
		Input.mouseHeld = phase != TouchPhase.Ended;
		Input.touches = new[] { new Touch { fingerId = 1, position = Input.mousePosition, phase = phase } };
		Frames(1);
		Input.touches = new Touch[0];
	}

	[Theory]
	[InlineData(RuntimePlatform.LinuxPlayer)]
	[InlineData(RuntimePlatform.Android)]
	public void TheJoyStickDragsWithinItsRadiusAndSnapsBack(RuntimePlatform platform) {
		Application.platform = platform;
		GameObject stick = Level.Make("Stick", "Untagged", 0, 0, 0);
		stick.AddComponent<Collider>();
		JoyStick joystick = stick.AddComponent<JoyStick>();
		joystick.cameraObject = camera.gameObject;
		Frames(1);
		// x = 2 lies outside the stick's unit box, so this press does not grab it and the drag
		// leaves the stick at rest.
		Point(TouchPhase.Began, 2);
		Point(TouchPhase.Moved, 4);
		Assert.Equal(Vector3.zero, joystick.GetPosition());
		Point(TouchPhase.Ended, 4);
		Point(TouchPhase.Began, 0);
		Point(TouchPhase.Moved, 0, 1.5f);
		Assert.Equal(0.5f, joystick.GetPosition().y, 3);
		Point(TouchPhase.Moved, 5);
		Assert.Equal(1f, joystick.GetPosition().x, 3);
		Point(TouchPhase.Ended, 5);
		Assert.Equal(Vector3.zero, joystick.GetPosition());
	}

	DialogButton Button(float x) {
		GameObject o = Level.Make("Button", "Untagged", x, 0, 0);
		o.AddComponent<Collider>();
		o.AddComponent<SpriteRenderer>();
		DialogButton button = o.AddComponent<DialogButton>();
		button.hasTexture = true;
		button.texture1 = new Sprite { name = "up" };
		button.texture2 = new Sprite { name = "down" };
		button.TouchDown_Click_Event += b => { clicked = b; clicks++; };
		return button;
	}

	static string Shown(DialogButton button) {
		return button.GetComponent<SpriteRenderer>().sprite?.name;
	}

	[Theory]
	[InlineData(RuntimePlatform.LinuxPlayer)]
	[InlineData(RuntimePlatform.Android)]
	public void ADialogButtonPressShrinksItAndAReleaseOnItClicks(RuntimePlatform platform) {
		Application.platform = platform;
		DialogButton button = Button(0);
		Frames(1);
		Point(TouchPhase.Began, 0);
		Run(0.5f);
		Assert.Equal("down", Shown(button));
		Assert.Equal(0.5f, button.transform.localScale.x, 3);
		Assert.Equal(0.5f, button.transform.localScale.y, 3);
		Assert.Equal(0, clicks);
		Point(TouchPhase.Ended, 0);
		Run(0.5f);
		Assert.Equal("up", Shown(button));
		Assert.Equal(1f, button.transform.localScale.x, 3);
		Assert.Same(button.gameObject, clicked);
	}

	[Fact]
	public void ADialogButtonReleasedOffInactiveOrDisabledRaisesOrShowsNothingElse() {
		DialogButton button = Button(0);
		Frames(1);
		Point(TouchPhase.Began, 0);
		// Released at x = 3, off the button's unit box, so no click is raised and the up sprite
		// comes back.
		Point(TouchPhase.Ended, 3);
		Run(0.5f);
		Assert.Equal(0, clicks);
		Assert.Equal("up", Shown(button));

		button.SetActive(false);
		Point(TouchPhase.Began, 0);
		Assert.Equal("up", Shown(button));
		Point(TouchPhase.Ended, 0);
		Assert.Equal(0, clicks);

		button.SetActive(true);
		button.SetDisable(true);
		Point(TouchPhase.Began, 0);
		Run(0.5f);
		Assert.Equal("up", Shown(button));
		Assert.Equal(1f, button.transform.localScale.x, 3);
		// A disabled button neither swaps its sprite nor shrinks, yet the release on it still
		// counts as the one click.
		Point(TouchPhase.Ended, 0);
		Assert.Equal(1, clicks);
	}

	[Fact]
	public void ADialogButtonRescalesToAWiderScreenAndFindsTheHudCamera() {
		Screen.width = 1136;
		DialogButton plain = Button(2), kept = Button(-2);
		kept.maintainAspectRation = true;
		Frames(1);
		Assert.Same(camera, plain.cam);
		// 1136 / 960 gives 1.183. The plain button is widened by that factor, its x of 2 moves to
		// 2.367 and its height scale stays 1. The button that keeps its aspect gets the same
		// factor on y.
		Assert.Equal(1.183f, plain.transform.localScale.x, 3);
		Assert.Equal(1f, plain.transform.localScale.y, 3);
		Assert.Equal(2.367f, plain.transform.localPosition.x, 3);
		Assert.Equal(1.183f, kept.transform.localScale.y, 3);
	}

	[Fact]
	public void TheGameTimerCountsLevelTimeLessPausesAndResetsOutOfRange() {
		GameTimer timer = new GameObject("Timer").AddComponent<GameTimer>();
		Run(1);
		timer.StartTime();
		Run(3.5f);
		Assert.Equal(3, timer.GetElapsedTime());
		timer.Pause();
		Run(2);
		Assert.Equal(3, timer.GetElapsedTime());
		timer.Resume();
		Run(1);
		Assert.Equal(4, timer.GetElapsedTime());
		timer.Increment(2);
		Assert.Equal(2, timer.GetElapsedTime());
		timer.Decrement(2);
		Assert.Equal(4, timer.GetElapsedTime());
		timer.Decrement(1.5f);
		Assert.Equal(0, timer.GetElapsedTime());
		Run(2.5f);
		timer.Increment(5);
		Assert.Equal(0, timer.GetElapsedTime());
	}

	[Fact]
	public void TheTimeBarShrinksWithTimeAndToggleFiresOncePerDelay() {
		GameTimer timer = new GameObject("Timer").AddComponent<GameTimer>();
		timer.StartTime();
		timer.SetTimeDuration(40);
		Run(10);
		Assert.Equal(new[] { timer.texture_gameplay_timerbar_back, timer.texture_gameplay_timebar, timer.texture_gameplay_timebar_clock }, Engine.Drawn.Select(d => d.texture));
		Assert.Equal(150f, Engine.Drawn[1].rect.width, 2);
		int toggles = 0;
		for (int i = 0; i < 75 * 60; i++) {
			Frames(1);
			if (timer.Toggle())
				toggles++;
		}
		Assert.Equal(2, toggles);
	}

	[Fact]
	public void MouseLookTurnsInEachModeAndClampsPitch() {
		GameObject head = new GameObject("Head");
		Rigidbody body = head.AddComponent<Rigidbody>();
		MouseLook look = head.AddComponent<MouseLook>();
		Input.axes["Mouse X"] = 1;
		Input.axes["Mouse Y"] = 1;
		Frames(1);
		Assert.True(body.freezeRotation);
		// With both axes at 1, one frame gives yaw 15 and pitch -15, which localEulerAngles wraps
		// to 345.
		Assert.Equal(new Vector3(345, 15, 0), head.transform.localEulerAngles);
		Frames(4);
		// Four more frames would take pitch to -75, but it stops at -60, shown as 300, while yaw
		// reaches 75.
		Assert.Equal(new Vector3(300, 75, 0), head.transform.localEulerAngles);
		look.axes = MouseLook.RotationAxes.MouseX;
		Frames(1);
		Assert.Equal(new Vector3(300, 90, 0), head.transform.localEulerAngles);
		look.axes = MouseLook.RotationAxes.MouseY;
		Input.axes["Mouse Y"] = -10;
		Frames(1);
		// A Mouse Y of -10 drives pitch the other way until it stops at +60, and yaw stays at 90
		// in this mode.
		Assert.Equal(new Vector3(60, 90, 0), head.transform.localEulerAngles);
	}

	[Fact]
	public void AMultiresolutionObjectScalesItsInsetToTheScreen() {
		Screen.width = 1920;
		GUITexture texture = new GameObject("Logo").AddComponent<GUITexture>();
		texture.pixelInset = new Rect(10, 20, 30, 40);
		texture.gameObject.AddComponent<MultiresolutionObject>();
		Frames(1);
		// A width of 1920 is twice the 960 design width, so x and width double. The height stays
		// 640, so y and height are unchanged.
		Assert.Equal(new Rect(20, 20, 60, 40), texture.pixelInset);
	}

	[Fact]
	public void TheNavMeshAgentFollowsItsTarget() {
		GameObject target = Level.Make("Target", "Untagged", 1, 2, 3);
		GameObject walker = new GameObject("Walker");
		NavMeshAgent agent = walker.AddComponent<NavMeshAgent>();
		walker.AddComponent<NavmeshHandler>().target = target;
		Frames(1);
		target.transform.position = new Vector3(4, 5, 6);
		Frames(1);
		Assert.Equal(new Vector3(4, 5, 6), agent.destination);
	}

	[Fact]
	public void APathWaysNodesAreItsDescendantsJoinedByLinesAboveThem() {
		GameObject path = Level.Make("Path", "Untagged", 0, 0, 0);
		GameObject a = Level.Make("A", "Untagged", 1, 0, 0, path);
		GameObject b = Level.Make("B", "Untagged", 2, 0, 0, a);
		GameObject c = Level.Make("C", "Untagged", 3, 0, 0, path);
		PathWay way = path.AddComponent<PathWay>();
		Frames(1);
		// B sits under A, so it comes between A and C: the nodes follow the hierarchy depth first.
		// The drawn lines join consecutive nodes one unit above them.
		Assert.Equal(new[] { a.transform, b.transform, c.transform }, way.nodes);
		Assert.Equal(new[] { (new Vector3(1, 1, 0), new Vector3(2, 1, 0)), (new Vector3(2, 1, 0), new Vector3(3, 1, 0)) }, Engine.Lines);
	}

	[Fact]
	public void KinematicBodiesHandlerFreezesEveryBodyInItsHierarchy() {
		GameObject person = new GameObject("Person");
		Rigidbody own = person.AddComponent<Rigidbody>();
		Rigidbody arm = Level.Make("Arm", "Untagged", 0, 0, 0, person).AddComponent<Rigidbody>();
		person.AddComponent<KinematicBodiesHandler>();
		Frames(1);
		Assert.True(own.isKinematic && arm.isKinematic);
	}
}
