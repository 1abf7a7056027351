/*
 * Swaps the pause button's sprite to PausedSprite on pause and back on resume, and keeps the
 * button clickable only while the game is in the playing state.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class GUI_Button_Pause : GUI_ButtonAbstract
{
    private Sprite OriginalSprite;
    public Sprite PausedSprite;

    public override void Awake()
    {
        base.Awake();
        // The sprite set in the editor is saved in Awake so that ResumeGame can restore it after
        // PausedSprite has replaced it.
        OriginalSprite = ButtonImage.sprite;
    }

    public override void OnEvent(object Sender,EventManager.Events TypeOfEvent,object Param)
    {
        if ( EventManager.Events.PauseGame == TypeOfEvent )
        {
            ButtonImage.sprite = PausedSprite;
        }

        if ( EventManager.Events.ResumeGame == TypeOfEvent )
        {
            ButtonImage.sprite = OriginalSprite;
        }

        // Interactability is recomputed on every event received, not only on pause and resume.
        if ( GameManager.GameState.Playing == GameManager.CurrentState )
        {
            Button.interactable = true;
        }
        else
        {
            Button.interactable = false;
        }
    }


}
