/*
 * Checks touch play on handheld devices in both control modes, the on-screen stick with buttons or
 * the gestures on the main camera, and that desktop turns both off. Hold presses the on-screen
 * stick directly and returns its pointer, which a test can later pass to OnPointerUp to let go.
 */
using Example;
using TouchScript;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class TouchTests : GameTest
{
	/// <summary>
	/// The main camera carries exactly three gestures, and they must be all on or all off.
	/// </summary>
	private static void AssertGestures(bool Enabled)
	{
		Gesture[] Gestures = Host.Find("Main Camera").GetComponents<Gesture>();
		Assert.Equal(3, Gestures.Length);
		foreach (Gesture Gesture in Gestures)
		{
			Assert.Equal(Enabled, Gesture.enabled);
		}
	}

	/// <summary>
	/// Holds the on-screen stick at x (-1 to 1) until released.
	/// </summary>
	private static PointerEventData Hold(float x)
	{
		PointerEventData Pointer = new PointerEventData();
		// The stick is centred at (150, 150) with 100 px per unit, so x -0.5 presses at (100,
		// 150).
		Pointer.position = new Vector2(150f + 100f * x, 150f);
		Host.Find("Joystick").GetComponent<SimpleJoystick>().OnPointerDown(Pointer);
		return Pointer;
	}

	[Fact]
	public void OnScreenControlsRunJumpAndSlideOnlyWhilePlaying()
	{
		Start("--device", "handheld");
		Play("click", "Level1", "wait", "1", "click", "PlayWithControls", "wait", "2", "click", "Activation", "wait", "3");
		Assert.NotNull(Host.Find("TouchButtons"));
		AssertGestures(false);
		Controller2d Controller = Player.GetComponent<Controller2d>();

		// Slide pressed without the stick held leaves the slide collider off; with the stick held,
		// as further down, it turns on.
		Play("press", "SlideButton", "wait", "0.1");
		Assert.False(Controller.SlideCollider.enabled);
		Play("stick", "-0.5", "0.5");
		// Half a second at half stick to the left brings the player to about x -1, to one decimal.
		Assert.Equal(-1f, Player.transform.position.x, 1);
		Play("press", "JumpButton", "wait", "0.2");
		Assert.True(Player.transform.position.y > 2f);

		Play("wait", "1");
		PointerEventData Pointer = Hold(-0.5f);
		Play("press", "SlideButton", "wait", "0.1");
		Assert.True(Controller.SlideCollider.enabled);
		Controller.Joystick.OnPointerUp(Pointer);
		Play("wait", "2");
		Assert.False(Controller.SlideCollider.enabled);

		// Pausing disables the stick and the buttons, so a jump press logs nothing.
		Play("click", "PauseButton");
		Assert.False(Controller.Joystick.enabled);
		Assert.False(Find<Button>("JumpButton").interactable);
		Host.Log.Clear();
		Play("press", "JumpButton");
		Assert.Empty(Host.Log);
		Play("click", "Resume");
		Assert.True(Controller.Joystick.enabled);
		Assert.True(Find<Button>("SlideButton").interactable);
	}

	[Fact]
	public void GesturesFlickToSlideAndJumpTapToJumpWithATrail()
	{
		PersistManager Saver = new PersistManager();
		Saver.Data.Settings.ShowHowToPlay = false;
		Saver.Persist();
		StartLevel("--device", "handheld");
		Assert.Equal(0f, Find<CanvasGroup>("Joystick").alpha);
		Assert.Null(Host.Find("TouchButtons"));
		AssertGestures(true);
		Controller2d Controller = Player.GetComponent<Controller2d>();

		// A 20 px stroke counts as neither a flick nor a tap.
		Play("stroke", "600", "300", "620", "310", "0.2");
		Assert.DoesNotContain("Flicked", Host.Log);
		Assert.DoesNotContain("Tabbed", Host.Log);
		Play("tap", "600", "300", "wait", "0.2");
		Assert.True(Player.transform.position.y > 2f);

		Play("wait", "1");
		// The stick still drives running in gesture mode, though it is invisible.
		Hold(-0.5f);
		Play("wait", "0.2");
		Assert.True(Player.transform.position.x < 1.5f);
		Vector3 Begin = Camera.main.ScreenToWorldPoint(new Vector3(600f, 300f, 0f));
		Vector3 End = Camera.main.ScreenToWorldPoint(new Vector3(900f, 300f, 0f));
		// A 300 px stroke to the right: the trail starts at the stroke's world start point and
		// plays, the player slides, then the trail reaches the end point and stops.
		TouchHost.Stroke(new Vector2(600f, 300f), new Vector2(900f, 300f), 0.2f);
		Transform Trail = Host.Find("TouchTrail").transform;
		Assert.True((Trail.position - Begin).magnitude < 0.01f);
		Assert.True(Trail.GetComponent<ParticleSystem>().isPlaying);
		Play("wait", "0.1");
		Assert.True(Controller.SlideCollider.enabled);
		Play("wait", "0.5");
		Assert.True((Trail.position - End).magnitude < 0.01f);
		Assert.False(Trail.GetComponent<ParticleSystem>().isPlaying);

		Controller.Joystick.OnPointerUp(new PointerEventData());
		// A 200 px upward stroke makes a jump.
		Play("wait", "2", "stroke", "600", "300", "600", "500", "0.2", "wait", "0.2");
		Assert.True(Player.transform.position.y > 2f);
	}

	[Fact]
	public void DesktopTurnsGesturesOffAndIgnoresTheJoystick()
	{
		StartLevel();
		AssertGestures(false);
		// With gestures off, the touch host returns 0 for both stroke and tap.
		Assert.Equal(0, TouchHost.Stroke(new Vector2(600f, 300f), new Vector2(900f, 300f), 0.2f));
		Assert.Equal(0, TouchHost.Tap(new Vector2(600f, 300f)));
		Assert.Null(Host.Find("TouchCanvas"));

		// Setting the stick position directly does not move the player on desktop; it stays at x
		// 2.
		Player.GetComponent<Controller2d>().Joystick.JoystickPosition = new Vector2(-1f, 0f);
		Play("wait", "0.3");
		Assert.Equal(2f, Player.transform.position.x, 1);
	}
}
