/*
 * Base for animated panels, of which only one is shown at a time. The static Current and Previous
 * fields, shared by every panel, hold the visible panel and the one it replaced. Show runs the
 * before-show hooks of every panel script on the same object, then hides the current panel and
 * takes its place. It then plays the Show trigger and runs the after-show hooks.
 */
using UnityEngine;

namespace GUI_Panels
{
    [RequireComponent(typeof(Animator))]
    public abstract class GUI_PanelAbstract : GUIBehaviour {
        protected static GUI_PanelAbstract Previous;
        protected static GUI_PanelAbstract Current;

        protected GUI_PanelAbstract[] _PanelScripts;

        protected GUI_PanelAbstract[] PanelScripts {
            get {
                if ( null == _PanelScripts ) {
                    // The array includes this component, so several panel scripts on one object
                    // all get the show hooks.
                    _PanelScripts = gameObject.GetComponents<GUI_PanelAbstract>();
                }
                return _PanelScripts;
            }
        }

        protected abstract void OnBeforeShow();
        protected abstract void OnAfterShow();
        protected abstract void OnBeforeHide();
        protected abstract void OnAfterHide();

        public virtual void Show() {
            foreach ( GUI_PanelAbstract e in PanelScripts ) {
                e.OnBeforeShow();
            }

            if(null != Current) {
                // Showing the panel that is already current makes it its own Previous and hides it
                // before the Show trigger plays again.
                Previous = Current;
                Previous.Hide();
            }
            Current = this;
            MyAnimator.SetTrigger(GameConstants.Animations.Triggers.Show);

            foreach ( GUI_PanelAbstract e in PanelScripts ) {
                e.OnAfterShow();
            }
        }

        public void ShowPrevious() {
            // Showing the previous panel records the current one as Previous, so two calls in a
            // row switch back and forth between two panels.
            if( null != Previous ) {
                Previous.Show();
            }
        }

        public void Hide() {
            // This acts on whichever panel is current, even when it is called on another panel,
            // but it runs this panel's hide hooks and leaves Previous unchanged.
            if( null != Current ) {
                OnBeforeHide();
                Current.MyAnimator.SetTrigger(GameConstants.Animations.Triggers.Hide);
                Current = null;
                OnAfterHide();
            }
        }
    }
}
