/*
 * Runs particle systems on unscaled time by stepping the root system manually each frame, so they
 * keep animating even when the time scale is paused. Awake collects the root system and,
 * optionally, its children and starts simulating, and Start then resets and pauses them until Play
 * is called. Play and Stop control the same named coroutine.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

namespace Effects
{
    [RequireComponent(typeof(ParticleSystem))]
    public class UnscaledParticleSystem : ExtendedBehaviour
    {
	private List<ParticleSystem>	_ParticleSystems = null;

	private ParticleSystem		_ParticleSystem = null;

	private bool Playing = false;

	public bool IncludeChildren = true;

	private List<ParticleSystem> ParticleSystems
	{
	    get { return _ParticleSystems; }
	}

	private ParticleSystem ParticleSystem
	{
	    get { return _ParticleSystem; }
	}

	public override void Awake()
	{
	    base.Awake();

	    _ParticleSystem = GetComponent<ParticleSystem>();

	    _ParticleSystems = new List<ParticleSystem>();

	    _ParticleSystems.Add(GetComponent<ParticleSystem>());

	    if (IncludeChildren)
	    {
		foreach(ParticleSystem Effect in GetComponentsInChildren<ParticleSystem>())
		{
		    _ParticleSystems.Add(Effect);
		}
	    }
	    
	    Play();
	}

	public override void Start()
	{
	    base.Start();

	    // Clearing Playing ends the coroutine that Awake started at its next resume, so the effect
	    // stays idle and cleared until Play.
	    Playing = false;

	    ParticleSystem.time = 0f;
	    ParticleSystem.Clear();
	    ParticleSystem.Pause();

	    Excecute((e) =>
	    {
		e.time = 0f;
		e.Clear();
		e.Pause();
	    });
	}

	private void Excecute(System.Action<ParticleSystem> Run)
	{
	    foreach(ParticleSystem Effect in ParticleSystems)
	    {
		Run(Effect);
	    }
	}

	public void Play()
	{
	    ParticleSystem.time = 0f;

	    Excecute((e) => { e.time = 0f; });

	    // Started by name so that Stop can end it with StopCoroutine("Simulate").
	    StartCoroutine("Simulate");
	}

	public void Stop()
	{
	    Playing = false;

	    _ParticleSystem.Stop();

	    StopCoroutine("Simulate");
	}

	private IEnumerator Simulate()
	{
	    Playing = true;
	    
	    while (Playing)
	    {
		// Advances the root by real frame time, together with its children and without restarting,
		// so particles progress across frames.
		_ParticleSystem.Simulate(Time.unscaledDeltaTime, true, false);

		yield return null;
	    }
	}
    }
}
