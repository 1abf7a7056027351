/*
 * Checks that saved data survives a round trip through PersistManager, the defaults when nothing
 * has been saved, and how GameDataReader picks high and latest scores. Score builds a PersistScore
 * for a given level, value and number of level-completed stars, with fixed other fields.
 */
using System;
using System.Collections.Generic;
using Xunit;

public class PersistTests : GameTest
{
	private static PersistScore Score(int Level, int Value, int Stars)
	{
		List<PersistScore.Star> Earned = new List<PersistScore.Star>();
		for (int Index = 0; Index < Stars; Index++)
		{
			Earned.Add(new PersistScore.Star(PersistScore.Star.StarType.LevelCompleted, 1.5f));
		}
		// The third argument is half the value, and the time to complete is 42.5 s, which the
		// round-trip test reads back.
		return new PersistScore(Earned, Value, Value / 2, new DateTime(2026, 1, 2), 42.5f, Level);
	}

	[Fact]
	public void SavedDataIsReadBackByANewManager()
	{
		PersistManager Saver = new PersistManager();
		Saver.Data.Settings.MusicVolume = 0.25f;
		Saver.Data.Settings.ActiveCharacter = Player.Characters.Evy;
		Saver.Data.Settings.ShowHowToPlay = false;
		Saver.Data.HighestLevel = 2;
		Saver.Data.Facebook.Invites.Add("friend");
		Saver.Data.Scores.Add(Score(1, 120, 2));
		Saver.Persist();

		// A second manager reads what the first one persisted.
		PersistData Loaded = new PersistManager().Data;

		Assert.Equal(0.25f, Loaded.Settings.MusicVolume);
		Assert.Equal(Player.Characters.Evy, Loaded.Settings.ActiveCharacter);
		Assert.False(Loaded.Settings.ShowHowToPlay);
		Assert.Equal(2, Loaded.HighestLevel);
		Assert.Equal(new string[] { "friend" }, Loaded.Facebook.Invites);
		Assert.Equal(120, Loaded.Scores[0].Score);
		Assert.Equal(2, Loaded.Scores[0].Stars.Count);
		Assert.Equal(1, Loaded.Scores[0].Level);
		Assert.Equal(42.5f, Loaded.Scores[0].TimeToComplete);
	}

	[Fact]
	public void NothingSavedGivesTheFirstSettings()
	{
		// Nothing is saved earlier in this test, so the defaults apply.
		PersistData Fresh = new PersistManager().Data;

		Assert.True(Fresh.Settings.ShowHowToPlay);
		Assert.True(Fresh.Settings.VibrationEnabled);
		Assert.Equal(1f, Fresh.Settings.MusicVolume);
		Assert.Empty(Fresh.Scores);
	}

	[Fact]
	public void ReaderFindsHighAndLatestScorePerLevel()
	{
		PersistData Data = new PersistData();
		PersistScore First = Score(1, 100, 1);
		PersistScore Best = Score(1, 300, 3);
		// Tie has Best's value but is added later: the high score keeps the earlier entry and the
		// latest score takes the later one.
		PersistScore Tie = Score(1, 300, 2);
		PersistScore Other = Score(2, 50, 1);
		Data.Scores.AddRange(new PersistScore[] { First, Best, Tie, Other });
		GameDataReader Reader = new GameDataReader(Data);

		Assert.Same(Best, Reader.GetHighScore(1));
		Assert.Same(Tie, Reader.GetLatestScore(1));
		Assert.Same(Other, Reader.GetLatestScore());
		Assert.Same(Best, Reader.GetHighScore());
		// A level without scores, or data without any score, gives null.
		Assert.Null(Reader.GetHighScore(3));
		Assert.Null(new GameDataReader(new PersistData()).GetLatestScore());
	}
}
