/*
 * Applies game-wide sound effect handling to all audio sources not tagged as music. The list of
 * sources is gathered on first use from every loaded AudioSource, inactive ones included, and is
 * never rebuilt. Initialization scales each volume by the saved sound effects volume. Pause and
 * resume act on all sources, and stop halts them and divides the setting back out.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SoundEffectsManager : AudioManager
{
    private List<AudioSource> _AudioSources;
    private List<AudioSource> AudioSources
    {
        get
        {
            if (null == _AudioSources)
            {
                _AudioSources = new List<AudioSource>();

                var Sources = Resources.FindObjectsOfTypeAll<AudioSource>();

                foreach (var Source in Sources)
                {
                    if (!Source.CompareTag(GameConstants.TagMusic))
                    {
                        _AudioSources.Add(Source);
                    }
                }
            }

            return _AudioSources;
        }
    }

    /// <summary>
    /// Read from the settings in Awake, before any event can use it.
    /// </summary>
    private float SoundEffectsVolume;

    public override void Awake()
    {
        base.Awake();
        SoundEffectsVolume = GameSettings.SoundEffectsVolume;
    }

    private void Excecute(Action<AudioSource> Run)
    {
        foreach (var Source in AudioSources)
        {
            // Sources destroyed since the list was built are skipped.
            if (null != Source)
            {
                Run.Invoke(Source);
            }
        }
    }

    protected override void InitializeAudio()
    {
        Excecute(e =>
        {
            // A source at 0.01 or less is treated as full volume before scaling. For example, 0.5
            // with a setting of 0.8 becomes 0.4, and 0 becomes 0.8.
            e.volume = ((e.volume > 0.01f ? e.volume : 1f) * SoundEffectsVolume);
        });
    }

    protected override void PauseAudio()
    {
        Excecute(e =>
        {
            e.Pause();
        });
    }

    protected override void ResumeAudio()
    {
        Excecute(e =>
        {
            e.UnPause();
        });
    }

    protected override void StopAudio()
    {
        Excecute(e =>
        {
            e.Stop();
            // Reverses the scaling from set up; skipped at a saved volume of 0.
            if (0f != SoundEffectsVolume)
            {
                e.volume /= SoundEffectsVolume;
            }
        });
    }

    public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null)
    {
        base.OnEvent(Sender, TypeOfEvent, Param);
    }
}
