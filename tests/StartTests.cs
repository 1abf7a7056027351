/*
 * Checks the start of the game and the loading of a level: the menu is reached at start, and a
 * level load shows progress, waits for the Activation click, then holds back input until the
 * player has finished initializing.
 */
using Custom.UI;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void TheStartReachesTheMenu()
	{
		Start();

		Assert.Contains("LoadLevelDone", Host.Log);
		Assert.Equal(GameManager.GameState.Menu, Manager.CurrentState);
		Assert.Equal(0, Application.loadedLevel);
		Assert.NotNull(Manager.GetLevelConfig());
	}

	[Fact]
	public void LoadingALevelGoesThroughProgressAndActivation()
	{
		Start();
		// Before any load has started, Activation cannot be clicked.
		Assert.False(Host.Click("Activation"));

		Play("click", "Level1");
		Assert.Equal("LoadLevelStart", Host.Log[Host.Log.Count - 1]);
		Assert.True(Host.Find("LoaderContent").activeSelf);

		Play("wait", "2");
		Assert.Equal(1f, Find<Slider>("LoadProgress").value);
		// Full progress does not switch scenes; the level loads only after Activation.
		Assert.Equal(0, Application.loadedLevel);

		Assert.True(Host.Click("Activation"));
		Play("wait", "0.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(GameManager.GameState.Playing, Manager.CurrentState);
		// Input stays blocked for about 2.5 s after activation, until PlayerInitializeComplete.
		Assert.False(Manager.InputAllowed);

		Play("wait", "1");
		Assert.Contains("PlayerInitializeStart", Host.Log);
		Assert.True(Player.gameObject.activeSelf);
		Assert.False(Manager.InputAllowed);

		Play("wait", "1.5");
		Assert.Contains("PlayerInitializeComplete", Host.Log);
		Assert.True(Manager.InputAllowed);
	}
}
