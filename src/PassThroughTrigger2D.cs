/*
 * Base for triggers that act when the player crosses them. On enter it records which side the
 * player was on. On exit it calls OnPassThrough2D only if the player is now on the other side.
 */
using UnityEngine;

public abstract class PassThroughTrigger2D : EventListener
{
    protected bool IsLeftOnEnter = true;

    public void OnTriggerEnter2D(Collider2D Other)
    {
        if (Other.isTrigger && Other.gameObject.CompareTag(GameConstants.TagPlayer))
        {
            IsLeftOnEnter = IsLeft(Player.MyTransform);
        }
    }

    public void OnTriggerExit2D(Collider2D Other)
    {
        // Exits reported for inactive or disabled colliders are ignored.
        if (Other.isActiveAndEnabled && Other.isTrigger && Other.gameObject.CompareTag(GameConstants.TagPlayer))
        {
            var IsLeftOnExit = IsLeft(Player.MyTransform);

            if ((IsLeftOnEnter && !IsLeftOnExit) || (!IsLeftOnEnter && IsLeftOnExit))
            {
                OnPassThrough2D(Other);
            }
        }
    }

    private bool IsLeft(Transform Other)
    {
        // True when the player's x is smaller than this object's; at equal x the player counts as
        // right.
        return MyTransform.position.x > Other.position.x ? true : false;
    }

    public abstract void OnPassThrough2D(Collider2D Other);

    public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null)
    {
    }
}
