/*
 * Checks the Facebook parts: the web page proxy that answers ad and like calls, friend invites as
 * a reward for extra time, and the share, invite and thanks panels after a level. Panels are
 * checked through the last trigger their Animator recorded, and saved data is reread from the
 * test's folder through Saved.
 */
using System.Collections.Generic;
using Example;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class FacebookTests : GameTest
{
	private string LastTrigger(string Panel)
	{
		// Gives null when the panel's animator has received no trigger yet.
		List<string> Triggers = Find<Animator>(Panel).Triggers;
		return 0 == Triggers.Count ? null : Triggers[Triggers.Count - 1];
	}

	[Fact]
	public void TheWebPageAnswersEachCallOnce()
	{
		Start("--platform", "web");
		List<AdvertisementResult> Results = new List<AdvertisementResult>();
		IAdvertisementService Ad = new WebAdvertisementService();
		Ad.Show(Results.Add);
		GameObject Proxy = Host.Find("WebProxy");
		// The page has already answered the Show, so this later cancel is dropped: there is still
		// one result.
		Proxy.SendMessage("OnAdvertisementCancel", string.Empty);
		Assert.Equal(new[] { AdvertisementResult.Finished }, Results);

		Manager.GetAdvertisementManager().GetAdvertisementService(false).Show(Results.Add);
		Assert.Equal(new[] { AdvertisementResult.Finished, AdvertisementResult.Finished }, Results);
		// Besides reporting Finished, the like service saves the like into the persisted data.
		Assert.True(Saved.Facebook.Liked);

		// A page that answers later.
		Engine.WebPage = null;
		// With no page set, Show gives no result at once; the first answer, a cancel, becomes
		// Failed, and the success after it is ignored.
		Ad.Show(Results.Add);
		Assert.Equal(2, Results.Count);
		Proxy.SendMessage("OnAdvertisementCancel", string.Empty);
		Proxy.SendMessage("OnAdvertisementSuccess", string.Empty);
		Assert.Equal(3, Results.Count);
		Assert.Equal(AdvertisementResult.Failed, Results[2]);
	}

	[Fact]
	public void AnInviteRewardsThreeFriendsAndSkipsThoseInvited()
	{
		StartLevel("--platform", "android", "--friends", "a,b");
		Advertisement.Supported = false;
		Manager.TimeOver();
		Play("click", "TimeOverAd");
		// Inviting only the two friends from the option gives no time, though both are saved as
		// invited.
		Assert.Equal("Try again", Find<Text>("TimeOverAd").text);
		Assert.DoesNotContain("AddTime", Host.Log);
		Assert.Equal(new[] { "a", "b" }, Saved.Facebook.Invites);

		// Of these five, a and b are already saved; after this pick the saved list holds each
		// friend once and time is added.
		FB.PickedFriends = new List<string> { "a", "b", "c", "d", "e" };
		Play("click", "TimeOverAd");
		Assert.Contains("AddTime", Host.Log);
		Assert.Equal(new[] { "a", "b", "c", "d", "e" }, Saved.Facebook.Invites);
	}

	[Fact]
	public void PromptsCloseOnTheirEventAndTheThanksPanelGoesOn()
	{
		StartLevel("--platform", "android", "--friends", "a,b,c");
		Settings.FacebookSettings.SharingEnabled = true;
		Settings.FacebookSettings.InvitingEnabled = true;
		// From here a second of running right reaches the level's end, where NextLevel shows the
		// share panel.
		Teleport(88f, 1f);
		Play("right", "1", "click", "NextLevel");
		Assert.Equal("Show", LastTrigger("SharePanel"));
		Play("click", "Share");
		Assert.Equal("Hide", LastTrigger("SharePanel"));
		Assert.Equal("Show", LastTrigger("ThanksPanel"));

		// With sharing off, the same button offers the invite panel instead.
		Settings.FacebookSettings.SharingEnabled = false;
		Play("click", "NextLevel");
		Assert.Equal("Show", LastTrigger("InvitePanel"));
		Play("click", "InviteFriends");
		Assert.Equal("Hide", LastTrigger("InvitePanel"));
		Assert.Equal("Show", LastTrigger("ThanksPanel"));

		// Continuing from the thanks panel loads level 2 through the usual entry sequence.
		Play("click", "ThanksContinue", "wait", "2", "click", "Activation", "wait", "3");
		Assert.Equal(2, Application.loadedLevel);
		// Paused inside level 2, the same button only resumes play and loads no other level.
		Manager.PauseGame();
		Play("click", "ThanksContinue");
		Assert.Equal(GameManager.GameState.Playing, Manager.CurrentState);
		Assert.Equal(2, Application.loadedLevel);
	}
}
