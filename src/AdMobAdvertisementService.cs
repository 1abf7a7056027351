/*
 * Wraps an AdMob non-reward interstitial behind IAdvertisementService. On Android or iPhone, the
 * constructor touches the interstitial's shared instance. Show passes the caller's callback to
 * that instance only when it reports ready.
 */
using UnityEngine;
using System;
using Advertisements.AdMob;

public class AdMobAdvertisementService : IAdvertisementService
{
	//インスタンス生成時に初期化を行う
	public AdMobAdvertisementService ()
	{
		Initialize ();
	}

	void IAdvertisementService.Show (Action<AdvertisementResult> Callback)
	{
		// When no ad is ready, Show returns without ever calling Callback, so callers must not
		// wait on it.
		if (!IsReady ()) {
			return;
		}
		AdMobNonRewardInterstitialAdvertisement.GetInstance ().Show (Callback);
	}

	//優先度確認用
	public int GetIndex ()
	{
		// Fixed priority value; the Facebook service also returns 2, while Unity Ads returns 10.
		return 2;
	}

	//----------------
	//Settings
	//----------------
	public string GetCallToActionText ()
	{
		return "Watch an AD";
	}

	public string GetLoadingText ()
	{
		return "Loading..";
	}

	public string GetFailText ()
	{
		return "Try again";

	}

	//----------------
	//Initialize
	//----------------
	void Initialize ()
	{
		if (IsSupported ()) {
			AdMobNonRewardInterstitialAdvertisement.GetInstance ();
		} else {
			Debug.Log ("AudienceNetwork Advertisements are not supported on this platform");
		}
	}

	public static bool IsSupported ()
	{
		return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
	}

	public bool IsRewardService ()
	{
		return false;
	}

	public bool IsReady ()
	{
		return AdMobNonRewardInterstitialAdvertisement.GetInstance ().IsReady ();
	}

}
