/*
 * Moves an object along a path of transforms with tweening, either looping from Start or running
 * once when something stays in its trigger. Objects entering or leaving the trigger that implement
 * IFollowTransform are told to start or stop following this transform, which lets riders move with
 * it. The start position is recorded in Awake so a player-triggered platform can be reset.
 */
namespace Gameplay.Behaviour
{
    using System.Collections;
    using UnityEngine;

    [RequireComponent(typeof(Collider2D))]
    public class MovingTransform : EventListener
    {
	public Transform[] Path;

	public float Time	= 1.0f,
		     Delay	= 0f;

	public EaseType EaseType = EaseType.linear;

	public LoopType LoopType;

	public bool	Notify = true,
			TriggeredByPlayer = false;

	private bool IsMoving = false;

	private Vector3 StartPosition;

	public override void Awake()
	{
	    base.Awake();

	    // Recorded before any movement, so that Start can reset player-triggered platforms,
	    // including when MovingPlatform calls Start again on respawn.
	    StartPosition = MyTransform.position;
	}

	public override void Start()
	{
	    if (!TriggeredByPlayer)
	    {   
		gameObject.MoveTo(Path, Time, Delay, EaseType, LoopType);
	    }
	    else
	    {
		MyTransform.position = StartPosition;
	    }
	}

	public virtual void OnTriggerEnter2D(Collider2D Other)
	{
	    if (Notify)
	    {
		IFollowTransform Follow;

		// Looks up IFollowTransform on the entering object and skips objects that lack it.
		if (null != (Follow = Other.gameObject.GetComponentOfType<IFollowTransform>()))
		{
		    Follow.OnFollowTransformStart(MyTransform);
		}
	    }
	}

	public virtual void OnTriggerStay2D(Collider2D Other)
	{
	    // A player-triggered platform runs the path once, without a loop type. IsMoving blocks a
	    // restart for Delay and Time seconds.
	    if (TriggeredByPlayer && !IsMoving)
	    {
		IsMoving = true;
	    
		gameObject.MoveTo(Path, Time, Delay, EaseType);

		StartCoroutine(_WaitForMovementToFinish());
	    }
	}

	public virtual void OnTriggerExit2D(Collider2D Other)
	{
	    if (Notify)
	    {
		IFollowTransform Follow;

		// Sends an end notification that FollowTransform ignores unless this transform is the one
		// it follows.
		if (null != (Follow = Other.gameObject.GetComponentOfType<IFollowTransform>()))
		{
		    Follow.OnFollowTransformEnd(MyTransform);
		}
	    }
	}

	private IEnumerator _WaitForMovementToFinish()
	{
	    yield return new WaitForSeconds(Delay + Time);

	    // Clears the flag after Delay plus Time seconds, for example 0.5 + 1.0 = 1.5 s, so a rider
	    // still standing on it can start another run.
	    IsMoving = false;
	}

	/// <summary>
	/// Ignores all events. MovingPlatform overrides this.
	/// </summary>
	public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null)
	{
	
	}
    }
}
