/*
 * Enables the highscore button and gives it ActiveSprite only when at least one score is stored;
 * otherwise it is disabled with InactiveSprite. This is decided once, at Start.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class GUI_Button_Highscore : GUIBehaviour {
    public Sprite ActiveSprite;
    public Sprite InactiveSprite;

    public override void Start() {
        base.Start();
        bool Interactable = GameManager.GetGameDataReader().GetScores().Count > 0;
        GetComponent<Button>().interactable = Interactable;
        Image MyImage = GetComponent<Image>();
        MyImage.sprite = Interactable ? ActiveSprite : InactiveSprite;
    }
}
