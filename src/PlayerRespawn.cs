/*
 * A checkpoint. The first time the player touches it, it becomes the player's respawn point,
 * raises RespawnCollected and plays its sound.
 */
using UnityEngine;

public class PlayerRespawn : ExtendedBehaviour
{
    bool Collected;

    public void OnTriggerEnter2D(Collider2D Other)
    {
        if(!Collected && Other.isTrigger && Other.gameObject.CompareTag(GameConstants.TagPlayer))
        {
            Player.RespawnPoint = this;
            Collected = true;
            RaiseEvent(EventManager.Events.RespawnCollected, this);
            MyAudioSource.Play();
        }
    }
}
