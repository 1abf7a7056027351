/*
 * Plays the level music with fades. Initialization waits MusicDelay if nothing is playing, starts
 * the clip at volume zero and fades it up to the saved music volume. The fade-up and fade-down
 * coroutines are started by name so each can stop the other. A clip switch fades out, swaps the
 * clip and fades in. A DoubleScore event plays special music for a given time, then returns to the
 * remembered clip once the game is playing again. Player death fades out, respawn fades in, and
 * level complete stops the music.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class MusicManager : AudioManager
{
    public AudioClip DoubleScoreMusic;
    public float MusicDelay = 1.00f;
    public float MusicSwitchTime = 1.00f;

    /// <summary>
    /// Target volume read from the settings in Awake. At 0, InitializeAudio never starts the music.
    /// </summary>
    private float MusicVolume;
    private bool DoubleScoreIsPlaying;
    private AudioClip NextClip;
    private bool MusicTurningOff;

    public override void Awake()
    {
        base.Awake();
        MusicVolume = GameSettings.MusicVolume;
    }

    protected override void InitializeAudio()
    {
        if (MusicVolume > 0)
        {
            StartCoroutine(_Initialize());
        }
    }

    protected override void PauseAudio()
    {
        MyAudioSource.Pause();
    }

    protected override void ResumeAudio()
    {
        // Before initialization there is nothing to resume, so nothing is played.
        if (IsInitialized)
        {
            MyAudioSource.Play();
        }
    }

    protected override void StopAudio()
    {
        MyAudioSource.Stop();
    }

    private IEnumerator _Initialize()
    {
        if (!MyAudioSource.isPlaying)
        {
            yield return new WaitForSeconds(MusicDelay);
        }

        MyAudioSource.volume = 0;
        MyAudioSource.Play();

        StartCoroutine("_TurnMusicOn");
    }

    private IEnumerator _TurnMusicOff()
    {
        StopCoroutine("_TurnMusicOn");
        MusicTurningOff = true;

        while (MyAudioSource.volume > 0)
        {
            // The step is sized so a full fade from MusicVolume takes MusicSwitchTime seconds. For
            // example, volume 0.8 over 1 second at 60 frames per second lowers about 0.0133 per
            // frame.
            var Minus = MusicVolume / MusicSwitchTime * Time.deltaTime;

            if (MyAudioSource.volume > Minus)
            {
                MyAudioSource.volume -= Minus;
            }
            else
            {
                MyAudioSource.volume = 0;
            }

            yield return null;
        }

        MusicTurningOff = false;
    }

    private IEnumerator _TurnMusicOn()
    {
        StopCoroutine("_TurnMusicOff");
        MusicTurningOff = false;

        while (MyAudioSource.volume < MusicVolume)
        {
            var Plus = MusicVolume / MusicSwitchTime * Time.deltaTime;

            // The last step lands exactly on MusicVolume instead of passing it.
            if (MyAudioSource.volume + Plus < MusicVolume)
            {
                MyAudioSource.volume += Plus;
            }
            else
            {
                MyAudioSource.volume = MusicVolume;
            }

            yield return null;
        }
    }

    private IEnumerator _SwitchMusic(AudioClip Clip)
    {
        // While double score music plays, a requested clip is only stored as the one to return to
        // afterwards.
        if(DoubleScoreIsPlaying)
        {
            NextClip = Clip;
        }
        else
        {
            StopCoroutine("_SwitchMusic");
            MusicTurningOff = false;
            StartCoroutine("_TurnMusicOff");

            // Waits for the fade-out. _TurnMusicOff clears the flag at volume zero, and
            // _TurnMusicOn clears it if it interrupts the fade.
            while (MusicTurningOff)
            {
                yield return null;
            }

            MyAudioSource.Stop();
            MyAudioSource.clip = Clip;
            MyAudioSource.Play();

            StartCoroutine("_TurnMusicOn");
        }
    }

    private IEnumerator _PlayDoubleScore(float Duration)
    {
        // The current clip is remembered so the music can return to it after the double score; a
        // double score that comes while one plays keeps its music and only starts the wait anew.
        if (!DoubleScoreIsPlaying)
        {
            NextClip = MyAudioSource.clip;
            StartCoroutine(_SwitchMusic(DoubleScoreMusic));
        }
        DoubleScoreIsPlaying = true;

        yield return new WaitForSeconds(Duration);

        // The switch back waits until the game is in the Playing state again, so it only happens
        // during play.
        while (GameManager.CurrentState != GameManager.GameState.Playing)
        {
            yield return null;
        }

        DoubleScoreIsPlaying = false;
        StartCoroutine(_SwitchMusic(NextClip));
    }

    public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param)
    {
        base.OnEvent(Sender, TypeOfEvent, Param);

        if (TypeOfEvent == EventManager.Events.LevelComplete)
        {
            StopAudio();
        }
        else if (TypeOfEvent == EventManager.Events.Died && Sender is Player)
        {
            StartCoroutine("_TurnMusicOff");
        }
        else if (TypeOfEvent == EventManager.Events.GameOver || TypeOfEvent == EventManager.Events.TimeOver)
        {
            PauseAudio();
        }
        else if (TypeOfEvent == EventManager.Events.Respawn)
        {
            StartCoroutine("_TurnMusicOn");
        }
        else if(TypeOfEvent == EventManager.Events.MusicSwitch)
        {
            StartCoroutine(_SwitchMusic((AudioClip)Param));
        }
        else if (TypeOfEvent == EventManager.Events.DoubleScore)
        {
            // A new double score restarts the timer. The string form lets the running instance be
            // stopped by name.
            StopCoroutine("_PlayDoubleScore");
            StartCoroutine("_PlayDoubleScore", (float)Param);
        }
    }
}
