using UnityEngine;

using UnityEngine.UI;

public class DeviceInput : ExtendedBehaviour {
    public void Update() {
        if ( Input.GetKeyDown(KeyCode.Escape) ) {
            // Escape returns to scene 0 from any other scene and quits only from scene 0.
            if ( Application.loadedLevel > 0 ) {
                GameManager.LoadLevel(0, 1);
            } else {
                Application.Quit();
            }
        }
    }
}
