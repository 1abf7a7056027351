/*
 * Panel for switching to one specific character. At Awake it shows the text that matches the ad
 * policy. Before showing, it lets a reward button among its children change its reward service.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_PanelChangeCharacter : GUI_Panels.GUI_Panel {
    public Player.Characters Character;

    public Text TextWithAds;
    public Text TextWithoutAds;

    public override void Awake() {
        base.Awake();
        // With ads disabled, TextWithoutAds must be assigned and TextWithAds may be missing. With
        // any other policy it is the other way round.
        if ( Settings.AdPolicys.Disabled == Settings.AdPolicy ) {
            TextWithoutAds.gameObject.SetActive(true);
            if ( null != TextWithAds ) {
                TextWithAds.gameObject.SetActive(false);
            }
        } else {
            if ( null != TextWithoutAds ) {
                TextWithoutAds.gameObject.SetActive(false);
            }
            TextWithAds.gameObject.SetActive(true);
        }
    }

    protected override void OnBeforeShow() {
        // If no reward button is found among the children, showing goes on without it.
        IRewardButton Button = gameObject.GetComponentOfTypeInChildren<IRewardButton>();
        if(null != Button) {
            Button.ChangeRewardService();
        }
    }

    public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null) {
        // The chosen character becomes the active one and is saved at once.
        if ( EventManager.Events.CharacterChange == TypeOfEvent ) {
            PersistManager PersistManager = GameManager.GetPersistManager();
            PersistManager.Data.Settings.ActiveCharacter = Character;
            PersistManager.Persist();
        }
    }
}
