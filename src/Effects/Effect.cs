/*
 * Abstract event-listening effect that subclasses must give Play and Stop.
 */
using UnityEngine;

namespace Effects
{
    public abstract class Effect : EventListener
    {
	public abstract void Play();
	public abstract void Stop();
    }
}
