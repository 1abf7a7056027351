using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On Click Raise an Event, attach to an Unity Button....
/// </summary>
[RequireComponent(typeof(Button))]
public class GUI_Button_Event_Trigger : ExtendedBehaviour {
	
	//===========================================================================
	// Vars
	//===========================================================================

	public EventManager.Events Event;

	//===========================================================================
	// MonoBehaviour
	//===========================================================================

	public override void Awake(){
		base.Awake ();
		// Registered in Awake so clicks are handled even before Start. Event is read at click
		// time, so later changes to it take effect.
		GetComponent<Button> ().onClick.AddListener (delegate {
			RaiseEvent(Event, this);
		});
	}
}
