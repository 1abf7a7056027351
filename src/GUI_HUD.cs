/*
 * Drives the in-game HUD. Each frame it fills the coin, time and lives texts, using each text's
 * original editor content as a format string. The time text counts down the remaining bonus time
 * and switches to TimeTextDueColor once play time reaches the level's limit. The HUD shows or
 * hides itself through animator triggers as the game state changes, and AddTime events move the
 * bonus deadline further out.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

[RequireComponent(typeof(Animator))]
public class GUI_HUD : GUIBehaviour, ISwitch {
    /// <summary>
    /// These fields cache each text's editor content on first read, because Update overwrites the
    /// texts every frame. The bool flags mark whether the value-type fields have been filled.
    /// </summary>
    private string _OriginalCoinText;
    private string _OriginalTimeText;
    private bool OriginalTimeColorSet;
    private Color _OriginalTimeColor;
    private string _OriginalLivesText;
    private bool TimeBonusSet;
    private DateTime _TimeBonus;

    public Text CoinsText;
    public Text TimeText;
    public Color TimeTextDueColor;
    public Text LivesText;

    private bool Visible;

    /// <summary>
    /// The first read captures the unformatted editor text. A later read of CoinsText.text would
    /// return an already formatted value.
    /// </summary>
    private string OriginalCoinText {
        get {
            if ( null == _OriginalCoinText ) {
                _OriginalCoinText = CoinsText.text;
            }
            return _OriginalCoinText;
        }
    }

    private string OriginalTimeText {
        get {
            if ( null == _OriginalTimeText ) {
                _OriginalTimeText = TimeText.text;
            }
            return _OriginalTimeText;
        }
    }

    private Color OriginalTimeColor {
        get {
            if ( false == OriginalTimeColorSet ) {
                OriginalTimeColorSet = true;
                _OriginalTimeColor = TimeText.color;
            }
            return _OriginalTimeColor;
        }
    }

    private string OriginalLivesText {
        get {
            if ( null == _OriginalLivesText ) {
                _OriginalLivesText = LivesText.text;
            }
            return _OriginalLivesText;
        }
    }

    private DateTime TimeBonus {
        get {
            if ( false == TimeBonusSet ) {
                // The deadline counts from DateTime's zero value, so formatting it shows a clock
                // time: a limit of 90 gives 00:01:30.
                _TimeBonus = new DateTime().AddSeconds(GameManager.GetLevelConfig().TimeBonusLimit);
                TimeBonusSet = true;
            }
            return _TimeBonus;
        }
    }

    public bool IsEnabled()
    {
        return Visible;
    }

    public void Disable()
    {
        MyAnimator.SetTrigger(GameConstants.Animations.Triggers.Hide);
        Visible = false;
    }

    public void Enable()
    {
        MyAnimator.SetTrigger(GameConstants.Animations.Triggers.Show);
        Visible = true;
    }

    public void Update() {  
        CoinsText.text = string.Format(OriginalCoinText, Player.Coins);

        // The branch is chosen by the configured limit, not by the deadline that AddTime extends.
        // With a limit of 90 and 30 seconds played, the text shows 00:01:00 in the original color.
        if ( GameManager.PlayTime < GameManager.GetLevelConfig().TimeBonusLimit ) {
            TimeText.color = OriginalTimeColor;
            TimeText.text = String.Format(OriginalTimeText, TimeBonus.AddSeconds(-GameManager.PlayTime));
        } else {
            TimeText.color = TimeTextDueColor;
            // Past the limit the text shows the zero DateTime, so every clock field reads zero.
            TimeText.text = String.Format(OriginalTimeText, new DateTime());
        }

        LivesText.text = String.Format(OriginalLivesText, Player.Lives);
    }

    public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null)
    {
        // The HUD enables on LoadLevelDone, or whenever input is allowed during play, if it is
        // hidden. It disables on LevelComplete or any non-playing state if it is visible. AddTime
        // is reached only when neither switch applies.
        if ( ( EventManager.Events.LoadLevelDone == TypeOfEvent || ( InputAllowed && GameManager.GameState.Playing == GameManager.CurrentState ) ) && !IsEnabled() ) {
            Enable();
        } else if ( ( EventManager.Events.LevelComplete == TypeOfEvent || GameManager.GameState.Playing != GameManager.CurrentState ) && IsEnabled() ) {
            Disable();
        } else if ( EventManager.Events.AddTime == TypeOfEvent ) {
            // Reading TimeBonus first makes sure the deadline is initialised before it is
            // extended. Param is unboxed as a float, so it must be a boxed float or the cast
            // throws.
            _TimeBonus = TimeBonus.AddSeconds((float)Param);
        }
    }

}
