/*
 * Fires flames in a loop. Each cycle plays the flame animation and sound with the collider enabled
 * for AnnimationTime seconds. It then disables the collider and waits a random time between
 * MinTimeInterval and MaxTimeInterval.
 */
using UnityEngine;
using System.Collections;
using Assets.Scripts;

[RequireComponent(typeof(AudioSource))]
public class Flames : ExtendedBehaviour
{
    public float MinTimeInterval = 5f;
    public float MaxTimeInterval = 10f;
    public float AnnimationTime = 1.15f;

    private Collider2D _Trigger;
    private Collider2D Trigger
    {
        get { if (null == _Trigger) _Trigger = GetComponent<Collider2D>(); return _Trigger; }  
    }   

    public override void Start()
    {
        base.Start();
        // The collider stays off until the first burst, so nothing is hit before the animation
        // starts.
        Trigger.enabled = false;

        StartCoroutine(_Run());
    }

    private IEnumerator _Run()
    {
        while (true)
        {
            MyAnimator.SetTrigger(GameConstants.Animations.Triggers.Flames);
            Trigger.enabled = true;
            MyAudioSource.Play();
            yield return new WaitForSeconds(AnnimationTime);
            Trigger.enabled = false;
            yield return new WaitForSeconds(Random.Range(MinTimeInterval, MaxTimeInterval));
            yield return null;
        }
    }
}
