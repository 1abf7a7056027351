/*
 * Reacts to the player stepping on it. On enter it plays its sound and sets the SteppedOn animator
 * flag, and on exit it clears the flag.
 */
using UnityEngine;

public class StepOnTrigger : ExtendedBehaviour
{

    public void OnTriggerEnter2D(Collider2D Other)
    {
        if (Other.isTrigger && Other.gameObject.CompareTag(GameConstants.TagPlayer))
        {
            MyAudioSource.Play();
            MyAnimator.SetBool(GameConstants.Animations.Triggers.SteppedOn, true);
        }
    }

    public void OnTriggerExit2D(Collider2D Other)
    {
        if (Other.isTrigger && Other.gameObject.CompareTag(GameConstants.TagPlayer))
        {
            MyAnimator.SetBool(GameConstants.Animations.Triggers.SteppedOn, false);
        }
    }
}
