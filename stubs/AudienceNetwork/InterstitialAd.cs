// Stand-in for Facebook's Audience Network SDK (AudienceNetwork): an interstitial loads when asked
// (an empty placement id fails), and a shown one closes at once.
using System;
using UnityEngine;

namespace AudienceNetwork
{
	public delegate void FBInterstitialAdBridgeCallback();

	public delegate void FBInterstitialAdBridgeErrorCallback(string error);

	public class InterstitialAd : IDisposable
	{
		/// <summary>
		/// For the host: how many interstitials have been shown.
		/// </summary>
		public static int ShownCount;

		public FBInterstitialAdBridgeCallback InterstitialAdDidLoad;
		public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError;
		public FBInterstitialAdBridgeCallback InterstitialAdDidClose;

		public string PlacementId { get; private set; }

		private GameObject Host;
		private bool Loaded;
		private bool Disposed;

		public InterstitialAd(string placementId)
		{
			PlacementId = placementId;
		}

		/// <summary>
		/// The object the ad's callbacks arrive through: without one, or once it is destroyed,
		/// they are lost.
		/// </summary>
		public void Register(GameObject gameObject)
		{
			Host = gameObject;
		}

		private bool CanCallBack
		{
			get { return Host != null; }
		}

		/// <summary>
		/// Loads at once: InterstitialAdDidLoad, or InterstitialAdDidFailWithError for an empty
		/// placement id or a disposed ad.
		/// </summary>
		public void LoadAd()
		{
			if (Disposed || string.IsNullOrEmpty(PlacementId))
			{
				Loaded = false;
				if (CanCallBack && InterstitialAdDidFailWithError != null)
				{
					InterstitialAdDidFailWithError(Disposed ? "Ad was disposed" : "Invalid placement id");
				}
				return;
			}

			Loaded = true;
			if (CanCallBack && InterstitialAdDidLoad != null)
			{
				InterstitialAdDidLoad();
			}
		}

		/// <summary>
		/// Shows a loaded ad, which the player closes at once; false when none is loaded.
		/// </summary>
		public bool Show()
		{
			if (!Loaded || Disposed)
			{
				return false;
			}

			Loaded = false;
			ShownCount++;
			if (CanCallBack && InterstitialAdDidClose != null)
			{
				InterstitialAdDidClose();
			}
			return true;
		}

		public void Dispose()
		{
			Disposed = true;
			Loaded = false;
			Host = null;
		}

		/// <summary>
		/// For the host: clears ShownCount.
		/// </summary>
		public static void Reset()
		{
			ShownCount = 0;
		}
	}
}
