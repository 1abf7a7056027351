/*
 * Asks a touch player whether to play with on-screen controls or with gestures and saves the
 * choice. It then loads either the level handed over by ContinueWithLevel or the default level.
 */
using UnityEngine;
using UnityEngine.UI;

using GUI_Panels;

public class GUI_PanelTouchControlChoice : GUI_Panels.GUI_Panel {
    /// <summary>
    /// -1 means no level was handed over.
    /// </summary>
    protected int Level = -1;
    protected PersistManager PersistManager {
        get { return this.GameManager.GetPersistManager(); }
    }

    public void ContinueWithLevel(int Level) {
        this.Level = Level;
    }

    public override void LoadLevel() {
        // While Level is still -1, the parameterless base load runs.
        if(this.Level > 0) {
            base.LoadLevel(this.Level);
        }
        else {
            base.LoadLevel();
        }
    }
    public void PlayWithControls() {
        // The choice is written to disk before the level starts loading.
        PersistManager.Data.Settings.ShowControls = true;
        PersistManager.Persist();
        LoadLevel();
    }

    public void PlayWithGestures() {
        PersistManager.Data.Settings.ShowControls = false;
        PersistManager.Persist();
        LoadLevel();
    }
}
