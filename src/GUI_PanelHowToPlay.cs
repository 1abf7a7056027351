/*
 * A how-to-play panel for one input method. In Awake each instance deactivates itself unless its
 * method fits the device and the saved on-screen-controls setting. Showing the panel pauses the
 * game. Hiding it clears the show-once setting, saves it and resumes play, so the ShowHowToPlay
 * event opens it only until it has been seen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using GUI_Panels;

public class GUI_PanelHowToPlay : GUI_Panels.GUI_Panel {

    public Environment.InputMethods InputMethod;

    public int DelayInSeconds = 1;

    protected PersistManager PersistManager {
        get { return this.GameManager.GetPersistManager(); }
    }

    public override void Awake() {
        base.Awake();
        // True only on touch devices with on-screen controls switched on.
        Boolean ShowControls = this.GameManager.IsTouchEnabled && this.GameDataReader.GetSettings().ShowControls;
        // Gesture help stays active only on touch with controls off, control help only on touch
        // with controls on, and the Touch variant only on devices without touch.
        switch(InputMethod) {
            case Environment.InputMethods.TouchGestures:
                if(! this.GameManager.IsTouchEnabled || ShowControls) {
                    gameObject.SetActive(false);
                }
                break;
            case Environment.InputMethods.TouchControls:
                if(! this.GameManager.IsTouchEnabled || ! ShowControls) {
                    gameObject.SetActive(false);
                }
                break;
            case Environment.InputMethods.Touch:
                if(this.GameManager.IsTouchEnabled) {
                    gameObject.SetActive(false);
                }
                break;
        }        
    }

    protected override void OnAfterShow() {
        this.GameManager.PauseGame();
    }

    protected override void OnBeforeHide() {
        // show the tutorial (how to play) only once
        if (GameDataReader.GetSettings().ShowHowToPlay) {
            // The change goes through PersistManager and is written at once, while the check above
            // reads through GameDataReader.
            PersistManager.Data.Settings.ShowHowToPlay = false;
            PersistManager.Persist();
        }
        GameManager.ResumeGame();
    }

    public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null) {
        // Deactivated variants ignore the event, so only the matching tutorial opens, and only
        // until it has been seen once.
        if(gameObject.activeSelf && TypeOfEvent == EventManager.Events.ShowHowToPlay && GameDataReader.GetSettings().ShowHowToPlay) {
            Show();
        }
    }   
}
