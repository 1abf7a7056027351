/*
 * Adapts Unity Ads to IAdvertisementService. Construction initializes the SDK with an ID chosen by
 * the ad policy. Show plays the default placement and translates the SDK's ShowResult into
 * AdvertisementResult for the caller's callback.
 */
using System;
using UnityEngine.Advertisements;

public class UnityadsAdvertisementService : IAdvertisementService
{
	//インスタンス生成時に初期化を行う
	public UnityadsAdvertisementService ()
	{
		Initialize ();
	}

	void IAdvertisementService.Show (Action<AdvertisementResult> Callback)
	{
		if (!IsReady ()) {
			return;
		}

		var options = new ShowOptions ();
		// Finished and Skipped map one to one, and any other result, such as Failed, becomes
		// AdvertisementResult.Failed. A null Callback means the result is dropped.
		options.resultCallback = result => {
			if (Callback != null) {
				AdvertisementResult CallbackResult;
				switch (result) {
				case ShowResult.Finished:
					CallbackResult = AdvertisementResult.Finished;
					break;
				case ShowResult.Skipped:
					CallbackResult = AdvertisementResult.Skipped;
					break;
				default:
					CallbackResult = AdvertisementResult.Failed;
					break;
				}
				Callback (CallbackResult);
			}
		};
		// A null placement id selects the default placement, the same one IsReady(null) checks.
		Advertisement.Show (null, options);
	}

	//優先度確認用
	public int GetIndex ()
	{
		return 10;
	}

	//ファミリーポリシー対応の場面では別アカウントと別IDを使用する。
	protected static string ID {
		get {
			return Settings.AdPolicy == Settings.AdPolicys.Family ? "UNITY_ADS_FAMILY_GAME_ID" : "UNITY_ADS_GAME_ID";
		}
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
			// The second argument false initializes without test mode.
			Advertisement.Initialize (ID, false);
		} else {
			UnityEngine.Debug.Log ("Advertisements are not supported on this platform");
		}
	}

	public static bool IsSupported ()
	{
		return Advertisement.isSupported;
	}

	//リワードで視聴しなかった場合の確認ダイアログで呼ばれる
	public bool IsRewardService ()
	{
		// Only this service answers true; the AdMob and Facebook services return false.
		return true;
	}

	public bool IsReady ()
	{
		return Advertisement.IsReady (null);
	}

}
