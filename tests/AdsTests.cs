/*
 * Checks which ad services AdvertisementManager holds on each platform, which one it hands out
 * when others are unavailable, how shown ads report their outcome, and how the support, time-over
 * and continue buttons react to failed, unsupported, skipped and finished ads. The platform and
 * the ad outcome are switched through Engine.Platform, Advertisement.Supported and
 * Advertisement.NextResult between steps, and each manager's private service lists are read by
 * reflection. Each test begins with GameTest's Start, which adds the test's own data folder to the
 * options.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class AdsTests : GameTest
{
	/// <summary>
	/// The names of the services a manager holds of that kind, sorted (equal priorities come in a
	/// random order).
	/// </summary>
	private static string[] Services(AdvertisementManager Ads, bool Reward)
	{
		// If the private field is renamed, GetField gives null and the next line throws.
		FieldInfo Field = typeof(AdvertisementManager).GetField(Reward ? "RewardServices" : "NonRewardServices", BindingFlags.NonPublic | BindingFlags.Instance);
		return ((List<IAdvertisementService>)Field.GetValue(Ads)).Select(Service => Service.GetType().Name).OrderBy(Name => Name).ToArray();
	}

	[Fact]
	public void EachPlatformHoldsItsServicesAndHandsOutAReadyOne()
	{
		Start();
		AdvertisementManager Desktop = Manager.GetAdvertisementManager();
		Assert.Equal(new[] { "UnityadsAdvertisementService" }, Services(Desktop, true));
		// The desktop manager holds no non-reward service at all, so it hands out null.
		Assert.Null(Desktop.GetAdvertisementService(false));

		Engine.Platform = RuntimePlatform.Android;
		List<AdvertisementManager> Android = new List<AdvertisementManager>();
		// Ten managers, because services of equal priority are ordered at random: with Unity ads
		// unsupported, every one of them must still hand out the invite service, whatever its
		// order.
		for (int Index = 0; Index < 10; Index++)
		{
			Android.Add(new AdvertisementManager());
		}
		Assert.Equal(new[] { "FacebookInviteService", "UnityadsAdvertisementService" }, Services(Android[0], true));
		Assert.Equal(new[] { "AdMobAdvertisementService", "FacebookAudienceNetworkService" }, Services(Android[0], false));
		Advertisement.Supported = false;
		Assert.All(Android, Ads => Assert.IsType<FacebookInviteService>(Ads.GetAdvertisementService(true)));
		// The desktop manager still hands out its only reward service while Unity ads are marked
		// unsupported.
		Assert.IsType<UnityadsAdvertisementService>(Desktop.GetAdvertisementService(true));

		// Support is restored here so the web manager below sees Unity ads as available.
		Advertisement.Supported = true;
		Engine.Platform = RuntimePlatform.WebGLPlayer;
		AdvertisementManager Web = new AdvertisementManager();
		Assert.Equal(new[] { "FacebookInviteService", "UnityadsAdvertisementService", "WebAdvertisementService" }, Services(Web, true));
		Assert.IsType<FacebookLikeService>(Web.GetAdvertisementService(false));
		// Once the saved data records a like, a fresh manager finds no usable non-reward service,
		// so the like offer is not repeated.
		Manager.GetPersistManager().Data.Facebook.Liked = true;
		Assert.False(new AdvertisementManager().HasSupportedService(false));
	}

	[Fact]
	public void ShownAdsReportHowTheyEndedAndInterstitialsReload()
	{
		Start("--platform", "android");
		List<AdvertisementResult> Results = new List<AdvertisementResult>();
		foreach (IAdvertisementService Interstitial in new IAdvertisementService[] { new AdMobAdvertisementService(), new FacebookAudienceNetworkService() })
		{
			Assert.True(Interstitial.IsReady());
			Interstitial.Show(Results.Add);
			// Each interstitial is ready again right after showing, so it is shown twice here: two
			// shows per library and four finished results.
			Assert.True(Interstitial.IsReady());
			Interstitial.Show(Results.Add);
		}
		Assert.Equal(2, GoogleMobileAds.Api.InterstitialAd.ShownCount);
		Assert.Equal(2, AudienceNetwork.InterstitialAd.ShownCount);
		Assert.Equal(4, Results.Count(Result => AdvertisementResult.Finished == Result));

		Results.Clear();
		IAdvertisementService Unity = new UnityadsAdvertisementService();
		// Each Unity ads outcome maps one-to-one onto an AdvertisementResult, in the order shown.
		foreach (ShowResult End in new[] { ShowResult.Finished, ShowResult.Skipped, ShowResult.Failed })
		{
			Advertisement.NextResult = End;
			Unity.Show(Results.Add);
		}
		Assert.Equal(new[] { AdvertisementResult.Finished, AdvertisementResult.Skipped, AdvertisementResult.Failed }, Results);
	}

	[Fact]
	public void RewardButtonsWaitForTheAdAndRewardOnlyAFinishedOne()
	{
		// The first ad fails, so the support button shows "Try again" and opens no page; only the
		// finished ad that follows opens the fan page.
		Start("--ad-result", "failed");
		Play("click", "SupportButton");
		Assert.Equal("Try again", Find<Text>("SupportText").text);
		Assert.Empty(Engine.OpenedUrls);
		Advertisement.NextResult = ShowResult.Finished;
		Play("click", "SupportButton");
		Assert.Equal(new[] { Settings.FacebookSettings.UrlToFanPage }, Engine.OpenedUrls);

		// Same menu-to-level sequence as StartLevel.
		Play("click", "Level1", "wait", "2", "click", "Activation", "wait", "3");
		Manager.TimeOver();
		Advertisement.Supported = false;
		// While Unity ads are unsupported, the time-over button shows "Loading.." and grants no
		// time; 0.1 s after support returns, its label reads "Watch an AD".
		Play("click", "TimeOverAd", "wait", "0.5");
		Assert.Equal("Loading..", Find<Text>("TimeOverAd").text);
		Assert.DoesNotContain("AddTime", Host.Log);
		Advertisement.Supported = true;
		Play("wait", "0.1");
		Assert.Equal("Watch an AD", Find<Text>("TimeOverAd").text);
		Assert.Equal(90f, Manager.GetLevelConfig().TimeBonusLimit);
		Assert.Equal(GameManager.GameState.Playing, Manager.CurrentState);

		// A skipped continue ad changes no lives, logs no purchase and leaves the game in the
		// menu.
		Advertisement.NextResult = ShowResult.Skipped;
		int Lives = Player.Lives;
		Manager.Gameover();
		Play("click", "ContinueAd", "wait", "0.5");
		Assert.Equal("Try again", Find<Text>("ContinueAd").text);
		Assert.Equal(Lives, Player.Lives);
		Assert.DoesNotContain("BoughtExtraLife", Host.Log);
		Assert.Equal(GameManager.GameState.Menu, Manager.CurrentState);
	}
}
