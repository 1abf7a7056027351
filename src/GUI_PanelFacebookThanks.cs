/*
 * Adds nothing to GUI_Panel and serves as the thank-you panel type referenced elsewhere.
 */
using UnityEngine;

using UnityEngine.UI;

using GUI_Panels;

public class GUI_PanelFacebookThanks : GUI_Panels.GUI_Panel {

}
