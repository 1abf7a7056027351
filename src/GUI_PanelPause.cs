/*
 * Pause panel that fills level, coin and time labels before it shows. The labels' scene texts
 * serve as format strings and are captured on first use. Later shows therefore format from the
 * template rather than from already filled text. The level text is formatted once and cached,
 * while coins and time are recomputed on each show.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

using GUI_Panels;

public class GUI_PanelPause : GUI_PanelAbstract {

    private String _OriginalCoinText;
    private String OriginalCoinText {
        get {
            if (null == this._OriginalCoinText) {
                this._OriginalCoinText = this.CoinsText.text;
            }
            return this._OriginalCoinText;
        }
    }

    private String _OriginalTimeText;
    private String OriginalTimeText {
        get {
            if(null == this._OriginalTimeText) {
                this._OriginalTimeText = this.TimeText.text;
            }
            return this._OriginalTimeText;
        }
    }

    private String _FormattedLevelText;
    private String FormattedLevelText {
        get {
            if (null == this._FormattedLevelText) {
                // Formatted once from the loaded scene's build index and kept for this panel's
                // lifetime.
                this._FormattedLevelText = String.Format(this.LevelText.text, Application.loadedLevel);
            }
            return this._FormattedLevelText;
        }
    }

    public Text LevelText;
    public Text CoinsText;
    public Text TimeText;

    protected override void OnBeforeShow() {
        // add level
        this.LevelText.text = FormattedLevelText;

        // add coins
        this.CoinsText.text = String.Format(this.OriginalCoinText, this.Player.Coins);

        // add time
        TimeText.text = String.Format(OriginalTimeText, new DateTime().AddSeconds(GameManager.PlayTime));
    }

    protected override void OnAfterShow() {

    }

    protected override void OnBeforeHide() {

    }

    protected override void OnAfterHide() {

    }
}
