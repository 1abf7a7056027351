/*
 * A potion that pulls nearby gold toward the player for a set time. ApplyTo starts a coroutine
 * that marks the potion active and raises PotionApplied. Until the end time, each fixed step it
 * finds colliders on the gold layer within Radius of the player and asks each one's interceptor to
 * fly to the player at MoveSpeed. Instance ids of handled colliders are kept so each collider is
 * handled at most once per run. When time runs out the state is cleared and Active is reset, which
 * lets TryDisablePotion hide the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Behaviour;

namespace Collectables.Potions
{
    public class GoldMagnetPotion : Potion
    {
        public string DisplayName = "Gold Magnet";
        public Sprite Sprite;
        public float MoveSpeed = 20f;
        public float Radius = 10f;
        
        private float _ActiveUntil;
        public LayerMask GoldLayerMask;

        private Collider2D[] CollidersInRange;
        private IInterceptor Interceptor;
        /// <summary>
        /// Ids of colliders already handled in the current run. The list is created on first use
        /// and dropped when the run ends.
        /// </summary>
        private List<int> _InterceptorsActivated;
        private List<int> InterceptorsActivated
        {
            get { if (null == _InterceptorsActivated) _InterceptorsActivated = new List<int>(); return _InterceptorsActivated; }
        }

        public override string GetDisplayName()
        {
            return DisplayName;
        }

        public override Sprite GetSprite()
        {
            return Sprite;
        }

        public override bool IsActive()
        {
            return Active;
        }

        public override float GetDuration()
        {
            return Duration;
        }

        public float ActiveUntil
        {
            get { return _ActiveUntil; }
        }

        public override void ApplyTo(Player Player)
        {
            // A call while the magnet is running is ignored, so the end time is not pushed back.
            if (Active)
            {
                return;
            }

            StartCoroutine(RunGoldMagnet(Player.MyTransform));
        }

        protected override void TryDisablePotion()
        {
            if (AudioFinished && AnimationFinished && !Active)
            {
                gameObject.SetActive(false);
            }
        }

        private IEnumerator RunGoldMagnet(Transform Target)
        {
            Active = true;
            // ActiveUntil returns this end time. For example, Time.time 12 with Duration 10 keeps
            // the magnet running through time 22.
            _ActiveUntil = Time.time + Duration;
            RaiseEvent(EventManager.Events.PotionApplied, this);

            while (Time.time <= ActiveUntil)
            {
                CollidersInRange = Physics2D.OverlapCircleAll(Target.position, Radius, GoldLayerMask);

                foreach (Collider2D Collider in CollidersInRange)
                {
                    if (!InterceptorsActivated.Contains(Collider.GetInstanceID()))
                    {
                        InterceptorsActivated.Add(Collider.GetInstanceID());
                        Interceptor = Collider.gameObject.GetComponentOfType<IInterceptor>();
                        // Gold that is already flying or already at its target is left alone, but
                        // its id still stays recorded.
                        if (Interceptor != null && !Interceptor.IsIntercepting() && !Interceptor.ReachedTarget())
                        {
                            Interceptor.Intercept(Target, MoveSpeed);
                        }
                        // Waits one fixed step per newly handled collider, so the work of many new
                        // colliders is spread over several steps.
                        yield return new WaitForFixedUpdate();
                    }
                }

                yield return new WaitForFixedUpdate();
            }

            CollidersInRange = null;
            _InterceptorsActivated = null;
            Interceptor = null;
            Active = false;
        }
    }
}
