/*
 * Raises the chosen event when the player passes through. By default it only fires when crossing
 * from left to right.
 */
using UnityEngine;

public class EventTrigger : PassThroughTrigger2D
{
    public EventManager.Events Event;
    public bool OnlyLeftToRight = true;

    public override void OnPassThrough2D(Collider2D Other)
    {
        if (!OnlyLeftToRight || IsLeftOnEnter)
        {
            RaiseEvent(Event, null);
        }
    }
}
