/*
 * Tracks the current page of ItemCount items, split into pages of PerPage items, and tells every
 * registered GUI_IPageChange listener when the page changes. With AppendPages set, it creates one
 * PageItem indicator per page under this object the first time, at Start or at the first page
 * change, and registers each indicator as a listener. RangeFrom and RangeUntil give subclasses the
 * offset and the count of items on the current page.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GUI_Pagination : ExtendedBehaviour {
    public int _CurrentPage = 1;
    public bool AppendPages = true;
    public GUI_PaginationPage PageItem;

    private List<GUI_IPageChange> _Listeners;
    private bool PagesAppended;

    public List<GUI_IPageChange> Listeners {
        get {
            if ( null == _Listeners ) {
                _Listeners = new List<GUI_IPageChange>();
            }
            return _Listeners;
        }
    }

    public int CurrentPage {
        get {
            return _CurrentPage;
        }
        set {
            // The cached range is cleared before the listeners run so that they read the values
            // for the new page. MaxPage stays cached.
            _RangeUntil = null;
            _RangeFrom = null;
            _CurrentPage = value;
            Listeners.ForEach(e => e.OnPageChange(this));

            if ( AppendPages ) {
                LoadPages();
            }
        }
    }

    protected virtual void LoadPages() {
        // PagesAppended stops the indicators from being created twice when both Start and a page
        // change call this method.
        if ( false == PagesAppended ) {
            for ( int Page = 0; Page < MaxPage; Page++ ) {
                GUI_PaginationPage NewPage = Instantiate(PageItem);
                NewPage.transform.SetParent(MyTransform);
                // Indicators are numbered from 1 to match CurrentPage.
                NewPage.Page = Page + 1;
                NewPage.Pagination = this;
                NewPage.Init();
                Listeners.Add(NewPage);
            }
            PagesAppended = true;
        }
    }

    public int ItemCount;
    public int PerPage;

    private int? _MaxPage;
    public int MaxPage {
        get {
            if ( null == _MaxPage ) {
                // This is the ceiling of the float division: 23 items at 10 per page give 3 pages,
                // and 0 items give 0 pages, so no indicators are created.
                _MaxPage = (int)System.Math.Ceiling((float)ItemCount / PerPage);
            }
            return _MaxPage.Value;
        }
    }

    private int? _RangeUntil;
    protected int RangeUntil {
        get {
            if ( null == _RangeUntil ) {
                // This is the number of items on the current page: page 3 of 23 items at 10 per
                // page starts at 20 and holds min(3, 10) = 3 items.
                _RangeUntil = System.Math.Min(ItemCount - RangeFrom, PerPage);
            }
            return _RangeUntil.Value;
        }
    }

    private int? _RangeFrom;
    protected int RangeFrom {
        get {
            if ( null == _RangeFrom ) {
                // This is the zero-based offset of the page's first item: page 3 at 10 per page
                // gives 20.
                _RangeFrom = (CurrentPage - 1) * PerPage;
            }
            return _RangeFrom.Value;
        }
    }

	public virtual void PreviousPage() {
        // Paging moves by one step through the setter, so listeners are notified and the range is
        // recomputed.
        CurrentPage--;
    }

    public virtual void NextPage() {
        CurrentPage++;
    }

    public override void Start() {
        base.Start();
        if ( AppendPages ) {
            LoadPages();
        }
    }
}
