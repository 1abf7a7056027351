/*
 * Button that loads the next level when clicked if GameManager reports the level completed, and
 * otherwise resumes the game; the listener is added in Start.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class GUI_Button_FacebookShareThanks : GUIBehaviour {

	Button _Button;

	Button Button{
		get{
			if(null == _Button){
				_Button = GetComponent<Button> ();
			}
			return _Button;
		}
	}

	public override void Start(){
		base.Start ();
		Button.onClick.AddListener (delegate {
			if (GameManager.IsLevelCompleted) {
				LoadNextLevel ();
			} else {
				ResumeGame ();
			}
		});
	}
}
