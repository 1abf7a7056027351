/*
 * Checks the level-select menu before and after level 1 is completed: each level button's sprite,
 * number and clickability, the page buttons, the pagination dots and the highscore button. The
 * test plays level 1 through the full loading path, then returns to the menu to see the result.
 */
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests : GameTest
{
	/// <summary>
	/// A level button shows its state in three places: the Image sprite, the child Text with its
	/// number (empty when locked) and whether the Button takes clicks.
	/// </summary>
	private void AssertLevel(string Name, string Sprite, string Number, bool Open)
	{
		Assert.Equal(Sprite, Find<Image>(Name).sprite.name);
		Assert.Equal(Number, Host.Find(Name).GetComponentInChildren<Text>().text);
		Assert.Equal(Open, Find<Button>(Name).interactable);
	}

	/// <summary>
	/// Joins the sprite names of the pagination dots in the order GetComponentsInChildren returns
	/// them, separated by spaces; Trim drops the leading space, so two dots give for example
	/// "DotActive DotInactive" and no dots give an empty string.
	/// </summary>
	private string Dots()
	{
		string Sprites = string.Empty;
		foreach (GUI_PaginationPage Dot in Host.Find("Pagination").GetComponentsInChildren<GUI_PaginationPage>())
		{
			Sprites += " " + Dot.GetComponent<Image>().sprite.name;
		}
		return Sprites.Trim();
	}

	[Fact]
	public void ACompletedLevelShowsItsStarsAndOpensTheNext()
	{
		Start();
		AssertLevel("Level1", "NoStars", "1", true);
		AssertLevel("Level2", "Lock", string.Empty, false);
		Assert.False(Find<Button>("HighscoreButton").interactable);
		Assert.Equal("HighscoreInactive", Find<Image>("HighscoreButton").sprite.name);
		Assert.Equal("PageActive", Find<Image>("NextPage").sprite.name);
		Assert.False(Find<Button>("PreviousPage").interactable);
		Assert.Equal("DotActive DotInactive", Dots());

		// On the second page the first button is locked, the second is hidden with alpha 0, and
		// NextPage is off because this is the last page.
		Play("click", "NextPage");
		AssertLevel("Level1", "Lock", string.Empty, false);
		Assert.Equal(0f, Find<Image>("Level2").color.a);
		Assert.False(Find<Button>("Level2").interactable);
		Assert.False(Find<Button>("NextPage").interactable);
		Assert.Equal("DotInactive DotActive", Dots());
		Play("click", "PreviousPage");
		AssertLevel("Level1", "NoStars", "1", true);

		Play("click", "Level1", "wait", "2", "click", "Activation", "wait", "3", "right", "1", "click", "HowToPlayClose", "right", "4");
		Teleport(90f, 1f);
		// The latest score is read before leaving, so the score panel can be compared with it.
		int Score = Manager.GetGameDataReader().GetLatestScore().Score;
		Play("click", "CompletePanelMenu", "wait", "2.5");

		Assert.Equal(0, Application.loadedLevel);
		AssertLevel("Level1", "ThreeStars", "1", true);
		AssertLevel("Level2", "NoStars", "2", true);
		Assert.True(Find<Button>("HighscoreButton").interactable);
		Assert.Equal("HighscoreActive", Find<Image>("HighscoreButton").sprite.name);
		Play("click", "HighscoreButton", "wait", "1.5");
		Assert.Equal(new string[] { "Show" }, Find<Animator>("ScorePanel").Triggers);
		Assert.Equal(Score.ToString(), Find<Text>("ScorePanelScore").text);
		Assert.Equal("Level 1", Find<Text>("ScorePanelLevel").text);
		Assert.Equal("StarActive", Find<Image>("Star3").sprite.name);

		// Level 2 is now open and loads scene 2.
		Play("click", "Level2", "wait", "2", "click", "Activation", "wait", "0.1");
		Assert.Equal(2, Application.loadedLevel);
	}
}
