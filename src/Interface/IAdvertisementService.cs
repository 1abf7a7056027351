using System;

/// <summary>
/// An advertisement or reward provider that the AdvertisementManager hands out.
/// </summary>
public interface IAdvertisementService
{
    /// <summary>
    /// Shows the advertisement and reports its outcome to the callback.
    /// </summary>
    void Show(Action<AdvertisementResult> Callback);

    /// <summary>
    /// Priority within its list; lower comes first.
    /// </summary>
    int GetIndex();

    string GetCallToActionText();

    string GetLoadingText();

    string GetFailText();

    bool IsRewardService();

    bool IsReady();
}
