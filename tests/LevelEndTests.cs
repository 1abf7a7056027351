/*
 * Drives level 1 through its endings and checks scoring, saving and the panels that follow: a
 * normal finish, a late finish below a saved best, running out of time, losing the last life, each
 * with and without ads, and pausing. Every test starts the level through the shared GameTest
 * helpers, directly or through CollectCoins. It steers play with Play commands and Teleport, then
 * reads the results from Host.Log, the saved data, animator triggers and UI texts. Triggers and
 * Text are lookups by object name, and CollectCoins is the common start for the tests that need
 * the full coin count with the double-score potion already taken.
 */
using System;
using System.Collections.Generic;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelEndTests : GameTest
{
	/// <summary>
	/// Returns the trigger names recorded on the named Animator; the tests read the last entry as
	/// the most recent request and index 1 as the second one.
	/// </summary>
	private List<string> Triggers(string Name)
	{
		return Find<Animator>(Name).Triggers;
	}

	private string Text(string Name)
	{
		return Find<Text>(Name).text;
	}

	/// <summary>
	/// Collects the 13 coins of the run (the double-score potion on the way) and stops at x 53.
	/// </summary>
	private void CollectCoins()
	{
		StartLevel();
		// Closing HowToPlay is part of the input because the first move to the right stops on the
		// tutorial and pauses the game, as the tutorial test in MenuTests shows.
		Play("right", "1", "click", "HowToPlayClose", "right", "4");
		// Guards the later score arithmetic, which assumes exactly 13 coins.
		Assert.Equal(13, Player.Coins);
	}

	[Fact]
	public void FinishingScoresSavesAndShowsTheCompletePanel()
	{
		CollectCoins();
		// Jumping to x 90 reaches the level end; the log's last three entries must show
		// completion, confetti and a new high score, in that order.
		Teleport(90f, 1f);

		Assert.Equal(new string[] { "LevelComplete", "EffectsConfettiSheetStart", "Highscore" }, Host.Log.GetRange(Host.Log.Count - 3, 3));
		PersistScore Score = Saved.Scores[0];
		// Worked example: with a limit of 70 s and a finish after 35 s the bonus is floor(39 * 35
		// / 70) = floor(19.5) = 19, so the saved score is 58; a finish right at the limit adds
		// nothing.
		float Limit = Manager.GetLevelConfig().TimeBonusLimit;
		// 13 coins, coin star x2, time star x1.5, then the share of the limit left as bonus.
		Assert.Equal(39 + (int)Math.Floor(39 * (Limit - Score.TimeToComplete) / Limit), Score.Score);
		Assert.Equal(3, Score.Stars.Count);
		Assert.Equal(1, Saved.HighestLevel);
		// This is the first saved play, so the total play time equals this run's time.
		Assert.Equal(Score.TimeToComplete, Saved.TotalPlayTime);
		Assert.Equal("Hide", Triggers("HUD")[Triggers("HUD").Count - 1]);
		Assert.Equal(new string[] { "Show" }, Triggers("CompletePanel"));
		Assert.Equal("StarActive", Find<Image>("Star3").sprite.name);
		Assert.Equal("Level 1", Text("CompletePanelLevel"));
		// Times are shown by adding seconds to DateTime's zero value and printing minutes and
		// seconds, so 75.4 s appears as 01:15.
		Assert.Equal(new DateTime().AddSeconds(Score.TimeToComplete).ToString("mm:ss"), Text("CompletePanelTime"));
		// Right after the finish the panel's score is still counting up, so it lies strictly
		// between 0 and the final value; two seconds later it shows the full score.
		Assert.InRange(int.Parse(Text("CompletePanelScore")), 1, Score.Score - 1);
		Assert.True(Host.Find("ScoreNew").activeSelf);
		Assert.True(Find<AudioSource>("CompleteSound").isPlaying);
		Assert.True(Find<ParticleSystem>("SheetParticles").time > 0f);
		Assert.Equal(0f, Find<ParticleSystem>("BurstLeft").time);

		// Play time must stop counting once the level is complete.
		float Played = Manager.PlayTime;
		Play("wait", "2");
		Assert.Equal(Played, Manager.PlayTime);
		Assert.Equal(Score.Score.ToString(), Text("CompletePanelScore"));
		Assert.True(Find<ParticleSystem>("BurstLeft").time > 0f);

		// Ivy plays, so the change-character prompt comes before the next level.
		Play("click", "NextLevel");
		Assert.Equal(new string[] { "Show" }, Triggers("ChangeCharacterPanel"));
		Play("click", "ChangeCharacter", "wait", "2", "click", "Activation", "wait", "0.1");
		// Scene 2 is the next level; the other tests expect scene 0 for the menu and 1 for the
		// first level.
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void ALateFinishBelowTheBestGetsNoTimeStarAndNoRecord()
	{
		PersistManager Saver = new PersistManager();
		// Seeds a saved level 1 score of 1000, so the new result cannot be the best.
		Saver.Data.Scores.Add(new PersistScore(new List<PersistScore.Star>(), 1000, 50, DateTime.Now, 30f, 1));
		Saver.Persist();
		CollectCoins();
		// A one-second limit is long past when the end is reached, so there is no time star and no
		// time bonus: 13 coins times 2 for the coin star gives 26.
		Manager.GetLevelConfig().TimeBonusLimit = 1f;
		Teleport(90f, 1f);
		Play("wait", "2");

		Assert.Contains("LevelComplete", Host.Log);
		Assert.DoesNotContain("Highscore", Host.Log);
		PersistScore Score = Manager.GetGameDataReader().GetLatestScore();
		Assert.Equal(26, Score.Score);
		Assert.Equal(2, Score.Stars.Count);
		Assert.Equal("26", Text("CompletePanelScore"));
		Assert.Equal("StarInactive", Find<Image>("Star3").sprite.name);
		// Host.Find gives null for the new-record badge here, while the finishing test finds it
		// active.
		Assert.Null(Host.Find("ScoreNew"));
	}

	[Fact]
	public void TimeOverWithAdsGivesThirtySecondsMore()
	{
		StartLevel();
		// The limit is set four seconds ahead: after 2 s the countdown sound plays, and after 5 s
		// the time is over.
		Manager.GetLevelConfig().TimeBonusLimit = Manager.PlayTime + 4f;
		Play("wait", "2");
		Assert.True(Find<AudioSource>("Countdown").isPlaying);

		Play("wait", "3");
		Assert.Contains("TimeOver", Host.Log);
		Assert.False(Find<AudioSource>("Countdown").isPlaying);
		// Time over freezes the game with a time scale of 0.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(new string[] { "Show" }, Triggers("TimeOverPanel"));
		Assert.Empty(Triggers("GameoverPanel"));
		Assert.Equal("00:00", Text("TimeText"));
		Assert.Equal(Color.red, Find<Text>("TimeText").color);

		// Watching the ad resumes play with 30 extra seconds: 1 + 28 = 29 s later there is still
		// one TimeOver, and at 31 s a second one is logged.
		Play("click", "TimeOverAd", "wait", "1");
		Assert.Equal(GameManager.GameState.Playing, Manager.CurrentState);
		Assert.Equal("Hide", Triggers("TimeOverPanel")[1]);
		Assert.NotEqual(Color.red, Find<Text>("TimeText").color);
		Play("wait", "28");
		Assert.Single(Host.Log.FindAll(e => e == "TimeOver"));
		Play("wait", "2");
		Assert.Equal(2, Host.Log.FindAll(e => e == "TimeOver").Count);
	}

	[Fact]
	public void WithoutLivesAndWithAdsAnAdGivesALife()
	{
		StartLevel();
		// With one life left, the drop from y 31 ends the game, which with ads on offers the
		// continue panel instead of game over.
		Player.Lives = 1;
		Teleport(10f, 31f);
		Play("wait", "2.5");
		Assert.Contains("GameOver", Host.Log);
		Assert.Equal(new string[] { "Show" }, Triggers("ContinuePanel"));
		Assert.Empty(Triggers("GameoverPanel"));

		Play("click", "ContinueAd", "wait", "0.5");
		Assert.Equal(1, Player.Lives);
		// The continue puts the player back at x 2 with one life.
		Assert.Equal(2f, Player.transform.position.x);
		Assert.Equal(GameManager.GameState.Playing, Manager.CurrentState);
		Assert.Equal("Hide", Triggers("ContinuePanel")[1]);
	}

	[Fact]
	public void WithoutAdsTimeOverAndNoLivesShowTheGameoverPanel()
	{
		// With ads disabled, both time over and the loss of the last life go straight to the
		// game-over panel.
		StartLevel("--ads", "disabled");
		Manager.GetLevelConfig().TimeBonusLimit = 1f;
		Play("wait", "1");
		Assert.Contains("TimeOver", Host.Log);
		Assert.Equal(new string[] { "Show" }, Triggers("GameoverPanel"));
		Assert.Empty(Triggers("TimeOverPanel"));

		// Restarting runs the loader again, so the Activation click and the wait are needed before
		// play resumes.
		Play("click", "GameoverRestart", "wait", "2", "click", "Activation", "wait", "3");
		Player.Lives = 1;
		Teleport(10f, 31f);
		Play("wait", "2.5");
		Assert.Equal(new string[] { "Show" }, Triggers("GameoverPanel"));
		Assert.Empty(Triggers("ContinuePanel"));
		Assert.Equal("Level 1", Text("GameoverLevel"));
		// No coins were collected in this run, hence the score 0.
		Assert.Equal("0", Text("GameoverScore"));
		Assert.Equal(new DateTime().AddSeconds(Manager.PlayTime).ToString("mm:ss"), Text("GameoverTime"));

		// Out of time while dying: the restart's running time ends the death, and the panel shows
		// again with the values of then.
		Play("click", "GameoverRestart", "wait", "2", "click", "Activation", "wait", "3");
		float Over = 0f;
		// Records the play time at the moment GameOver fires, to compare it with the time the
		// panel shows after the next restart.
		EventManager.GetInstance().AddListener(delegate (object Sender, EventManager.Events TypeOfEvent, object Param)
		{
			if (EventManager.Events.GameOver == TypeOfEvent)
			{
				Over = Manager.PlayTime;
			}
		});
		Player.Lives = 1;
		Teleport(10f, 31f);
		// Setting the limit to the current play time makes the time run out during the fall.
		Manager.GetLevelConfig().TimeBonusLimit = Manager.PlayTime;
		Play("wait", "1.5");
		// The count includes the time over from the first run in this test.
		Assert.Equal(2, Host.Log.FindAll(e => e == "TimeOver").Count);
		Play("click", "GameoverRestart", "wait", "1");
		Assert.Equal(new DateTime().AddSeconds(Over).ToString("mm:ss"), Text("GameoverTime"));
	}

	[Fact]
	public void PauseStopsTimeAndResumeGoesOn()
	{
		CollectCoins();
		Assert.Equal("13", Text("CoinsText"));
		Assert.Equal("x4", Text("LivesText"));
		// The HUD counts down from 70 seconds: with 12.3 s played it shows 57.7 s, printed as
		// 00:57.
		Assert.Equal(new DateTime().AddSeconds(70).AddSeconds(-Manager.PlayTime).ToString("mm:ss"), Text("TimeText"));

		Play("click", "PauseButton");
		float Played = Manager.PlayTime;
		Play("wait", "2");
		// Play time must not advance while paused.
		Assert.Equal(Played, Manager.PlayTime);
		Assert.Equal(GameManager.GameState.Paused, Manager.CurrentState);
		Assert.Equal(new string[] { "Show" }, Triggers("PausePanel"));
		Assert.Equal("Level 1", Text("PauseLevel"));
		Assert.Equal("13", Text("PauseCoins"));
		Assert.Equal(new DateTime().AddSeconds(Played).ToString("mm:ss"), Text("PauseTime"));
		Assert.Equal("Paused", Find<Image>("PauseButton").sprite.name);
		Assert.False(Find<AudioSource>("Music").isPlaying);
		Assert.Equal("Hide", Triggers("HUD")[Triggers("HUD").Count - 1]);

		Play("click", "Resume", "right", "1");
		Assert.Equal(GameManager.GameState.Playing, Manager.CurrentState);
		Assert.Equal("Hide", Triggers("PausePanel")[1]);
		Assert.Equal("Pause", Find<Image>("PauseButton").sprite.name);
		// One second of running after resuming must carry the player past x 54 from the x 53 where
		// CollectCoins stopped, so movement works again.
		Assert.True(Player.transform.position.x > 54f);
		Assert.True(Find<AudioSource>("Music").isPlaying);
		Assert.Equal("Show", Triggers("HUD")[Triggers("HUD").Count - 1]);
	}
}
