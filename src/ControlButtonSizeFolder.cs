/*
 * Places and sizes this UI element from the joystick's size folder once the joystick is active.
 * The element sits mirrored toward the right edge of the screen at half the folder's coordinates,
 * and its width is twice the folder's width scaled by Size.
 */
using UnityEngine;
using System.Collections;

public class ControlButtonSizeFolder : ExtendedBehaviour {
    public SimpleJoystick Joystick;
    public float Size = 0.9f;

    public override void Start() {
        base.Start();
        StartCoroutine(WaitForJoystick());
    }

    public IEnumerator WaitForJoystick() {
        // The if waits a single frame when the joystick is not yet active and does not loop until
        // it becomes active.
        if ( !Joystick.isActiveAndEnabled ) {
            yield return null;
        }
        RectTransform MyRectTransform = gameObject.GetComponent<RectTransform>();
        // A screen 1080 wide with the folder at (200, 300) puts the element at (980, 150).
        MyRectTransform.position = new Vector2(Screen.width - Joystick.joystickSizeFolder.position.x * .5f, Joystick.joystickSizeFolder.position.y * .5f);
        // A folder 200 wide with Size 0.9 gives a width of 2 × 200 × 0.9 = 360.
        MyRectTransform.sizeDelta = new Vector2(Joystick.joystickSizeFolder.sizeDelta.x * 2f * Size, 0); //only using width, because the joystick is "round".
    }
}
