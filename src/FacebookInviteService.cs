/*
 * Offers a reward for inviting friends through the FacebookHelper found in the scene, and reports
 * Finished only when enough recipients were chosen. The helper is looked up once in the
 * constructor, and only on supported platforms. IsReady and Show both rely on it being
 * initialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;

public class FacebookInviteService : IAdvertisementService
{
    private FacebookHelper FacebookHelper;
    private int FriendAmount = 3;
    public FacebookInviteService()
    {
        Initialize();
    }
    public int GetIndex()
    {
        // Index 10 places this service after lower-index reward services in the manager's
        // ordering.
        return 10;
    }
    public string GetCallToActionText()
    {
        return string.Format("Invite {0} friends", FriendAmount);
    }
    public string GetLoadingText()
    {
        return "Loading..";
    }
    public string GetFailText()
    {
        return "Try again";
    }
    private void Initialize()
    {
        if (IsSupported())
        {
            FacebookHelper = UnityEngine.Object.FindObjectOfType<FacebookHelper>();
        }
        else
        {
            Debug.Log("Web Advertisements are not supported on this platform");
        }
    }
    public static bool IsSupported()
    {
        return Application.platform == RuntimePlatform.WebGLPlayer || Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform ==  RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;

    }
    public bool IsRewardService()
    {
        return true;
    }
    public bool IsReady()
    {
        return FacebookHelper.IsInitialized;
    }
    public void Show(Action<AdvertisementResult> Callback)
    {
        if (!IsReady())
        {
            return;
        }

        // The invite is limited to the app_non_users filter, and it passes the persisted Facebook
        // invite data and FriendAmount to the helper.
        FacebookHelper.Invite(null,null,new List<object>() {"app_non_users"},GameManager.GetInstance().GetPersistManager().Data.Facebook.Invites,FriendAmount,string.Empty,null, result => {

            // With FriendAmount 3, a result naming two recipients reports Failed, as does a
            // cancelled result or a null result.
            if (result != null && !result.Cancelled && result.To != null && result.To.Count() >= FriendAmount)
            {
                Callback(AdvertisementResult.Finished);
            }
            else
            {
                Callback(AdvertisementResult.Failed);
            }
        });
    }
}
