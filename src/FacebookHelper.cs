using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Starts the Facebook SDK and sends app requests (invites) through it, keeping track of the
/// friends already invited.
/// </summary>
public class FacebookHelper : ExtendedBehaviour
{
    private bool _IsInitialized = false;

    /// <summary>
    /// True once the SDK has reported that it started.
    /// </summary>
    public bool IsInitialized
    {
        get
        {
            return _IsInitialized;
        }
    }

    public override void Awake()
    {
        base.Awake();

        // The SDK is started once; a helper in a later scene finds it running already.
        if (FB.IsInitialized)
        {
            OnInitComplete();
        }
        else
        {
            FB.Init(OnInitComplete);
        }
    }

    private void OnInitComplete()
    {
        _IsInitialized = FB.IsInitialized;
    }

    /// <summary>
    /// Opens the app request dialog. The friends it went to are stored as invited and
    /// FacebookInvitedEvent is raised; a cancel raises FacebookEventCancelled and an error
    /// FacebookEventError. Callback gets the answer in every case.
    /// </summary>
    public void Invite(string Message, IEnumerable<string> To, List<object> Filters, List<string> ExcludeIds, int? MaxRecipients, string Data, string Title, Action<IAppRequestResult> Callback)
    {
        FB.AppRequest(Message, To, Filters, ExcludeIds, MaxRecipients, Data, Title, delegate (IAppRequestResult Result)
        {
            OnInviteAnswer(Result, Callback);
        });
    }

    private void OnInviteAnswer(IAppRequestResult Result, Action<IAppRequestResult> Callback)
    {
        if (null == Result || !string.IsNullOrEmpty(Result.Error))
        {
            RaiseEvent(EventManager.Events.FacebookEventError, null == Result ? null : Result.Error);
        }
        else if (Result.Cancelled)
        {
            RaiseEvent(EventManager.Events.FacebookEventCancelled);
        }
        else
        {
            PersistManager PersistManager = GameManager.GetPersistManager();
            List<string> Invites = PersistManager.Data.Facebook.Invites;
            List<string> Invited = new List<string>();

            if (null != Result.To)
            {
                foreach (string Id in Result.To)
                {
                    Invited.Add(Id);

                    // An id is stored once, so it is excluded from later requests.
                    if (!Invites.Contains(Id))
                    {
                        Invites.Add(Id);
                    }
                }
            }

            PersistManager.Persist();
            RaiseEvent(EventManager.Events.FacebookInvitedEvent, Invited);
        }

        if (null != Callback)
        {
            Callback(Result);
        }
    }
}
