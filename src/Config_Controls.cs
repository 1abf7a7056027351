using TouchScript.Gestures;
using UnityEngine;

/// <summary>
/// Class that handles the behaviour of the TouchButtons depending on the user's selection.
/// </summary>
public class Config_Controls : ExtendedBehaviour
{
    /// <summary>
    /// The Canvas element of the Touch buttons.
    /// </summary>
    public GameObject TouchButtonCanvas;

    /// <summary>
    /// The TouchButtons that are to display.
    /// </summary>
    public GameObject TouchButtons;

    /// <summary>
    /// Sets all components on the main-camera off depending on the user's setting.
    /// </summary>
	public override void Awake()
    {
        base.Awake();

        if (GameManager.IsTouchEnabled)
        {
            TouchButtonCanvas.SetActive(true); //Enable or disable TouchButtonCanvas at beginning

            if (GameSettings.ShowControls)
            {
                TouchButtons.SetActive(true);

                // With visible touch buttons, camera gestures are disabled so dragging does not
                // move the player twice.
                foreach (Gesture touch in Camera.main.GetComponents<Gesture>()) //Disable onTouch movement.
                {
                    touch.enabled = false;
                }
            }
            else
            {
                // The joystick is hidden by making it transparent rather than inactive, so it
                // presumably still takes touch input and gestures stay on.
                TouchButtonCanvas.GetComponentInChildren<SimpleJoystick>().GetComponent<CanvasGroup>().alpha = 0; //Changing the alpha(transparency) to 0%.
            }
        }
        else //If device is non-mobile, disable touchControls, as they are not required.
        {
            // Without touch, every gesture component on the main camera is switched off.
            foreach (Gesture touch in Camera.main.GetComponents<Gesture>()) //Disable onTouch movement.
            {
                touch.enabled = false;
            }
        }
    }
}
