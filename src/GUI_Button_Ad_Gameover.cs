/*
 * Rewarded-ad button for the game-over screen. Start sets the label to the service's
 * call-to-action text. Show starts a coroutine that polls every frame until an ad is ready and
 * then plays it. A finished ad resumes the game, adds one life, respawns the player and raises
 * BoughtExtraLife. Any other result puts the service's fail text on the label.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Show an Rewarded ad video, when finish continue the game
/// </summary>
[RequireComponent(typeof(Text))]
[RequireComponent(typeof(Button))]
public class GUI_Button_Ad_Gameover : GUIBehaviour, IRewardButton
{
	//===========================================================================
	// Public Vars
	//===========================================================================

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
			// Cached on first use, so GetComponent runs only while the field is still null.
			if (null == _Button) {
				_Button = GetComponent<Button> ();
			}
			return _Button;
		}
	}

	Text TextButton{
		get{
			if (null == _TextButton) {
				// Searches this object and its children, so the label can sit on a child object.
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
		// Fetches a service into a local that hides the field, so the service stored by
		// ChangeRewardService does not decide which ad is played here.
		var RewardService = GetAdvertisementService(true);
		while (!RewardService.IsReady ()) {
			TextButton.text = RewardService.GetLoadingText ();
			// Waits one frame before asking IsReady again.
			yield return null;
		}
		TextButton.text = RewardService.GetCallToActionText ();
		RewardService.Show (delegate(AdvertisementResult e) {
			if(e == AdvertisementResult.Finished){
				GameManager.ResumeGame ();
				Player.Lives++;
				Player.Respawn ();

				RaiseEvent (EventManager.Events.BoughtExtraLife, null);
			}else{
				TextButton.text = RewardService.GetFailText ();
			}
		});
	}

	public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null){

	}

	public void ChangeRewardService(){
		RewardService = GetAdvertisementService (true);
		TextButton.text = RewardService.GetCallToActionText ();
	}
}
