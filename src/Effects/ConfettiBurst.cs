/*
 * Plays both unscaled confetti emitters together when an EffectsConfettiBurst event arrives. No
 * event stops it.
 */
using UnityEngine;

namespace Effects
{
    public class ConfettiBurst : Effect
    {
	public UnscaledParticleSystem  Left, Right;

	public override void Play()
	{
	    Left.Play();
	    Right.Play();
	}

	public override void Stop()
	{
	    Left.Stop();
	    Right.Stop();
	}

	public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null)
	{
	    if (EventManager.Events.EffectsConfettiBurst == TypeOfEvent)
	    {
		Play();
	    }
	}
    }
}
