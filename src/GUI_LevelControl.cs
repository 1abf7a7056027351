/*
 * Drives one level button on the paged level grid. Index picks a slot in the pagination's current
 * Range. Init runs at Start and on each page change: it picks a sprite and label from the level's
 * high score and the player's progress, then rewires the click to load that level through the
 * parent start panel. Slots past the end of the page are hidden by making the image transparent
 * and disabling the button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using GUI_Panels;

/// <summary>
/// This GUI consists of an image and a text label.
///
/// The image shows gold stars for the highscore, no stars or a lock depending on the
/// progress, while the text shows the number of the level.
/// </summary>
public class GUI_LevelControl : GUI_LevelControlAbstract
{
    public Sprite ButtonDisabledSprite;

    public Sprite ButtonNoStarsSprite;

    public Sprite ButtonOneStarSprite;

    public Sprite ButtonTwoStarsSprite;

    public Sprite ButtonThreeStarsSprite;

    public int Index;

    /// <summary>
    /// Both colour helpers keep the image's current RGB and change only alpha, so hiding and
    /// showing a slot keeps its tint.
    /// </summary>
    private Color ColorVisible
    {
        get
        {
            return new Color(this.ImageComponent.color.r, this.ImageComponent.color.g,
                             this.ImageComponent.color.b, 1f);
        }
    }

    private Color ColorInvisible
    {
        get
        {
            return new Color(this.ImageComponent.color.r, this.ImageComponent.color.g,
                             this.ImageComponent.color.b, 0f);
        }
    }

    // Use this for initialization
    public override void Start()
    {
        base.Start();
        this.Init();
    }

    public override void OnPageChange(GUI_Pagination Pagination)
    {
        this.Init();
    }

    public void Init()
    {
        // On the last page Range can be shorter than the grid, so slots whose Index falls outside
        // it take the else branch.
        if (this.Pagination.Range.Count > Index)
        {
            this.ImageComponent.color = ColorVisible;
            // Listeners are cleared first because Init runs again on every page change; otherwise
            // one click would fire a handler for each level the slot has shown.
            this.ButtonComponent.onClick.RemoveAllListeners();

            Config_Level.Level Level    = this.Pagination.Range[Index];
            // The highest level is the smaller of saved progress and the config cap, floored at
            // zero: saved 7 with a cap of 5 gives 5.
            Int32 HighestPlayableLevel  = Math.Max(0, Math.Min(this.GameDataReader.GetHighestLevel(), this.GameManager.GetLevelConfig().HighestPlayableLevel));

            // Change sprite and text
            Sprite Sprite;
            String Number;
            // Any star count other than 2 or 3, zero included, shows the one-star sprite.
            if (Level.Index <= HighestPlayableLevel && null != Level.HighScore)
            {
                switch (Level.HighScore.Stars.Count)
                {
                    case 3:
                        Sprite = this.ButtonThreeStarsSprite;
                        break;
                    case 2:
                        Sprite = this.ButtonTwoStarsSprite;
                        break;
                    default:
                        Sprite = this.ButtonOneStarSprite;
                        break;
                }
                Number                                       = Level.Index.ToString();
                this.ButtonComponent.interactable = true;
            }
            else if (Level.Index == (HighestPlayableLevel + 1))
            {
                Sprite                                       = this.ButtonNoStarsSprite;
                Number                                       = Level.Index.ToString();
                this.ButtonComponent.interactable = true;
            }
            else
            {
                Sprite                                       = this.ButtonDisabledSprite;
                Number                                       = String.Empty;
                this.ButtonComponent.interactable = false;
            }

            this.gameObject.GetComponentInChildren<Text>().text = Number;
            this.ImageComponent.sprite        = Sprite;

            // Add button down handler
            if (this.ButtonComponent.interactable)
            {
                // Level is a local of this Init call, so each listener loads the level shown when
                // it was added.
                this.ButtonComponent.onClick.AddListener(() => { this.gameObject.GetComponentInParent<GUI_PanelStart>().LoadLevel(Level.Index); });
            }
        } else
        {
            this.ButtonComponent.interactable = false;
            this.ImageComponent.color = ColorInvisible;
            this.gameObject.GetComponentInChildren<Text>().text = String.Empty;
        }
    }
}
