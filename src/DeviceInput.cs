/*
 * Handles device input. Escape returns to the first scene from any other scene and quits the
 * application from the first one, and a HandheldVibrate event vibrates the device only when
 * vibration is enabled in the settings.
 */
using UnityEngine;

using UnityEngine.UI;

public class DeviceInput : EventListener {
    public void Update() {
        if ( Input.GetKeyDown(KeyCode.Escape) ) {
            if ( Application.loadedLevel > 0 ) {
                GameManager.LoadLevel(0, 1);
            } else {
                Application.Quit();
            }
        }
    }

    public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null) {
        if ( EventManager.Events.HandheldVibrate == TypeOfEvent && GameSettings.VibrationEnabled ) {
            Handheld.Vibrate();
        }
    }
}
