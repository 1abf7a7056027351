/*
 * Draws a particle trail for flick gestures. On a Flicked event it converts the flick's start and
 * end screen points to world points with this object's camera. It then moves a particle system
 * from the start point to the end point over Time seconds. A new flick stops a trail that is still
 * playing and starts again.
 */
using UnityEngine;
using System.Collections;

using TouchScript.Gestures;

public class Touch : EventListener {
    public ParticleSystem TouchParticleSystem;
    public float Time = .5f;

    private Vector3 BeginPosition;
    private Vector3 EndPosition;
    private bool IsPlaying;
    private Coroutine Animation;

    public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null) {

        if ( EventManager.Events.Flicked == TypeOfEvent ) {
            if ( IsPlaying ) {
                // Stopping the coroutine skips its final Stop, so the system is stopped and
                // deactivated here.
                StopCoroutine(Animation);
                TouchParticleSystem.Stop();
                TouchParticleSystem.gameObject.SetActive(false);
            }

            // The sender must be the FlickGesture that raised the event, or the cast throws.
            FlickGesture Gesture = (FlickGesture)Sender;
            // Assigning to Vector2 drops z, so the trail moves in the z = 0 plane.
            Vector2 WorldEnd = GetComponent<Camera>().ScreenToWorldPoint(Gesture.ScreenPosition);
            // The flick's start is its end position minus the flick vector.
            Vector2 WorldBegin = GetComponent<Camera>().ScreenToWorldPoint(Gesture.ScreenPosition - Gesture.ScreenFlickVector);

            BeginPosition = WorldBegin;
            EndPosition = WorldEnd;
            Animation = StartCoroutine(AnimateParticles());
        }
    }

    private IEnumerator AnimateParticles() {
        IsPlaying = true;
        // The object is deactivated while it is moved to the start point and then reactivated
        // before Play.
        TouchParticleSystem.gameObject.SetActive(false);
        TouchParticleSystem.transform.position = BeginPosition;
        TouchParticleSystem.gameObject.SetActive(true);
        TouchParticleSystem.Play();
        TouchParticleSystem.gameObject.MoveTo(EndPosition, Time, 0.0f, EaseType.linear);
        // The wait matches the duration passed to MoveTo, so the particles stop when the move
        // should end.
        yield return new WaitForSeconds(Time);
        TouchParticleSystem.Stop();
        IsPlaying = false;
    }
}
