/*
 * A previous or next arrow for the level pages. Init runs at Start and on each page change: it
 * enables the button only when a page exists in that direction and swaps its sprite to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_LevelPageControl : GUI_LevelControlAbstract
{
    public ControlType TypeOfControl;

    public Sprite ButtonActiveSprite;

    public Sprite ButtonInactiveSprite;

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
        if (ControlType.Next == this.TypeOfControl)
        {
            // Next is disabled only on the last page, while Previous needs CurrentPage above 1, so
            // pages count from 1.
            this.ButtonComponent.interactable = !(this.Pagination.CurrentPage == this.Pagination.MaxPage);
        }
        else
        {
            this.ButtonComponent.interactable = this.Pagination.CurrentPage > 1;
        }

        // The sprite is chosen from the interactable state just set, so the two always agree.
        this.ImageComponent.sprite = this.ButtonComponent.interactable
                                         ? this.ButtonActiveSprite
                                         : this.ButtonInactiveSprite;
    }

    public enum ControlType
    {
        Next,
        Previous
    }
}
