/*
 * Marks one page of a GUI_Pagination. It compares its page number with the pagination's current
 * page, shows ActiveSprite or InActiveSprite to match, and checks again on each page change it is
 * notified of.
 */
using UnityEngine;
using UnityEngine.UI;

using Custom.UI;


public class GUI_PaginationPage : ExtendedBehaviour, GUI_IPageChange
{
    public enum Status
    {
        Active, Inactive
    }
    public Status CurrentStatus;
    public GUI_Pagination Pagination;
    public int Page;

    public Sprite ActiveSprite;
    public Sprite InActiveSprite;

    public void Start()
    {
        // Parenting with SetParent keeps the world scale and can alter the local scale, so the
        // scale is set back to 1.
        GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
    }

    private Image _ImageComponent;
    protected Image ImageComponent
    {
        get
        {
            if ( null == _ImageComponent )
            {
                _ImageComponent = gameObject.GetComponent<Image>();
            }
            return _ImageComponent;    
        }
    }

    public void Init()
    {
        // Pagination and Page must be set before Init runs, as LoadPages does.
        if ( Pagination.CurrentPage == Page )
        {
            CurrentStatus = Status.Active;
            ImageComponent.sprite = ActiveSprite;
        }
        else
        {
            CurrentStatus = Status.Inactive;
            ImageComponent.sprite = InActiveSprite;
        }
    }

    public void OnPageChange(GUI_Pagination Pagination)
    {
        // The stored Pagination is compared, not the argument.
        Init();
    }
}
