/// <summary>
/// Hears the page changes of a GUI_Pagination.
/// </summary>
public interface GUI_IPageChange
{
    void OnPageChange(GUI_Pagination Pagination);
}
