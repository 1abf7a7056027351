/*
 * Plays or stops its audio source in response to configured events. A match in PlayEvents plays
 * the clip, either on this source or, with IgnoreAudioManager, as a separate one-shot at the
 * source's position and volume. A match in StopEvents stops this source.
 */
using UnityEngine;

namespace SoundEffects
{
    [RequireComponent(typeof(AudioSource))]
    public class SoundEffect : EventListener
    {
        public EventManager.Events[] PlayEvents;
        public EventManager.Events[] StopEvents;
        public bool IgnoreAudioManager;

        public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null)
        {
            foreach (var PlayEvent in PlayEvents)
            {
                if (TypeOfEvent == PlayEvent)
                {
                    if (IgnoreAudioManager)
                    {
                        // PlayClipAtPoint plays on a temporary source, so pausing or stopping this
                        // source does not affect the sound.
                        AudioSource.PlayClipAtPoint(MyAudioSource.clip, MyAudioSource.transform.position, MyAudioSource.volume);
                    }
                    else
                    {
                        MyAudioSource.Play();
                    }
                }
            }

            foreach (var StopEvent in StopEvents)
            {
                if (TypeOfEvent == StopEvent)
                {
                    MyAudioSource.Stop();
                }
            }
        }
    }
}
