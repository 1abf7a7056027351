/*
 * Keeps a single AdMob interstitial component alive across scenes, loading an ad when it is
 * created and again after every close. GetInstance creates the GameObject and starts the first
 * Load, and Awake removes any second copy. Show stores the caller's callback in a static field,
 * which the close handler later invokes with Finished. IsLoaded is set by the load event and
 * cleared on failure or close, and it is what IsReady reports.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;

namespace Advertisements.AdMob{
    public class AdMobNonRewardInterstitialAdvertisement :  MonoBehaviour
    {
        private static Action<AdvertisementResult> _Callback; 
        private static AdMobNonRewardInterstitialAdvertisement _Instance = null;
        protected static string ID
        {
            get
            {
                // Android gets a fixed ad unit, iPhone throws, and any other platform yields an
                // empty string.
                string AdUnitId = string.Empty;

                if (Application.platform == RuntimePlatform.Android)
                {
                    AdUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    throw new System.Exception("Iphone not yet supported");
                }

                return AdUnitId;
            }
        }
        public static AdMobNonRewardInterstitialAdvertisement GetInstance()
        {
            if (null == _Instance)
            {
                // AddComponent runs Awake at once, which already assigns this component to
                // _Instance, so Load runs on the registered singleton.
                _Instance = new GameObject(typeof(AdMobNonRewardInterstitialAdvertisement).Name).AddComponent<AdMobNonRewardInterstitialAdvertisement>();
                _Instance.Load();
            }

            return _Instance;
        }
        private InterstitialAd InterstitialAd;
        private bool IsLoaded;
        public void Awake()
        {
            if (_Instance == null)
            {
                _Instance = this;
            }
            else if (_Instance != this)
            {
                Debug.Log(_Instance.GetType().Name + " " + _Instance.GetInstanceID() + " says: Instance with ID " + GetInstanceID() + " was destroyed");
                DestroyImmediate(gameObject);
            }

            DontDestroyOnLoad(gameObject);
        }
        public void Load()
        {
            // Load is re-entered from the close handler, so the previous ad is destroyed before a
            // new one replaces it.
            if (InterstitialAd != null)
            {
                InterstitialAd.Destroy();
            }

            InterstitialAd = new InterstitialAd(ID);


            InterstitialAd.AdLoaded += (object sender, EventArgs args) => {
                IsLoaded = true;
            };
            InterstitialAd.AdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) => {
                Debug.Log("Interstitial ad failed to load with error");
                IsLoaded = false;
            };
            InterstitialAd.AdClosed += (object sender, EventArgs args) => {
                IsLoaded = false;
                // Reloading before the callback runs means the next ad is already being requested
                // when the caller resumes.
                Load();
                _Callback(AdvertisementResult.Finished);
            };


            // The request is tagged child-directed only when the ad policy is Family.
            AdRequest Request = new AdRequest.Builder().TagForChildDirectedTreatment(Settings.AdPolicy == Settings.AdPolicys.Family).Build();
            InterstitialAd.LoadAd(Request);
        }
        public bool IsReady()
        {
            return IsLoaded;
        }
        public void Show(Action<AdvertisementResult> Callback)
        {
            _Callback = Callback;

            // When no ad is loaded, nothing is shown, and the stored callback is only called by a
            // later close event.
            if (IsLoaded)
            {
                InterstitialAd.Show();
            }
        }

        public void OnDestroy()
        {
            if (InterstitialAd != null)
            {
                InterstitialAd.Destroy();
            }
        }
    }
}
