using System;
using Advertisements.Web;

/// <summary>
/// A HTML5/WebGL Advertisement Service that displays the ad and returns the result of the ad
/// </summary>
public class WebAdvertisementService : IAdvertisementService
{
    /// <summary>
    /// Default Constructor
    /// </summary>
    public WebAdvertisementService() { }

    /// <summary>
    /// Shows a Rewarded Ad
    /// </summary>
    /// <param name="Callback">Callback function</param>
    void IAdvertisementService.Show(Action<AdvertisementResult> Callback)
    {
        // Because IsReady always returns true here, this early exit never runs, and when it would,
        // the callback is never invoked.
        if (!IsReady())
        {
            return;
        }

        // The proxy keeps this callback until the page reports the outcome, so the result arrives
        // asynchronously and not before this method returns.
        WebProxy.GetInstance().ShowRewardAd(Callback);
    }

    public int GetIndex()
    {
        return 10;
    }

    public string GetCallToActionText()
    {
        return "Watch an AD";
    }

    public string GetLoadingText()
    {
        return "Loading..";
    }

    public string GetFailText()
    {
        return "Try again";
    }

    /// <summary>
    /// Returns if the service is supported by the target platform.
    /// </summary>
    /// <returns>Returns True if supported.</returns>
    public static bool IsSupported()
    {
        // Only the browser player platforms count as supported, so every native build reports
        // false.
        return (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WebGLPlayer || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXWebPlayer || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsWebPlayer);
    }

    /// <summary>
    /// Returns if the ad is a reward ad
    /// </summary>
    /// <returns>True if the ad is a reward ad</returns>
    public bool IsRewardService()
    {
        return true;
    }

    /// <summary>
    /// Returns if the service is ready.
    /// </summary>
    /// <returns>Returns true if the service is ready.</returns>
    public bool IsReady()
    {
        return true;
    }
}
