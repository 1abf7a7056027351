/*
 * Concrete panel with empty show and hide hooks, for panels that need only the base show, hide and
 * previous-panel behaviour.
 */
using UnityEngine;

namespace GUI_Panels
{
    public class GUI_Panel : GUI_PanelAbstract {
        protected override void OnBeforeShow() {
        }

        protected override void OnAfterShow() {
        }

        protected override void OnBeforeHide() {
        }

        protected override void OnAfterHide() {
        }
    }
}
