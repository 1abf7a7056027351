using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Advertisements.Web
{
    /// <summary>
    /// A proxy for Javascript callbacks.
    /// </summary>
    public class WebProxy : ExtendedBehaviour
    {
        /// <summary>
        /// The private instance.
        /// </summary>
        private static WebProxy _Instance = null;

        /// <summary>
        /// The callback function that will be executed afterwards.
        /// </summary>
        private static Action<AdvertisementResult> _Callback = null;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public WebProxy() { }

        /// <summary>
        /// Gets the Proxy instance.
        /// </summary>
        /// <returns></returns>
        public static WebProxy GetInstance()
        {
            if (null == _Instance)
            {
                // The object is named after the type because page messages are addressed to a
                // GameObject by name.
                _Instance = new GameObject(typeof(WebProxy).Name).AddComponent<WebProxy>();
            }
            return _Instance;
        }

        /// <summary>
        /// Creates an instance or destroys the new object if there is already an instance existing.
        /// </summary>
        public void Awake()
        {
            if (_Instance == null)
            {
                // First instance: Create singleton.
                _Instance = this;
            }
            else if (_Instance != this)
            {
                // Singleton already created: Destroy new object.
                Debug.Log("WebProxy " + _Instance.GetInstanceID() + " says: Instance with ID " + GetInstanceID() + " was destroyed");
                // DestroyImmediate removes the duplicate during Awake itself, so two objects with
                // this name never exist together to take page messages.
                DestroyImmediate(gameObject);
                // Returning here stops the duplicate from being marked persistent after it has
                // been destroyed.
                return;
            }

            // Ensure that this object is persisted over further scene changes.
            DontDestroyOnLoad(this.gameObject);

        }

        /// <summary>
        /// Shows a reward ad and invokes the specified callback.
        /// </summary>
        /// <param name="Callback">The callback that will be invoked.</param>
        public void ShowRewardAd(Action<AdvertisementResult> Callback)
        {
            // Only one callback is stored, so a second request before the first outcome replaces
            // the earlier callback and it is never invoked.
            _Callback = Callback;
            // The page answers by sending a message back to this object's OnAdvertisement methods,
            // which only works while the object exists under this exact name.
            Application.ExternalCall("ShowRewardAd", string.Empty);
        }

        /// <summary>
        /// Shows the Like Dialog.
        /// </summary>
        /// <param name="Callback">Callback to invoke on success.</param>
        public void ShowLikeDialog(Action<AdvertisementResult> Callback)
        {
            _Callback = Callback;
            Application.ExternalCall("ShowLikeDialog", string.Empty);
        }

        /// <summary>
        /// Invoked the callback function, if the reward ad was successful.
        /// </summary>
        /// <param name="Param">The unused parameter.</param>
        public void OnAdvertisementSuccess(string Param)
        {
            ExecuteCallback(AdvertisementResult.Finished);
        }

        /// <summary>
        /// Invoked the callback function, if the reward ad has been cancelled.
        /// </summary>
        /// <param name="Param">The unused parameter.</param>
        public void OnAdvertisementCancel(string Param)
        {
            ExecuteCallback(AdvertisementResult.Failed);
        }

        /// <summary>
        /// Invoked the callback function, if the the social sharing dialog was successful.
        /// </summary>
        /// <param name="Param">The unused parameter.</param>
        public void OnLikeDialogSuccess(string Param)
        {
            ExecuteCallback(AdvertisementResult.Finished);
        }

        /// <summary>
        /// Clears the callback function and tries to invoke it.
        /// </summary>
        /// <param name="Result">The result value passed to the callback function.</param>
        private void ExecuteCallback(AdvertisementResult Result)
        {
            // Clearing before the call makes each callback run at most once, so a repeated or late
            // page message finds no callback and does nothing, and a callback set by the call stays.
            Action<AdvertisementResult> Callback = _Callback;
            _Callback = null;
            if (Callback != null)
            {
                Callback(Result);
            }
        }
    }
}
