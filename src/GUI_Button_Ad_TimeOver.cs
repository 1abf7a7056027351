/*
 * Rewarded-ad button for the time-over screen that grants extra time when a video finishes. Start
 * sets the label through ChangeRewardService. Show starts a coroutine that polls the stored
 * service each frame, showing its loading text, and then plays the ad. A finished ad raises
 * BoughtExtraTime and AddTime with ExteaTimeToAdd and then resumes the game. Any other result
 * shows the service's fail text.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Show an Rewarded ad video, when finish continue the game
/// </summary>
[RequireComponent(typeof(Text))]
[RequireComponent(typeof(Button))]
public class GUI_Button_Ad_TimeOver : GUIBehaviour, IRewardButton
{
	//===========================================================================
	// Public Vars
	//===========================================================================

	public float ExteaTimeToAdd = 30;

	//===========================================================================
	// Private Vars
	//===========================================================================

	IAdvertisementService RewardService;
	Button _Button;
	Text _TextButton;

	//===========================================================================
	// Getters Setters
	//===========================================================================

	Button Button{
		get{
			if (null == _Button) {
				_Button = GetComponent<Button> ();
			}
			return _Button;
		}
	}

	Text TextButton{
		get{
			if (null == _TextButton) {
				_TextButton = GetComponentInChildren<Text> ();
			}
			return _TextButton;
		}
	}

	//===========================================================================
	// MonoBehaviour
	//===========================================================================

	public override void Start(){
		base.Start ();
		ChangeRewardService ();
	}
		
	//===========================================================================
	// Public
	//===========================================================================

	public void Show(){
		StartCoroutine (ShowWhenReady ());
	}

	IEnumerator ShowWhenReady(){
		// Reads the field set in ChangeRewardService, so Start must have run before Show.
		while (!RewardService.IsReady ()) {
			TextButton.text = RewardService.GetLoadingText ();
			yield return null;
		}
		TextButton.text = RewardService.GetCallToActionText ();
		RewardService.Show (delegate(AdvertisementResult e) {
			if(e == AdvertisementResult.Finished){
				// Both events are raised before ResumeGame is called.
				RaiseEvent(EventManager.Events.BoughtExtraTime, ExteaTimeToAdd);
				RaiseEvent(EventManager.Events.AddTime, ExteaTimeToAdd);
				GameManager.ResumeGame ();
			}else{
				TextButton.text = RewardService.GetFailText ();
			}
		});
	}

	public void ChangeRewardService(){
		RewardService = GetAdvertisementService (true);
		TextButton.text = RewardService.GetCallToActionText ();
	}
}
