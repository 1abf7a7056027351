/*
 * Base for behaviours that receive game events. OnEvent is registered with the EventManager while
 * enabled and removed on disable, except while the game is quitting.
 */
using UnityEngine;

public abstract class EventListener : ExtendedBehaviour
{
    public virtual void OnEnable()
    {
        EventManager.GetInstance().AddListener(OnEvent);
    }

    public virtual void OnDisable()
    {
        if (!GameManager.IsQuiting)
        {
            EventManager.GetInstance().RemoveListener(OnEvent);
        }
    }

    public abstract void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null);
}
