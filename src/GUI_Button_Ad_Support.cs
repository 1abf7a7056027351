/*
 * Rewarded-ad button that opens the fan page URL from Settings once a video has been watched to
 * the end. ChangeRewardService, called from Start, picks the service, sets the label to its
 * call-to-action text and saves that text. While the ad is not ready, ShowWhenReady shows the
 * inspector's loading string, then restores the saved text. Any result other than Finished shows
 * the inspector's fail string.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Show an Rewarded ad video, when finish open the fan page
/// </summary>
[RequireComponent(typeof(Button))]
public class GUI_Button_Ad_Support : GUIBehaviour, IRewardButton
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
	/// <summary>
	/// Holds the call-to-action text saved by ChangeRewardService, which is put back on the label
	/// once the ad is ready.
	/// </summary>
	string TextButtonOriginal;

	public string TextButtonLoading;
	public string TextButtonFail;

	//===========================================================================
	// Getters Setters
	//===========================================================================

	PersistManager PersistManager{
		// Looked up from GameManager on each access rather than cached.
		get{
			return GameManager.GetPersistManager ();
		}
	}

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
		// Uses the field, so ChangeRewardService must have run (through Start) before Show;
		// otherwise RewardService is still null here.
		while (!RewardService.IsReady ()) {
			TextButton.text = TextButtonLoading;
			yield return null;
		}
		TextButton.text = TextButtonOriginal;
		RewardService.Show (delegate(AdvertisementResult e) {
			if(e == AdvertisementResult.Finished){
				OpenUrl(Settings.FacebookSettings.UrlToFanPage);
			}else{
				TextButton.text = TextButtonFail;
			}
		});
	}

	public void ChangeRewardService(){
		RewardService = GetAdvertisementService (true);
		TextButton.text = RewardService.GetCallToActionText ();
		TextButtonOriginal = TextButton.text;
	}
}
