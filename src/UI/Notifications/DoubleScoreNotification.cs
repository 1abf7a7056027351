/*
 * Shows this notification on each DoubleScore event. Hiding comes from the base class timer when
 * ExitTime is positive.
 */
using UnityEngine;

using UI.Notifications;

namespace UI.Notifications
{
    public class DoubleScoreNotification : Notification
    {
        public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null)
        {
            if(EventManager.Events.DoubleScore == TypeOfEvent)
            {
                Show();
            }
        }
    }
}
