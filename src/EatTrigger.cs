/*
 * Eats the player. The first time a player trigger collider enters, it plays its sound, fires the
 * Eat animation on itself and its first child, and deals fatal eat damage. It ignores further
 * contact until PlayerInitializeComplete resets its animation and rearms it.
 */
using UnityEngine;

public class EatTrigger : EventListener
{
    private bool IsActive;

    public void OnTriggerEnter2D(Collider2D Other)
    {
        if (!IsActive && Other.isTrigger && Other.gameObject.CompareTag(GameConstants.TagPlayer))
        {
            IsActive = true;
            MyAudioSource.Play();
            MyAnimator.SetTrigger(GameConstants.Animations.Triggers.Eat);
            MyTransform.GetChild(0).GetComponent<Animator>().SetTrigger(GameConstants.Animations.Triggers.Eat);
            Player.ReceiveDamage(this, new FatalDamage(Damage.Type.Eat));
        }
    }

    public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null)
    {
        if (TypeOfEvent == EventManager.Events.PlayerInitializeComplete)
        {
            MyAnimator.SetTrigger(GameConstants.Animations.Triggers.Reset);
            IsActive = false;
        }
    }
}
