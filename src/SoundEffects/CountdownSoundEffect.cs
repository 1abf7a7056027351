/*
 * Plays a countdown clip that ends at the level's time bonus limit. During play it starts the clip
 * once play time is within one clip length of the limit and still below it. It stops the clip
 * before that window, and on time over, game over or level complete.
 */
using UnityEngine;

namespace SoundEffects
{
    [RequireComponent(typeof(AudioSource))]
    public class CountdownSoundEffect : EventListener
    {
        public void Update()
        {
            if (GameManager.CurrentState == GameManager.GameState.Playing)
            {
                // For example, a limit of 60 with a 5 second clip starts the sound after 55
                // seconds of play.
                if (GameManager.PlayTime > GameManager.GetLevelConfig().TimeBonusLimit - MyAudioSource.clip.length)
                {
                    if (!MyAudioSource.isPlaying && GameManager.PlayTime < GameManager.GetLevelConfig().TimeBonusLimit)
                    {
                        MyAudioSource.Play();
                    }
                }
                else if(MyAudioSource.isPlaying)
                {
                    MyAudioSource.Stop();
                }
            }
        }

        public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null)
        {
            if(TypeOfEvent == EventManager.Events.TimeOver || TypeOfEvent == EventManager.Events.GameOver || TypeOfEvent == EventManager.Events.LevelComplete)
            {
                MyAudioSource.Stop();
            }
        }
    }
}
