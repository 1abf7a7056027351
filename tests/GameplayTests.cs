/*
 * Checks level 1 gameplay: coins, potions, deaths and respawns, moving platforms, water and the
 * hazards. Each test enters the level, teleports the player to fixed places, plays timed input or
 * waits, and then reads the Host event log, the player's state and UI texts. The hazards row lies
 * at y 31 with one hazard every 10 units along x, which DieAt uses.
 */
using Collectables;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : GameTest
{
	private int Count(string Event)
	{
		// Counts exact matches of the event name in the host's log.
		return Host.Log.FindAll(delegate (string Name) { return Name == Event; }).Count;
	}

	private string Notice()
	{
		return Find<Text>("NotificationText").text;
	}

	/// <summary>
	/// Puts the player into the hazard of the hazards row at x and waits until it kills.
	/// </summary>
	private void DieAt(float x)
	{
		Teleport(x, 31f);
		// Up to 30 steps of 0.1 s, so a hazard has three seconds to kill.
		for (int Wait = 0; Wait < 30 && !Player.IsDead; Wait++)
		{
			Play("wait", "0.1");
		}
		Assert.True(Player.IsDead);
	}

	[Fact]
	public void CoinsCountOnceAndHideAfterTheirAnimationAndSound()
	{
		StartLevel();
		Coin First = Find<Coin>("Coin");
		Teleport(7f, 1f);

		// Running right then back left passes the same coins twice, yet each counts once: five
		// coins and five events.
		Play("right", "0.8", "left", "0.8");
		Assert.Equal(5, Player.Coins);
		Assert.Equal(5, Count("CoinCollected"));
		Assert.Equal("5", Find<Text>("CoinsText").text);
		// A collected coin stays active while its animation and sound play and is hidden a second
		// later.
		Assert.True(First.gameObject.activeSelf);

		Play("wait", "1");
		Assert.False(First.gameObject.activeSelf);
	}

	[Fact]
	public void PotionsApplyTheirEffectsAndShowTheirNotice()
	{
		StartLevel();
		Teleport(36f, 1f);
		Play("wait", "1");
		Assert.Equal(2, Player.Coins);
		Assert.Equal("Gold Magnet", Notice());

		// Potions are at x 36, 32, 28 and 19.8; the waits let each notice and effect finish before
		// the next.
		Play("wait", "2");
		Teleport(32f, 1f);
		Play("wait", "1.2");
		Assert.Equal(4, Player.Coins);
		Assert.Contains("AddTime", Host.Log);
		// The time potion raises the bonus limit to 70 and shows "+10 seconds!".
		Assert.Equal(70f, Manager.GetLevelConfig().TimeBonusLimit);
		Assert.Equal("+10 seconds!", Notice());

		Play("wait", "1");
		Teleport(28f, 1f);
		Play("wait", "1.2");
		Assert.Equal(4, Player.Lives);
		Assert.Equal("Extra Life!", Notice());

		Teleport(19.8f, 1f);
		Play("left", "0.3", "wait", "1.2");
		Assert.Equal(6, Player.Coins);
		Assert.Equal("Double score!", Notice());

		// After four seconds the coin at x 14 adds only one, taking the count from 6 to 7.
		Play("wait", "4");
		Teleport(14f, 1f);
		Assert.Equal(7, Player.Coins);
	}

	[Fact]
	public void DeathCostsALifeRespawnsAtTheCheckpointAndEndsTheGame()
	{
		StartLevel();
		// Passing x 50 collects the checkpoint used by the respawns below.
		Teleport(50f, 1f);
		Assert.Contains("RespawnCollected", Host.Log);
		Transform Platform = Host.Find("LoopPlatform").transform;

		// Falling into the hazards row kills at once and costs one life, leaving 2.
		Teleport(10f, 31f);
		Assert.True(Player.IsDead);
		Assert.Equal(2, Player.Lives);
		// The loop platform holds still while the player is dead and moves again after the
		// respawn, two seconds after the death.
		Vector3 Held = Platform.position;
		Play("wait", "1.5");
		Assert.Equal(Held, Platform.position);

		Play("wait", "0.5");
		Assert.Equal(new Vector3(50f, 1f, 0f), Player.transform.position);
		Assert.Equal(Player.MaxHealth, Player.Health);
		Play("wait", "0.5");
		Assert.NotEqual(Held, Platform.position);

		// Two more deaths use up the lives: three deaths but only two respawns, and the last one
		// ends the game once.
		Teleport(80f, 31f);
		Play("wait", "2.1");
		Teleport(80f, 31f);
		Play("wait", "2.1");
		Assert.Equal(2, Count("Respawn"));
		Assert.Equal(3, Count("Died"));
		Assert.Equal(1, Count("GameOver"));
	}

	[Fact]
	public void PlatformsMoveAndCarryThePlayerUntilItStepsOff()
	{
		StartLevel();
		Transform Step = Host.Find("StepPlatform").transform;
		string[] Movers = { "LoopPlatform", "MovingElement", "PingPong" };
		float[] From = { 10f, 45f, 60f }, To = { 16f, 50f, 63f };
		// Lowest and highest x seen, sampled every 0.5 s over four seconds.
		float[] Least = { 99f, 99f, 99f }, Most = { 0f, 0f, 0f };
		for (int Wait = 0; Wait < 8; Wait++)
		{
			Play("wait", "0.5");
			for (int Index = 0; Index < Movers.Length; Index++)
			{
				Least[Index] = Mathf.Min(Least[Index], Host.Find(Movers[Index]).transform.position.x);
				Most[Index] = Mathf.Max(Most[Index], Host.Find(Movers[Index]).transform.position.x);
			}
		}
		for (int Index = 0; Index < Movers.Length; Index++)
		{
			// Samples may miss an end point, so up to 0.8 short of each end is allowed but only
			// 0.05 beyond it.
			Assert.InRange(Least[Index], From[Index] - 0.05f, From[Index] + 0.8f);
			Assert.InRange(Most[Index], To[Index] - 0.8f, To[Index] + 0.05f);
		}
		// The step platform rests at y 62 before the player boards it.
		Assert.Equal(62f, Step.position.y);

		// Standing on the step platform makes it rise and parents the player to it, 1.25 above its
		// position.
		Teleport(30f, 63.3f);
		Play("wait", "0.5");
		Assert.True(Step.position.y > 63f);
		Assert.Same(Step, Player.transform.parent);
		Assert.Equal(Step.position.y + 1.25f, Player.transform.position.y, 2);

		// Running off unparents the player, who lands at y 61.
		Play("right", "1");
		Assert.Null(Player.transform.parent);
		Assert.Equal(61f, Player.transform.position.y, 2);
	}

	[Fact]
	public void WaterSlowsThePlayerUntilItLeaves()
	{
		StartLevel();
		Controller2d Controller = Player.GetComponent<Controller2d>();
		Teleport(64f, 1f);

		// Inside the water from x 64 the top speed is 6 and the jump force 6175; after leaving
		// they are back to 12 and 6500.
		Play("right", "1");
		Assert.InRange(Player.transform.position.x, 70f, 71.5f);
		Assert.Equal(6f, Controller.MaxSpeed);
		Assert.Equal(6175f, Controller.JumpForce);

		Play("right", "1.2");
		Assert.Equal(12f, Controller.MaxSpeed);
		Assert.Equal(6500f, Controller.JumpForce);
	}

	[Fact]
	public void EachHazardKillsWithItsKindOfDeath()
	{
		StartLevel();
		// Nine lives, so the eight deaths below never end the game.
		Player.Lives = 9;
		Animator Animator = Player.GetComponent<Animator>();
		Renderer Figure = Player.RendererIvy.GetComponent<Renderer>();
		float[] Places = { 10f, 20f, 30f, 40f, 50f, 60f, 70f, 80f };
		int Burn = GameConstants.Animations.Params.TypeOfDeath.Values.Burn;
		int Poison = GameConstants.Animations.Params.TypeOfDeath.Values.Poison;
		int Plain = GameConstants.Animations.Params.TypeOfDeath.Values.Default;
		int Hidden = GameConstants.Animations.Params.TypeOfDeath.Values.None;
		// Expected death kind of each hazard in Places, in the same order; Hidden also disables
		// the figure's renderer.
		int[] Kinds = { Burn, Burn, Poison, Plain, Plain, Hidden, Hidden, Plain };
		for (int Index = 0; Index < Places.Length; Index++)
		{
			DieAt(Places[Index]);
			Assert.Equal(Kinds[Index], Animator.GetInteger("TypeOfDeath"));
			Assert.Equal(Hidden != Kinds[Index], Figure.enabled);
			if (40f == Places[Index])
			{
				Assert.Equal(new Vector3(40f, 36f, 0f), Player.transform.position);
			}
			if (50f == Places[Index])
			{
				ParticleEmitter Bubbles = Object.FindObjectOfType<ParticleEmitter>();
				Assert.Equal(Player.transform.position, Bubbles.transform.position);
				Assert.InRange(Bubbles.Emitted, 1, 2);
			}
			if (60f == Places[Index])
			{
				Assert.Null(Host.Find("Bubbles"));
				Assert.Contains("Eat", Find<Animator>("EatingPlantHead").Triggers);
			}
			if (70f == Places[Index])
			{
				Play("wait", "1");
				// A second after its kill the wasp has carried the body up to y 51.
				Assert.Equal(new Vector3(70f, 51f, 0f), Host.Find("Wasp").transform.position);
			}
			// Two seconds let the respawn happen before the next hazard.
			Play("wait", "2");
		}
		Assert.Equal(8, Count("Respawn"));
	}

	[Fact]
	public void ThePlantAndTheWaspTakeThePlayerAgainAfterTheRespawn()
	{
		StartLevel();
		Player.Lives = 9;
		// The plant at x 60 and the wasp at x 72 each kill twice in a row; both hide the figure
		// and 3.6 s covers the respawn.
		foreach (float Place in new float[] { 60f, 60f, 72f, 72f })
		{
			DieAt(Place);
			Assert.False(Player.RendererIvy.GetComponent<Renderer>().enabled);
			Play("wait", "3.6");
		}
		// The wasp takes the player both times, and four deaths leave 5 of the 9 lives.
		Assert.Equal(2, Count("WaspTake"));
		Assert.Equal(5, Player.Lives);
	}
}
