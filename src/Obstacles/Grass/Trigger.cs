/*
 * When a player trigger collider enters, it moves the player to the child named Destination, puts
 * the player's rigidbody to sleep and deals fatal damage.
 */
using UnityEngine;

namespace Obstacles.Grass
{
    public class Trigger : ExtendedBehaviour
    {
        public void OnTriggerEnter2D(Collider2D Other)
        {
            if (Other.isTrigger && Other.gameObject.CompareTag(GameConstants.TagPlayer))
            {
                Player.gameObject.transform.position = MyTransform.FindChild("Destination").transform.position;
                Player.MyRigidbody2D.Sleep();

                Player.ReceiveDamage(this, new FatalDamage());
            }
        }
    }
}
