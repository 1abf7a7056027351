/*
 * Drowns the player. When a player trigger collider enters while health is above zero, it deals
 * fatal damage and emits bubble particles at the player's position. The bubble emitter is created
 * from the prefab on first use and destroyed on Respawn, so each death after a respawn gets a new
 * one.
 */
using UnityEngine;

namespace Obstacles.Water
{
    public class Trigger : EventListener
    {
        public GameObject BubblesPrefab;

        private ParticleEmitter _BubblesParticalSystem;
        private ParticleEmitter BubblesParticalSystem
        {
            get
            {
                if (null == _BubblesParticalSystem)
                {
                    _BubblesParticalSystem = Instantiate(BubblesPrefab)
                        .GetComponent<ParticleEmitter>();
                }

                return _BubblesParticalSystem;
            }
        }

        public void OnTriggerEnter2D(Collider2D Other)
        {
            if (Player.Health > 0f && Other.isTrigger && Other.gameObject.CompareTag(GameConstants.TagPlayer))
            {
                Player.ReceiveDamage(this, new FatalDamage());
                BubblesParticalSystem.transform.position = Player.transform.position;
                // Random.Range with integer bounds excludes the maximum, so this emits 1 or 2
                // particles.
                BubblesParticalSystem.Emit(Random.Range(1, 3));
            }
        }

        public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null)
        {
            if (TypeOfEvent == EventManager.Events.Respawn && null != _BubblesParticalSystem)
            {
                Destroy(_BubblesParticalSystem.gameObject);
                _BubblesParticalSystem = null;
            }
        }
    }
}
