/*
 * Shows one text notification at a time from DisplayNotification events. The Notification
 * parameter supplies the text, the display time and whether it may cut off the one already
 * showing. A replacing notification restarts the coroutine, which hides the current text and waits
 * a second before showing the new one. LevelComplete, GameOver and TimeOver hide the notification.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;

public class GUI_Notification : GUIBehaviour
{
    private Text _Text;
    private bool Active;
    private Notification Values;

    /// <summary>
    /// Looked up among the children on first use and then cached.
    /// </summary>
    private Text Text
    {
        get 
        {
            if ( null == _Text )
            {
                _Text = GetComponentInChildren<Text>();
            }
            return _Text;
        }
    }

    public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null)
    {
        if ( EventManager.Events.DisplayNotification == TypeOfEvent && Param is Notification )
        {
            // While a notification is active, a new one is dropped unless its
            // ReplacesActiveNotification flag is set.
            if ( ! Active || ((Notification)Param).ReplacesActiveNotification )
            {
                Values = (Notification)Param;
                if ( Active )
                {
                    // Stopping by name works because the coroutine was started by name. Active
                    // stays true, so the restarted coroutine takes its hide-and-wait branch.
                    StopCoroutine("DisplayNotification");
                }

                StartCoroutine("DisplayNotification");
            }
        }
        else if ( EventManager.Events.LevelComplete == TypeOfEvent || EventManager.Events.GameOver == TypeOfEvent || EventManager.Events.TimeOver == TypeOfEvent ) 
        {
            MyAnimator.SetTrigger(GameConstants.Animations.Triggers.Hide);
        }
    }

    public IEnumerator DisplayNotification()
    {
        if ( Active )
        {
            MyAnimator.SetTrigger(GameConstants.Animations.Triggers.Hide);
            yield return new WaitForSeconds(1F);
        }

        Active = true;
        Text.text = Values.Text;
        MyAnimator.SetTrigger(GameConstants.Animations.Triggers.Show);
        yield return new WaitForSeconds(Values.MaxTime);
        MyAnimator.SetTrigger(GameConstants.Animations.Triggers.Hide);
        // Active is cleared only after MaxTime has passed; until then, non-replacing notifications
        // are ignored.
        Active = false;
    }

    /// <summary>
    /// This is the parameter for DisplayNotification events. By default it replaces an active
    /// notification and stays for 10 seconds.
    /// </summary>
    public class Notification
    {
        public bool ReplacesActiveNotification = true;
        public float MaxTime = 10F;
        public string Text = string.Empty;
    }
}
