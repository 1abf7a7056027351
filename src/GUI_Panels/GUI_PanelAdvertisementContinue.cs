/*
 * Offers a continue after game over unless the ad policy is Disabled. It shows on GameOver and
 * hides on Respawn, and all its hooks are empty.
 */
using UnityEngine;

namespace GUI_Panels
{
    public class GUI_PanelAdvertisementContinue : GUI_PanelAbstract {
        protected override void OnBeforeShow() {
        }

        protected override void OnAfterShow() {
        }

        protected override void OnBeforeHide() {
        }

        protected override void OnAfterHide() {
        }

        public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null) {
            if ( Settings.AdPolicys.Disabled != Settings.AdPolicy ) {
                if ( EventManager.Events.GameOver == TypeOfEvent ) {
                    Show();
                } else if ( EventManager.Events.Respawn == TypeOfEvent ) {
                    // Hide hides whichever panel is current when Respawn arrives.
                    Hide();
                }
            }
        }

    }
}
