/// <summary>
/// A start panel with its own type; all behaviour comes unchanged from GUI_PanelStart.
/// </summary>
public class GUI_PanelLevels : GUI_Panels.GUI_PanelStart
{
}
