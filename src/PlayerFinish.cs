/*
 * Completes the level when a player trigger collider enters.
 */
using UnityEngine;

public class PlayerFinish : ExtendedBehaviour
{
    public void OnTriggerEnter2D(Collider2D Other)
    {
        if (Other.isTrigger && Other.gameObject.CompareTag(GameConstants.TagPlayer))
        {
            GameManager.LevelComplete();
        }
    }
}
