/*
 * Base for controls in the level pagination UI. On first access it looks up the Button and Image
 * on the same object and caches them. In Awake it adds itself to the pagination's Listeners, and
 * subclasses implement OnPageChange.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class GUI_LevelControlAbstract : ExtendedBehaviour, GUI_IPageChange
{
    public GUI_LevelPagination Pagination;

    private Button _ButtonComponent;

    private Image _ImageComponent;

    protected Button ButtonComponent
    {
        get
        {
            // The lookup runs only while the cache is null; after that the stored reference is
            // returned.
            if (null == this._ButtonComponent)
            {
                this._ButtonComponent = this.gameObject.GetComponent<Button>();
            }

            return this._ButtonComponent;
        }
    }

    protected Image ImageComponent
    {
        get
        {
            if (null == this._ImageComponent)
            {
                this._ImageComponent = this.gameObject.GetComponent<Image>();
            }

            return this._ImageComponent;
        }
    }

    /// <summary>
    /// Pagination must be assigned before Awake runs, as it is dereferenced here.
    /// </summary>
    public override void Awake()
    {
        this.Pagination.Listeners.Add(this);
    }

    public abstract void OnPageChange(GUI_Pagination Pagination);
}
