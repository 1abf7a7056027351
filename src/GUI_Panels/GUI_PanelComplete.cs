/*
 * Level-complete panel built on the score panel and shown by the LevelComplete event. Its first
 * show starts the confetti effect, plays a sound once the panel is up and starts a coroutine. The
 * coroutine fires the confetti burst after a real-time delay, and the effect never repeats for
 * this panel. The panel also marks a new high score and routes the next-level button through
 * share, invite and character panels before loading the next level.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace GUI_Panels
{
    public class GUI_PanelComplete : GUI_PanelScore
    {
        /// <summary>
        /// The flags step from neither set, to playing, to played; checking both stops a second
        /// show during the delay from restarting the effect.
        /// </summary>
        private bool WinSecarioPlayed = false;
        private bool WinSecarioIsPlaying = false;

        public Image ScoreNewImage;

        public AudioSource AudioOnBeforeShow;

        public float ConfettiBurstDelay = 1.5f;

        private bool IsHighScore = false;

        public GUI_PanelFacebook SharePanel;

        public GUI_PanelFacebook InvitePanel;

        public GUI_PanelChangeCharacter ChangeCharPannel;

        protected override void OnBeforeShow()
        {
            base.OnBeforeShow();

            if (false == this.WinSecarioPlayed && false == this.WinSecarioIsPlaying)
            {
                this.WinSecarioIsPlaying = true;

                /**
                 * This will start the GFX.
                 */
                this.RaiseEvent(EventManager.Events.EffectsConfettiSheetStart);
            }

            PersistScore current = this.GameManager.GetGameDataReader().GetLatestScore(Application.loadedLevel);
            PersistScore high = this.GameManager.GetGameDataReader().GetHighScore(Application.loadedLevel);

            // A latest score equal to the stored high score counts as a new record; PersistScore's
            // Equals decides what equal means.
            if (current.Equals(high))
            {
                this.IsHighScore = true;
                this.ScoreNewImage.gameObject.SetActive(true);
            }
            else
            {
                this.IsHighScore = false;
                this.ScoreNewImage.gameObject.SetActive(false);
            }
        }

        protected override void OnAfterShow()
        {
            base.OnAfterShow();

            // Runs only while the effect started in OnBeforeShow is still pending.
            if (false == this.WinSecarioPlayed && true == this.WinSecarioIsPlaying)
            {
                /**
                 * Piu-Piu-Piu
                 */
                this.AudioOnBeforeShow.Play();

                /**
                 * Do the effects.
                 */
                this.StartCoroutine(this.ConfettiBurst());
            }            
        }

        protected override void OnBeforeHide()
        {
        }

        protected override void OnAfterHide()
        {
        }

        private IEnumerator ConfettiBurst()
        {
            // Delay a short while.
            float StartTime = Time.realtimeSinceStartup;
            // Real time is used so the delay still passes while the time scale is zero.
            while (Time.realtimeSinceStartup < StartTime + this.ConfettiBurstDelay)
            {
                yield return null;
            }
            
            /**
             * This will finish the GFX.
             */
            this.RaiseEvent(EventManager.Events.EffectsConfettiBurst);

            // The effect is marked played only after the burst has fired.
            this.WinSecarioIsPlaying = false;
            this.WinSecarioPlayed = true;
        }

        public override void LoadNextLevel()
        {
             // Only the first matching branch runs: share on a new high score, else invite, else a
             // character change when the player's character differs from the panel's, else the
             // next level.
             if (Settings.FacebookSettings.SharingEnabled && this.SharePanel != null && this.IsHighScore)
             {
                 this.SharePanel.Show();
             }
             else if (Settings.FacebookSettings.InvitingEnabled && this.InvitePanel != null)
             {
                 this.InvitePanel.Show();
             }            
             else if (this.ChangeCharPannel != null && this.Player.Character != this.ChangeCharPannel.Character)
             {
                 this.ChangeCharPannel.Show();
             }
             else
             {
                 base.LoadNextLevel();
             }
        }

        public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null)
        {
            // Only LevelComplete is handled; no event hides this panel here.
            if (EventManager.Events.LevelComplete == TypeOfEvent)
            {
                this.Show();
            }
        }
    }
}
