/*
 * Score panel showing stars, level, time and an animated score. TypeOfScore picks the high score
 * or the latest score, and CurrentLevel picks the loaded level's score or the reader's overall
 * one. The score is fetched lazily and cached. OnBeforeShow fills stars and texts, and OnAfterShow
 * runs an iTween count from 0 to the score that calls UpdateScore with each value.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace GUI_Panels
{
    public class GUI_PanelScore : GUI_PanelAbstract
    {
        public TypesOfScore TypeOfScore;

        public Sprite Star1Active;

        public Sprite Star1Inactive;

        public Sprite Star2Active;

        public Sprite Star2Inactive;

        public Sprite Star3Active;

        public Sprite Star3Inactive;

        public Image Star1Image;

        public Image Star2Image;

        public Image Star3Image;

        public Text LevelText;

        public Text ScoreText;

        public Text TimeText;

        public bool CurrentLevel = false;

        private PersistScore _Score;

        private PersistScore Score
        {
            get
            {
                // A non-null score is fetched once and kept, so later data changes do not reach
                // this panel; a null result is fetched again on the next read.
                if (null == this._Score)
                {
                    switch (this.TypeOfScore)
                    {
                        case TypesOfScore.Highscore:
                            // CurrentLevel uses the loaded scene index; otherwise the reader's
                            // parameterless overload is used.
                            if (this.CurrentLevel)
                            {
                                this._Score = this.GameManager.GetGameDataReader().GetHighScore(Application.loadedLevel);
                            }
                            else
                            {
                                this._Score = this.GameManager.GetGameDataReader().GetHighScore();
                            }
                            break;
                        case TypesOfScore.LatestScore:
                            if (this.CurrentLevel)
                            {
                                this._Score = this.GameManager.GetGameDataReader().GetLatestScore(Application.loadedLevel);
                            }
                            else
                            {
                                this._Score = this.GameManager.GetGameDataReader().GetLatestScore();
                            }
                            break;
                    }
                }

                return this._Score;
            }
        }

        private String _OriginalScoreText;

        private String OriginalScoreText
        {
            get
            {
                // Captured on first use, before UpdateScore starts writing numbers into the label.
                if (null == this._OriginalScoreText)
                {
                    this._OriginalScoreText = this.ScoreText.text;
                }

                return this._OriginalScoreText;
            }
        }

       
        public enum TypesOfScore
        {
            Highscore,
            LatestScore
        };

        public override void Awake()
        {
            base.Awake();
        }
        
        protected override void OnBeforeShow()
        {
            // Without a score nothing is filled in.
            if (null == this.Score)
            {
                return;
            }

            // Stars are set only when all three images are assigned.
            if (null != this.Star1Image && null != this.Star2Image && null != this.Star3Image)
            {
                // Each star turns on at its own threshold: a score with 2 stars gives active,
                // active, inactive.
                this.Star1Image.sprite = this.Score.Stars.Count > 0 ? this.Star1Active : this.Star1Inactive;
                this.Star2Image.sprite = this.Score.Stars.Count > 1 ? this.Star2Active : this.Star2Inactive;
                this.Star3Image.sprite = this.Score.Stars.Count > 2 ? this.Star3Active : this.Star3Inactive;
            }

            // Unlike ScoreText, these two labels are formatted from their current text, not from a
            // saved template.
            this.LevelText.text = string.Format(this.LevelText.text, this.Score.Level);
            this.TimeText.text = string.Format(this.TimeText.text, new DateTime().AddSeconds(this.Score.TimeToComplete));
        }

        protected override void OnAfterShow()
        {
            if (null == this.Score)
            {
                return;
            }

            Hashtable ht = new Hashtable(); 

            ht.Add("from", 0);
            ht.Add("to", this.Score.Score);
            // ignoretimescale keeps the count running while the game is paused; onupdate names the
            // method iTween calls with each value.
            ht.Add("ignoretimescale", true);
            ht.Add("onupdate", "UpdateScore");
            iTween.ValueTo(base.gameObject, ht);
        }

        protected void UpdateScore(float ScoreValue)
        {
            // ScoreValue is a float, so the template's format decides whether fractions show
            // during the count.
            this.ScoreText.text = string.Format(this.OriginalScoreText, ScoreValue);
        }

        protected override void OnBeforeHide()
        {
        }

        protected override void OnAfterHide()
        {
        }

    }
}
