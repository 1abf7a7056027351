/*
 * Base for animated notifications that listen for events. Show plays the Show trigger and, when
 * ExitTime is positive, starts a timer that calls Hide after that many seconds.
 */
using UnityEngine;
using System.Collections;

namespace UI.Notifications
{
    public abstract class Notification : EventListener
    {
        public float ExitTime;

        public virtual void Show()
        {
            MyAnimator.SetTrigger(GameConstants.Animations.Triggers.Show);
            // When ExitTime is zero or below, the notification stays until Hide is called.
            if ( ExitTime > 0 )
            {
                // An earlier hide timer is stopped, so the time counts from this show.
                StopCoroutine("HideOnExitTime");
                StartCoroutine("HideOnExitTime");
            }
        }

        public virtual void Hide()
        {
            MyAnimator.SetTrigger(GameConstants.Animations.Triggers.Hide);
        }
        
        /// <summary>
        /// The timer is started and stopped by its name, so an override must keep the same name to
        /// be found.
        /// </summary>
        protected virtual IEnumerator HideOnExitTime()
        {
            yield return new WaitForSeconds(ExitTime);
            Hide();
        }

    }
}
