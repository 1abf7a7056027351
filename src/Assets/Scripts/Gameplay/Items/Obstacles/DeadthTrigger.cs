/*
 * Kills the player on contact. When a player-tagged trigger collider enters and the player's
 * health is still above zero, it deals fatal damage.
 */
using UnityEngine;

namespace Assets.Scripts.Gameplay.Items.Obstacles
{
    public class DeadthTrigger : ExtendedBehaviour
    {
        public void OnTriggerEnter2D(Collider2D Other)
        {
            if (Other.isTrigger && Other.gameObject.CompareTag(GameConstants.TagPlayer))
            {
                if (Player.Health > 0)
                {
                    Player.ReceiveDamage(this, new FatalDamage());
                }
            }
        }
    }
}
