/*
 * Deals fatal burn damage when a player trigger collider enters, without checking the player's
 * health first.
 */
using UnityEngine;

namespace Obstacles.Fire
{
    public class Trigger : ExtendedBehaviour
    {
        public void OnTriggerEnter2D(Collider2D Other)
        {
            if (Other.isTrigger && Other.gameObject.CompareTag(GameConstants.TagPlayer))
            {
                Player.ReceiveDamage(this, new FatalDamage(Damage.Type.Burn));
            }
        }
    }
}
