/*
 * Switches the touch controls with the game state. On each event it receives with touch enabled,
 * it turns the joystick and the jump and slide buttons on when input is allowed and the game is
 * playing, and off when the game is in any other state. Each switch also fires the matching
 * animator trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlSwitch : EventListener, ISwitch
{
    /// <summary>
    /// Records which of Enable or Disable ran last, so OnEvent switches and fires each trigger only
    /// when the state actually changes.
    /// </summary>
    public bool ControlsEnabled;

    public SimpleJoystick Joystick;
    public Button JumpButton;
    public Button SlideButton;

    public bool IsEnabled()
    {
        return ControlsEnabled;
    }

    public void Disable()
    {
        ControlsEnabled = false;
        Joystick.enabled = false;
        JumpButton.interactable = false;
        SlideButton.interactable = false;
        MyAnimator.SetTrigger(GameConstants.Animations.Triggers.Disable);
    }

    public void Enable()
    {
        ControlsEnabled = true;
        Joystick.enabled = true;
        JumpButton.interactable = true;
        SlideButton.interactable = true;
        MyAnimator.SetTrigger(GameConstants.Animations.Triggers.Enable);
    }

    public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null)
    {
        // With touch input off, events change nothing here, whatever the game state.
        if (GameManager.IsTouchEnabled)
        {
            if (InputAllowed && GameManager.GameState.Playing == GameManager.CurrentState && !IsEnabled())
            {
                Enable();
            }
            else if (GameManager.GameState.Playing != GameManager.CurrentState && IsEnabled())
            {
                Disable();
            }
        }
    }
}
