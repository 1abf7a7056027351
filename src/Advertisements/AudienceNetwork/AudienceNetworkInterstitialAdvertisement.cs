/*
 * Keeps a single Audience Network interstitial component alive across scenes, loading an ad on
 * creation and again whenever one is closed. GetInstance builds the GameObject and starts Load,
 * and Awake destroys duplicate copies. Show keeps the caller's callback in a static field, which
 * the close delegate invokes with Finished. IsReady reports the flag that the load delegate sets
 * and that an error or close clears.
 */
using AudienceNetwork;
using System;
using UnityEngine;

namespace Advertisements.AudienceNetwork{
    public class AudienceNetworkInterstitialAdvertisement :  MonoBehaviour
    {
        private static Action<AdvertisementResult> _Callback; 
        private static AudienceNetworkInterstitialAdvertisement _Instance = null;
        protected static string ID
        {
            get
            {
                if (Settings.AdPolicy == Settings.AdPolicys.Family)
                {
                    return "YOUR_PLACEMENT_ID";
                }

                return "YOUR_PLACEMENT_ID";
            }
        }
        public static AudienceNetworkInterstitialAdvertisement GetInstance()
        {
            if (null == _Instance)
            {
                _Instance = new GameObject(typeof(AudienceNetworkInterstitialAdvertisement).Name).AddComponent<AudienceNetworkInterstitialAdvertisement>();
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
                Debug.Log("InterstitialAdvertisement " + _Instance.GetInstanceID() + " says: Instance with ID " + GetInstanceID() + " was destroyed");
                DestroyImmediate(gameObject);
            }

            DontDestroyOnLoad(gameObject);
        }
        public void Load()
        {
            // Each Load creates a fresh ad object and registers it with this component's
            // GameObject; the delegates are assigned rather than added, so each ad carries one
            // handler per event.
            InterstitialAd = new InterstitialAd(ID);
            InterstitialAd.Register(gameObject);

            // set delegates
            InterstitialAd.InterstitialAdDidLoad = delegate () {
                    IsLoaded = true;
                 };
            InterstitialAd.InterstitialAdDidFailWithError = delegate (string error) {
                    Debug.Log("Interstitial ad failed to load with error: " + error);
                    IsLoaded = false;
                };
            InterstitialAd.InterstitialAdDidClose = delegate () {
                IsLoaded = false;
                // The next ad starts loading before the callback runs, so the component is
                // refilling while the caller continues.
                Load();
                _Callback(AdvertisementResult.Finished);
            };

            InterstitialAd.LoadAd();
        }
        public bool IsReady()
        {
            return IsLoaded;
        }
        public void Show(Action<AdvertisementResult> Callback)
        {
            _Callback = Callback;

            // Without a loaded ad, Show does nothing visible, and the callback waits in the static
            // field for a later close.
            if (IsLoaded)
            {
                InterstitialAd.Show();
            }
        }

        public void OnDestroy()
        {
            if (InterstitialAd != null)
            {
                // The current ad is disposed when the component is destroyed.
                InterstitialAd.Dispose();
            }
        }
    }
}
