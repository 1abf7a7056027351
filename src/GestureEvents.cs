using System;
using TouchScript.Gestures;
using UnityEngine;

/// <summary>
/// Sits on the main camera beside its gestures and raises Flicked (with the FlickGesture as
/// sender) when one of them is flicked, and Tabbed (with the TapGesture) when one is tapped.
/// </summary>
public class GestureEvents : ExtendedBehaviour
{
    private FlickGesture[] FlickGestures = new FlickGesture[0];
    private TapGesture[] TapGestures = new TapGesture[0];

    public void OnEnable()
    {
        FlickGestures = GetComponents<FlickGesture>();
        TapGestures = GetComponents<TapGesture>();

        foreach (FlickGesture Gesture in FlickGestures)
        {
            Gesture.Flicked += OnFlicked;
        }
        foreach (TapGesture Gesture in TapGestures)
        {
            Gesture.Tapped += OnTapped;
        }
    }

    public void OnDisable()
    {
        foreach (FlickGesture Gesture in FlickGestures)
        {
            if (null != Gesture)
            {
                Gesture.Flicked -= OnFlicked;
            }
        }
        foreach (TapGesture Gesture in TapGestures)
        {
            if (null != Gesture)
            {
                Gesture.Tapped -= OnTapped;
            }
        }

        FlickGestures = new FlickGesture[0];
        TapGestures = new TapGesture[0];
    }

    private void OnFlicked(object Sender, EventArgs Args)
    {
        EventManager.GetInstance().RaiseEvent(Sender, EventManager.Events.Flicked, null);
    }

    private void OnTapped(object Sender, EventArgs Args)
    {
        EventManager.GetInstance().RaiseEvent(Sender, EventManager.Events.Tabbed, null);
    }
}
