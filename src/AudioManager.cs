/*
 * Base for audio managers driven by game events. Awake mutes the global listener. The first
 * PlayerInitializeStart restores full volume and calls InitializeAudio once. Pause, game over and
 * time over call PauseAudio. Respawn or resume call ResumeAudio unless the level is complete, and
 * StopAudio runs when the object is destroyed.
 */
using UnityEngine;

public abstract class AudioManager : EventListener
{
    /// <summary>
    /// Keeps later PlayerInitializeStart events from initializing the audio again.
    /// </summary>
    protected bool IsInitialized;

    public void OnDestroy()
    {
        StopAudio();
    }

    public override void Awake()
    {
        base.Awake();
        AudioListener.volume = 0.00f;
    }

    public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null)
    {
        if (TypeOfEvent == EventManager.Events.PlayerInitializeStart && !IsInitialized)
        {
            AudioListener.volume = 1.00f;
            InitializeAudio();
            IsInitialized = true;
        }
        else if (TypeOfEvent == EventManager.Events.PauseGame || TypeOfEvent == EventManager.Events.GameOver ||
            TypeOfEvent == EventManager.Events.TimeOver)
        {
            PauseAudio();
        }
        else if (TypeOfEvent == EventManager.Events.Respawn || TypeOfEvent == EventManager.Events.ResumeGame)
        {
            if (!GameManager.IsLevelCompleted)
            {
                ResumeAudio();
            }
        }
    }

    protected abstract void InitializeAudio();
    protected abstract void PauseAudio();
    protected abstract void ResumeAudio();
    protected abstract void StopAudio();
}
