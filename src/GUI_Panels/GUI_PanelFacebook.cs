/*
 * A share or invite panel: FacebookEvent picks which, and the panel hides itself when the matching
 * shared or invited event arrives. After hiding it shows the thanks panel if one is assigned and
 * the game reports the level completed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GUI_Panels
{
    public class GUI_PanelFacebook : GUI_Panel
    {
        private Button[] _Buttons;

        public FacebookEvents FacebookEvent;

        public GUI_PanelFacebookThanks PanelFacebookThanks;

        public enum FacebookEvents
        {
            Share,
            Invite
        }

        private Button[] Buttons
        {
            get
            {
                if (null == this._Buttons)
                {
                    // Child buttons are gathered on first access only; buttons added later are not
                    // in the array.
                    this._Buttons = this.gameObject.GetComponentsInChildren<Button>();
                }

                return this._Buttons;
            }
        }

        protected override void OnAfterHide()
        {
            /** 
             * Show the thanks panel afterwards, if the player recently finished a level.
             */
            if (null != this.PanelFacebookThanks &&
               this.GameManager.IsLevelCompleted)
            {
                this.PanelFacebookThanks.Show();
            }
        }

        public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null)
        {
            // A share panel ignores invite events and an invite panel ignores share events, so
            // both can listen at once.
            if ((EventManager.Events.FacebookInvitedEvent == TypeOfEvent &&
                GUI_PanelFacebook.FacebookEvents.Invite == this.FacebookEvent)
                ||
                (EventManager.Events.FacebookSharedEvent == TypeOfEvent
                && GUI_PanelFacebook.FacebookEvents.Share == this.FacebookEvent))
            {
                this.Hide();
            }
        }
    }
}
