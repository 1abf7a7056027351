/*
 * Game-over panel that fills level, coin and play-time labels from their scene format strings and
 * refreshes a reward button on each show. It opens on GameOver or TimeOver and closes on Respawn,
 * but only while the ad policy is Disabled; under any other policy this class ignores those
 * events.
 */
using GUI_Panels;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace GUI_Panels
{
    public class GUI_PanelGameover : GUI_PanelAbstract
    {
        public Text LevelText;

        public Text ScoreText;

        public Text TimeText;

        private string OriginalLevelText, OriginalScoreText, OriginalTimeText;
        
        protected override void OnBeforeShow()
        {
			// The label formats are kept from the first show, so every show fills in fresh values.
			if (null == this.OriginalLevelText)
			{
				this.OriginalLevelText = this.LevelText.text;
				this.OriginalScoreText = this.ScoreText.text;
				this.OriginalTimeText = this.TimeText.text;
			}
			this.LevelText.text = string.Format(this.OriginalLevelText, Application.loadedLevel);
			// The score slot is filled with the player's coin count.
			this.ScoreText.text = string.Format(this.OriginalScoreText, this.Player.Coins);
			// Seconds added to DateTime's zero value format as a clock: 130 seconds becomes
			// 00:02:10.
			this.TimeText.text  = string.Format(this.OriginalTimeText, new DateTime().AddSeconds(this.GameManager.PlayTime));

            // The reward button is looked up among the children on every show and switched to
            // another reward service when found.
            IRewardButton RewardButton = base.gameObject.GetComponentOfTypeInChildren<IRewardButton>();
            if (RewardButton != null) 
            {
                RewardButton.ChangeRewardService ();
            }
        }

        protected override void OnAfterShow()
        {
		}
		
        protected override void OnBeforeHide()
        {
		}
		
        protected override void OnAfterHide()
        {
		}

        public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null)
        {
            if (Settings.AdPolicy == Settings.AdPolicys.Disabled)
            {
                if (EventManager.Events.GameOver == TypeOfEvent || EventManager.Events.TimeOver == TypeOfEvent)
                {
                    this.Show();
                }

                else if (EventManager.Events.Respawn == TypeOfEvent)
                {
                    this.Hide();
				}
            }
        }
    }
}
