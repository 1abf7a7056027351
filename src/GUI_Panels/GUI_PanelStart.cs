/*
 * Start panel that defers level loads on touch devices while the how-to-play tutorial is still
 * due. In that case it hands the level to the touch-control choice panel, hides itself and shows
 * that panel once hidden; otherwise loading goes straight to the base panel. The static Showing
 * flag is shared by all start panels and keeps the navigation and tab animators hidden while one
 * start panel replaces another.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GUI_Panels
{
    public class GUI_PanelStart : GUI_PanelAbstract
    {
        public Animator Navigation;
        public Animator TabFlowerText;

        protected static bool Showing = false;
        protected bool LoadingLevel = false;

        public GUI_PanelTouchControlChoice PanelTouchControlChoice;

        protected override void OnBeforeShow()
        {
            GUI_PanelStart.Showing = true;
            
            // The navigation and tab animators are told to hide only when no panel is current.
            if (null == GUI_PanelAbstract.Current)
            {
                Navigation.SetTrigger(GameConstants.Animations.Triggers.Hide);
                TabFlowerText.SetTrigger(GameConstants.Animations.Triggers.Hide);
            }
        }

        protected override void OnAfterShow()
        {
            GUI_PanelStart.Showing = false;
        }
        
        protected override void OnBeforeHide()
        {
        }
        
        protected override void OnAfterHide()
        {
            // If another start panel began showing before this one finished hiding, Showing is
            // still true and the navigation stays hidden.
            if (!GUI_PanelStart.Showing)
            {
                Navigation.SetTrigger(GameConstants.Animations.Triggers.Show);
                TabFlowerText.SetTrigger(GameConstants.Animations.Triggers.Show);
            }
            // LoadingLevel is never reset here, so once set, each later hide opens the choice
            // panel while the conditions hold.
            if (this.GameManager.IsTouchEnabled && LoadingLevel && GameSettings.ShowHowToPlay)
            {
                PanelTouchControlChoice.Show();
            }
        }

        public override void LoadLevel(int Level)
        {
            if (this.GameManager.IsTouchEnabled && GameSettings.ShowHowToPlay)
            {
                PanelTouchControlChoice.ContinueWithLevel(Level);
                LoadingLevel     = true;
                // Setting Showing keeps the navigation hidden through this hide, since the choice
                // panel comes next.
                GUI_PanelStart.Showing = true;
                this.Hide();
            } else
            {
                base.LoadLevel(Level);
            }
        }

        public override void LoadLevel()
        {
            // No level is handed over here, so the choice panel loads its stored level, -1 meaning
            // the default load.
            if (this.GameManager.IsTouchEnabled && GameSettings.ShowHowToPlay)
            {
                LoadingLevel                = true;
                GUI_PanelStart.Showing = true;
                this.Hide();
            }
            else
            {
                base.LoadLevel();
            }
        }
    }
}
