/*
 * Checks movement driven by keys: running and turning, jumping, sliding, the camera's bounds and
 * vertical tracking, a one-way trigger and recovery when stuck in the air. Speed reads the
 * animator's horizontal speed parameter, which should follow the controller's top speed while
 * running.
 */
using Example;
using UnityEngine;
using Xunit;

public class KeyboardTests : GameTest
{
	private Controller2d Controller
	{
		get { return Player.Controller; }
	}

	private float Speed
	{
		get { return Player.GetComponent<Animator>().GetFloat(GameConstants.Animations.Params.HorizontalSpeed); }
	}

	[Fact]
	public void RunningRightAndTurningLeft()
	{
		StartLevel();
		Teleport(5f, 1f);
		CameraControl2d View = Find<CameraControl2d>("Main Camera");

		Play("right", "1");
		// One second of running from x 5 covers between 11.5 and 12.5 units.
		Assert.InRange(Player.transform.position.x - 5f, 11.5f, 12.5f);
		Assert.Equal(Controller.MaxSpeed, Speed);
		// The camera leads by 3 units in the running direction and swaps to -3 after the turn.
		Assert.Equal(3f, View.OffsetHorzontal);

		Play("left", "0.1");
		// Turning flips the figure by setting its x scale to -1 and logs "Flipped" as the latest
		// event.
		Assert.Equal(-1f, Player.transform.localScale.x);
		Assert.Equal("Flipped", Host.Log[Host.Log.Count - 1]);
		Assert.Equal(-3f, View.OffsetHorzontal);

		Play("wait", "0.5");
		// Half a second without input brings the running speed to 0.
		Assert.Equal(0f, Speed);
	}

	[Fact]
	public void JumpingOnlyFromTheGroundAndOncePerInterval()
	{
		StartLevel();

		// The later presses come while the ground check still touches the ground.
		Play("jump", "jump", "jump");
		// Only one of the three presses takes effect, giving one jump's upward speed.
		Assert.InRange(Player.MyRigidbody2D.velocity.y, 10f, 14f);

		Play("wait", "0.3");
		float Rising = Player.MyRigidbody2D.velocity.y;
		// A press in the air adds nothing: the rising speed keeps falling.
		Play("jump");
		Assert.True(Player.MyRigidbody2D.velocity.y < Rising);

		// After landing, the next press jumps again.
		Play("wait", "1", "jump", "wait", "0.1");
		Assert.True(Player.MyRigidbody2D.velocity.y > 5f);
	}

	[Fact]
	public void SlidingUntilStoppedThenRunningAgain()
	{
		StartLevel();
		Teleport(5f, 1f);

		// A slide swaps the default colliders for the slide ones, turns input off and pushes past
		// the top speed.
		Play("right", "0.3", "slide");
		Assert.True(Controller.SlideCollider.enabled && Controller.SlideTrigger.enabled);
		Assert.False(Controller.DefaultCollider.enabled || Controller.DefaultTrigger.enabled);
		Assert.False(Manager.InputAllowed);
		Assert.True(Player.MyRigidbody2D.velocity.x > Controller.MaxSpeed);

		// Input is off: no turn while sliding.
		Play("left", "0.3");
		Assert.True(Controller.IsFacingRight);
		Assert.True(Player.MyRigidbody2D.velocity.x > 0f);

		// Once the slide stops, colliders and input are restored and turning works again.
		Play("wait", "1");
		Assert.Equal(0f, Player.MyRigidbody2D.velocity.x);
		Assert.False(Controller.SlideCollider.enabled || Controller.SlideTrigger.enabled);
		Assert.True(Controller.DefaultCollider.enabled && Controller.DefaultTrigger.enabled);
		Assert.True(Manager.InputAllowed);

		Play("left", "0.1");
		Assert.False(Controller.IsFacingRight);
	}

	[Fact]
	public void TheCameraStaysInsideItsBoundsAndTracksVerticallyPastTheSwitch()
	{
		StartLevel();
		CameraControl2d View = Find<CameraControl2d>("Main Camera");
		Camera Lens = View.GetComponent<Camera>();

		// Near the left end the view would leave the bounds (-10, -2): it stops at their edge.
		Teleport(-9f, 1f);
		Play("left", "0.1", "wait", "2");
		Assert.Equal(-10f, View.transform.position.x - Lens.orthographicSize * Lens.aspect, 2);
		Assert.Equal(-2f, View.transform.position.y - Lens.orthographicSize, 2);

		// Before the switch the camera does not follow the player up: it stays at y 3.
		Teleport(5f, 31f);
		Play("wait", "1");
		Assert.Equal(3f, View.transform.position.y, 2);

		// Running past x 54 turns on vertical tracking, so the same place now brings the camera up
		// to y 31.
		Teleport(54f, 1f);
		Play("right", "0.3");
		Assert.True(View.TrackVertical);
		Teleport(5f, 31f);
		Play("wait", "1");
		Assert.Equal(31f, View.transform.position.y, 1);
	}

	[Fact]
	public void APassThroughTriggerFiresOnlyWhenCrossedLeftToRight()
	{
		StartLevel();

		// In from the left and back out on the left.
		Play("right", "0.15", "left", "0.3");
		Assert.DoesNotContain("ShowHowToPlay", Host.Log);

		// A full crossing from left to right shows the how-to-play panel and pauses the game.
		Play("right", "0.6");
		Assert.Contains("ShowHowToPlay", Host.Log);
		Assert.Equal(GameManager.GameState.Paused, Manager.CurrentState);

		int Seen = Host.Log.Count;
		Play("click", "HowToPlayClose", "left", "0.6");
		Assert.True(Player.transform.position.x < 3f);
		// Walking back across to the left after closing fires nothing: the log has no new entry
		// past Seen.
		Assert.Equal(-1, Host.Log.IndexOf("ShowHowToPlay", Seen));
	}

	[Fact]
	public void StuckInTheAirNudgesThenTurnsThenRespawns()
	{
		StartLevel();
		Teleport(5f, 1f);

		// The ground check finds nothing though the body rests: airborne and motionless.
		Controller.GroundLayerMask = 0;
		Play("wait", "0.5");
		// After half a second stuck, the player is nudged right past x 5.3, still facing right.
		Assert.True(Player.transform.position.x > 5.3f);
		Assert.True(Controller.IsFacingRight);

		Play("wait", "1");
		// A second later it has turned left, with no respawn yet.
		Assert.False(Controller.IsFacingRight);
		Assert.DoesNotContain("Respawn", Host.Log);

		Play("wait", "1");
		Assert.Contains("Respawn", Host.Log);
		// Another second and it respawns at the level start, x 2 and y 1.
		Assert.Equal(new Vector3(2f, 1f, 0f), Player.transform.position);
	}
}
