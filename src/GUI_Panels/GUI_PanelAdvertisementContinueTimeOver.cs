/*
 * Offers a continue when time runs out unless the ad policy is Disabled. It shows on TimeOver and
 * hides when AddTime grants more time.
 */
using UnityEngine;

namespace GUI_Panels
{
    public class GUI_PanelAdvertisementContinueTimeOver : GUI_PanelAbstract {

        protected override void OnBeforeShow() {
            // Before showing, a reward button among the children may change its reward service. If
            // none is found, the panel still shows.
            IRewardButton Button = gameObject.GetComponentOfTypeInChildren<IRewardButton>();
            if(null != Button) {
                Button.ChangeRewardService();
            }
        }

        protected override void OnAfterShow() {
        }

        protected override void OnBeforeHide() {
        }

        protected override void OnAfterHide() {
        }

        public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null) {
            if ( Settings.AdPolicys.Disabled != Settings.AdPolicy ) {
                if ( EventManager.Events.TimeOver == TypeOfEvent ) {
                    Show();
                } else if ( EventManager.Events.AddTime == TypeOfEvent ) {
                    Hide();
                }
            }
        }
    }
}
