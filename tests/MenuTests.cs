/*
 * Covers the menu settings and what follows from them in play: saved volumes, vibration, the
 * tutorials on desktop and touch devices, Escape, the saved character, text fitting, and how play
 * time is counted and saved. Several tests first store data with a fresh PersistManager and
 * Persist, then Start, and afterwards check both the UI and Saved. Fit is a helper that runs the
 * FitText extension to its end and returns the font size it settles on.
 */
using System.Collections;
using System.Linq;
using Example;
using Extentions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Counts scene objects named "One shot audio", the name Unity gives objects made by
	/// AudioSource.PlayClipAtPoint, as a measure of slider sounds still playing.
	/// </summary>
	private static int SlideSounds()
	{
		return Object.FindObjectsOfType<Transform>().Count(delegate (Transform Part) { return "One shot audio" == Part.name; });
	}

	[Fact]
	public void SettingsShowTheSavedValuesAndAreSavedAndApplied()
	{
		PersistManager Saver = new PersistManager();
		Saver.Data.Settings.SoundEffectsVolume = 0.5f;
		Saver.Data.Settings.MusicVolume = 0.25f;
		Saver.Persist();
		Start();
		Assert.Equal(0.5f, Find<Slider>("EffectsVolume").value);
		Assert.Equal(0.25f, Find<Slider>("MusicVolume").value);
		// On desktop there is no controls toggle; the handheld test clicks it.
		Assert.Null(Host.Find("ControlsToggle"));

		Play("click", "SettingsButton", "slider", "EffectsVolume", "0.8", "slider", "MusicVolume", "0.6");
		// Two slider moves in a row leave one sound object, which is gone after 0.4 s; the next
		// move plays one again.
		Assert.Equal(1, SlideSounds());
		Play("wait", "0.4");
		Assert.Equal(0, SlideSounds());
		Play("slider", "EffectsVolume", "0.4", "click", "SettingsClose");
		Assert.Equal(1, SlideSounds());
		Assert.Equal(0.4f, Saved.Settings.SoundEffectsVolume);
		Assert.Equal(0.6f, Saved.Settings.MusicVolume);

		Play("click", "Level1", "wait", "2", "click", "Activation", "wait", "4");
		// The saved volumes reach the level: the music and the coin sound use them once the level
		// is running.
		Assert.Equal(0.6f, Find<AudioSource>("Music").volume, 3);
		Assert.Equal(0.4f, Find<AudioSource>("CoinSound").volume, 3);
	}

	[Fact]
	public void VibrationIsFeltWhenTurnedOnAndOnlyWhileOn()
	{
		Start();
		// Vibration starts enabled, so the first click turns it off without vibrating, and the
		// second turns it on with one vibration.
		Play("click", "VibrationToggle");
		Assert.False(Manager.GetPersistManager().Data.Settings.VibrationEnabled);
		Assert.Equal(0, Engine.Vibrations);
		Play("click", "VibrationToggle");
		Assert.Equal(1, Engine.Vibrations);

		Play("click", "VibrationToggle", "click", "SettingsClose", "click", "Level1", "wait", "2", "click", "Activation", "wait", "3");
		// With vibration switched off again, hitting the hazard still logs the vibrate call, but
		// the count stays at the one vibration from the toggle.
		Teleport(78f, Scenes.HazardRow + 1f);
		Play("right", "0.5");
		Assert.Contains("HandheldVibrate", Host.Log);
		Assert.Equal(1, Engine.Vibrations);
	}

	[Fact]
	public void TheTutorialPausesAndOnCloseResumesAndIsMarkedSeen()
	{
		StartLevel();
		Assert.Null(Host.Find("HowToPlayTouchControls"));
		Assert.Null(Host.Find("HowToPlayTouchGestures"));
		// The first move right reaches the tutorial, which pauses the game with a time scale of 0.
		Play("right", "1");
		Assert.Contains("Show", Find<Animator>("HowToPlayTouch").Triggers);
		Assert.Equal(GameManager.GameState.Paused, Manager.CurrentState);
		Assert.Equal(0f, Time.timeScale);

		Play("click", "HowToPlayClose");
		Assert.Equal(GameManager.GameState.Playing, Manager.CurrentState);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Saved.Settings.ShowHowToPlay);

		// Once seen, a second pass of its trigger neither shows it nor pauses.
		int Shown = Find<Animator>("HowToPlayTouch").Triggers.Count;
		Play("left", "1", "right", "1");
		Assert.Equal(2, Host.Log.FindAll(e => e == "ShowHowToPlay").Count);
		Assert.Equal(Shown, Find<Animator>("HowToPlayTouch").Triggers.Count);
		Assert.Equal(GameManager.GameState.Playing, Manager.CurrentState);
	}

	[Fact]
	public void TheFirstTouchPlayAsksForControlsAndShowsTheirTutorial()
	{
		Start("--device", "handheld");
		Play("click", "ControlsToggle");
		Assert.True(Manager.GetPersistManager().Data.Settings.ShowControls);
		// With the tutorial not yet seen, choosing level 1 on a handheld opens the control choice
		// panel and holds back the load.
		Play("click", "ControlsToggle", "click", "PlayButton", "click", "Level1", "wait", "1");
		Assert.Contains("Show", Find<Animator>("ControlChoicePanel").Triggers);
		Assert.DoesNotContain("LoadLevelStart", Host.Log);

		// Choosing on-screen controls saves ShowControls, and the controls tutorial takes the
		// place of the touch tutorials.
		Play("click", "PlayWithControls", "wait", "2", "click", "Activation", "wait", "3");
		Assert.True(Saved.Settings.ShowControls);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Null(Host.Find("HowToPlayTouch"));
		Assert.Null(Host.Find("HowToPlayTouchGestures"));
		Teleport(3.6f, 1f);
		Teleport(5f, 1f);
		Assert.Contains("Show", Find<Animator>("HowToPlayTouchControls").Triggers);
		Assert.Equal(GameManager.GameState.Paused, Manager.CurrentState);
	}

	[Fact]
	public void ATouchPlayAfterTheTutorialWasSeenLoadsAtOnce()
	{
		PersistManager Saver = new PersistManager();
		Saver.Data.Settings.ShowHowToPlay = false;
		Saver.Persist();
		Start("--device", "handheld");
		// With the tutorial marked seen, no choice is asked and loading starts at once.
		Play("click", "PlayButton", "click", "Level1");
		Assert.Contains("LoadLevelStart", Host.Log);
		Assert.Empty(Find<Animator>("ControlChoicePanel").Triggers);
	}

	[Fact]
	public void EscapeLeavesTheLevelForTheMenuAndThenQuits()
	{
		StartLevel();
		// Escape in a level goes back to the menu scene; a second Escape in the menu quits and
		// saves the total play time.
		Play("esc", "wait", "2");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(GameManager.GameState.Menu, Manager.CurrentState);
		Assert.False(Engine.HasQuit);

		Play("wait", "1", "esc");
		Assert.True(Engine.HasQuit);
		Assert.True(GameManager.IsQuiting);
		Assert.True(Manager.PlayTime > 0.9f);
		Assert.Equal(Manager.PlayTime, Saved.TotalPlayTime, 3);
	}

	[Fact]
	public void TheSavedCharacterIsShownAndTheChangePromptSavesTheNewOne()
	{
		StartLevel("--ads", "disabled");
		Assert.NotNull(Host.Find("Ivy"));
		Assert.Null(Host.Find("Evy"));
		Assert.Equal("Ivy", Find<Animator>("Wasp").Triggers[0]);
		Assert.NotNull(Host.Find("ChangeWithoutAds"));
		Assert.Null(Host.Find("ChangeWithAds"));

		Teleport(88f, 1f);
		Play("right", "1", "click", "NextLevel");
		Assert.Contains("Show", Find<Animator>("ChangeCharacterPanel").Triggers);
		Play("click", "ChangeCharacter");
		Assert.Equal(Player.Characters.Evy, Saved.Settings.ActiveCharacter);
		Play("wait", "2", "click", "Activation", "wait", "0.5");
		Assert.Equal(2, Application.loadedLevel);
		Assert.NotNull(Host.Find("PlantEvy"));
		Assert.Null(Host.Find("PlantIvy"));
		Assert.Equal("Evy", Find<Animator>("Wasp").Triggers[0]);
		Play("wait", "1");
		Assert.NotNull(Host.Find("Evy"));
		Assert.Null(Host.Find("Ivy"));
	}

	/// <summary>
	/// Drains the FitText enumerator, then checks that the content keeps its own image and that
	/// "Hello", measured without the image, fits the rectangle at the final size, which it returns.
	/// </summary>
	private static int Fit(int FontSize, float Width, float Height, Texture Image = null)
	{
		GUIStyle Style = new GUIStyle();
		Style.fontSize = FontSize;
		GUIContent Content = new GUIContent("Hello", string.Empty);
		Content.image = Image;
		IEnumerator Fitting = Style.FitText(Content, new Rect(0f, 0f, Width, Height));
		while (Fitting.MoveNext())
		{
		}
		Assert.Same(Image, Content.image);
		Vector2 Size = Style.CalcSize(new GUIContent("Hello", string.Empty));
		Assert.True(Size.x <= Width && Size.y <= Height);
		return Style.fontSize;
	}

	[Fact]
	public void FittingGrowsOrShrinksTheFontUntilTheTextFits()
	{
		// Starting below or above the fitting size ends at the same 33, so the fitting works in
		// both directions.
		Assert.Equal(33, Fit(12, 100f, 40f));
		Assert.Equal(33, Fit(60, 100f, 40f));
		// The image scales with the font: 26 * 2.5 + 40 * 26 / 30 wide is the largest that fits.
		Assert.Equal(26, Fit(30, 100f, 40f, new Texture2D(40, 10)));
	}

	[Fact]
	public void PlayTimeIsCountedOnceOverPausesAndLevelCompletion()
	{
		StartLevel();
		// Sending the app to the background after the level start saves the play time so far,
		// matching to one decimal place.
		Play("background");
		float Paused = Manager.PlayTime;
		Assert.True(Paused > 2f);
		Assert.Equal(Paused, Saved.TotalPlayTime, 1);

		// Back in the foreground the play time counts on, and the saved total follows it.
		Play("wait", "2", "foreground");
		Assert.True(Manager.PlayTime > Paused + 1f);
		Assert.Equal(Manager.PlayTime, Saved.TotalPlayTime, 1);

		Teleport(88f, 1f);
		Play("right", "1");
		Assert.Contains("LevelComplete", Host.Log);
		// Completing the level saves the total once more; it must still equal the play time, not
		// add it a second time.
		Assert.Equal(Manager.PlayTime, Saved.TotalPlayTime, 3);
	}
}
