/*
 * Raises the event chosen in the inspector, with the pointer data as its parameter, as soon as the
 * button is pressed down rather than released.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;

[RequireComponent(typeof(Button))]
public class ControlButtonEvent : ExtendedBehaviour, IPointerDownHandler
{
    public EventManager.Events Event;

    public void OnPointerDown(PointerEventData data)
    {
        RaiseEvent(Event, data);
    }
}
