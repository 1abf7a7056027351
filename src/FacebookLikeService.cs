/*
 * Non-reward service that opens a like dialog on web players, offered only while the persisted
 * Liked flag is false. It is always ready, and Show records the like before passing the result on.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class FacebookLikeService : IAdvertisementService
{
    public FacebookLikeService()
    {
    }
    public int GetIndex()
    {
        return 1;
    }
    public string GetCallToActionText()
    {
        return null;
    }
    public string GetLoadingText()
    {
        return null;
    }
    public string GetFailText()
    {
        return null;
    }
    public static bool IsSupported()
    {
        return (Application.platform == RuntimePlatform.WebGLPlayer || Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer) && !GameManager.GetInstance().GetPersistManager().Data.Facebook.Liked;
    }
    public bool IsRewardService()
    {
        return false;
    }
    public bool IsReady()
    {
        return true;
    }
    public void Show(Action<AdvertisementResult> Callback)
    {
        if (!IsReady())
        {
            return;
        }

        Advertisements.Web.WebProxy.GetInstance().ShowLikeDialog(Result => {

            var PersistManager = GameManager.GetInstance().GetPersistManager();
            // Liked is stored whatever Result holds, so IsSupported returns false from then on and
            // later managers leave this service out.
            PersistManager.Data.Facebook.Liked = true;
            PersistManager.Persist();

            if (Callback != null)
            {
                Callback(Result);
            }
        });
    }
}
