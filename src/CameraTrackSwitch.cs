/*
 * Raises VerticalTrackToggle, with no parameter, each time something passes through this trigger.
 */
using UnityEngine;

public class CameraTrackSwitch : PassThroughTrigger2D
{
    public override void OnPassThrough2D(Collider2D Other)
    {
	RaiseEvent(EventManager.Events.VerticalTrackToggle, null);
    }
}
