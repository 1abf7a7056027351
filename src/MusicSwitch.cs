/*
 * Switches the music when the player passes through and toggles it back on the next pass. It
 * tracks the playing clip from every MusicSwitch event. With no previous clip, or when the current
 * clip differs from Clip, it remembers the current clip and requests Clip. Otherwise it requests
 * the remembered clip.
 */
using UnityEngine;

public class MusicSwitch : PassThroughTrigger2D
{
    public AudioClip Clip;

    public AudioClip CurrentClip;
    public AudioClip PreviousClip;

    public override void Awake()
    {
        base.Awake();
        CurrentClip = FindObjectOfType<MusicManager>().MyAudioSource.clip;
    }

    public override void OnPassThrough2D(Collider2D Other)
    {
        if (null == PreviousClip || CurrentClip.GetInstanceID() != Clip.GetInstanceID())
        {
            PreviousClip = CurrentClip;
            RaiseEvent(EventManager.Events.MusicSwitch, Clip);
        }
        else
        {
            RaiseEvent(EventManager.Events.MusicSwitch, PreviousClip);
            // After switching back, Clip is stored so the next pass again sees a previous clip.
            PreviousClip = Clip;
        }
    } 

    public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null)
    {
        if (TypeOfEvent == EventManager.Events.MusicSwitch)
        {
            CurrentClip = (AudioClip)Param;
        }
    }
}
