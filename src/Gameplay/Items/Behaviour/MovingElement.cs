/*
 * Moves an object along a path of transforms with iTween and lets things on it follow along.
 * Without TriggeredByPlayer the tween starts in Start with the chosen loop type. With it, a tween
 * with no loop type starts whenever something stays in the trigger and no earlier run is still
 * pending. When Notify is set, entering or leaving colliders that carry an IFollowTransform are
 * told to start or stop following this transform.
 */
using UnityEngine;
using System.Collections;

namespace Gameplay.Items.Behaviour
{
    public class MovingElement : ExtendedBehaviour
    {
        public Transform[] Path;
        public float Time = 1f;
        public float Delay;
        public EaseType EaseType = EaseType.easeInOutSine;
        public LoopType LoopType;
        public bool Notify = true;
        public bool TriggeredByPlayer;
        /// <summary>
        /// Blocks a new triggered run until the current one's delay and travel time have passed.
        /// </summary>
        private bool IsMoving;

        public override void Start()
        {
            if (!TriggeredByPlayer)
            {
                iTweenExtensions.MoveTo(gameObject, Path, Time, Delay, EaseType, LoopType);
            }
        }

        public void OnTriggerEnter2D(Collider2D Other)
        {
            if (Notify)
            {
                IFollowTransform Follower = Other.gameObject.GetComponentOfType<IFollowTransform>();
                if (Follower != null)
                {
                    Follower.OnFollowTransformStart(MyTransform);
                }
            }
        }

        public void OnTriggerStay2D(Collider2D Other)
        {
            // Any collider staying in the trigger starts the move, not only the player.
            if (TriggeredByPlayer && !IsMoving)
            {
                IsMoving = true;
                iTweenExtensions.MoveTo(gameObject, Path, Time, Delay, EaseType);
                StartCoroutine(_WaitForMovementToFinish());
            }
        }

        public void OnTriggerExit2D(Collider2D Other)
        {
            if (Notify)
            {
                IFollowTransform Follower = Other.gameObject.GetComponentOfType<IFollowTransform>();
                if (Follower != null)
                {
                    Follower.OnFollowTransformEnd(MyTransform);
                }
            }
        }

        private IEnumerator _WaitForMovementToFinish()
        {
            // The tween starts after Delay.
            yield return new WaitForSeconds(Delay + Time);
            IsMoving = false;
        }
    }
}
