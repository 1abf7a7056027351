// Stand-in for the Google Mobile Ads SDK (AdMob, GoogleMobileAds.Api): an interstitial loads when
// asked (an empty ad unit id fails to load), and a shown one closes at once.
using System;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class AdRequest
	{
		/// <summary>
		/// Whether the request asks for child-directed treatment (null when not said).
		/// </summary>
		public bool? TagForChildDirectedTreatment { get; private set; }

		private AdRequest(bool? ChildDirected)
		{
			TagForChildDirectedTreatment = ChildDirected;
		}

		public class Builder
		{
			private bool? ChildDirected;

			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
			{
				ChildDirected = tagForChildDirectedTreatment;
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest(ChildDirected);
			}
		}
	}

	public class InterstitialAd
	{
		/// <summary>
		/// For the host: how many interstitials have been shown.
		/// </summary>
		public static int ShownCount;

		private readonly string AdUnitId;
		private bool Loaded;
		private bool Destroyed;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd(string adUnitId)
		{
			AdUnitId = adUnitId;
		}

		/// <summary>
		/// Loads at once: AdLoaded, or AdFailedToLoad for an empty ad unit id or a destroyed ad.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
			if (Destroyed || string.IsNullOrEmpty(AdUnitId))
			{
				Loaded = false;
				if (AdFailedToLoad != null)
				{
					AdFailedToLoadEventArgs Args = new AdFailedToLoadEventArgs();
					Args.Message = Destroyed ? "Ad was destroyed" : "Invalid ad unit id";
					AdFailedToLoad(this, Args);
				}
				return;
			}

			Loaded = true;
			if (AdLoaded != null)
			{
				AdLoaded(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Shows a loaded ad, which the player closes at once (AdClosed). Does nothing otherwise.
		/// </summary>
		public void Show()
		{
			if (!Loaded || Destroyed)
			{
				return;
			}

			Loaded = false;
			ShownCount++;
			if (AdClosed != null)
			{
				AdClosed(this, EventArgs.Empty);
			}
		}

		public void Destroy()
		{
			Destroyed = true;
			Loaded = false;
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
