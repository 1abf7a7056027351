/*
 * Starts and stops one unscaled confetti emitter on the sheet start and end events.
 */
using UnityEngine;

namespace Effects
{
    public class ConfettiSheet : Effect
    {
	public UnscaledParticleSystem  Particles;

	public override void Play()
	{
	    Particles.Play();
	}

	public override void Stop()
	{
	    Particles.Stop();
	}

	public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null)
	{
	    if (EventManager.Events.EffectsConfettiSheetStart == TypeOfEvent)
	    {
		Play();
	    }
	    else if (EventManager.Events.EffectsConfettiSheetEnd == TypeOfEvent)
	    {
		Stop();
	    }
	}
    }
}
