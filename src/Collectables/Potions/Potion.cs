/*
 * Base for collectable potions. On player contact it marks itself collected, announces the pickup
 * and a notification, starts the collect animation and sound, and applies its effect to the
 * player. Subclasses supply the name, sprite, duration and effect. The object is deactivated only
 * after both coroutines report completion through TryDisablePotion.
 */
using System.Collections;
using UnityEngine;

namespace Collectables.Potions
{
    public abstract class Potion : ExtendedBehaviour
    {
	public bool Collected = false;

	protected bool Active = false,
		       AnimationFinished = false,
		       AudioFinished = false;

	public float CollectClipLength = 2.0f,
		     Duration = 0.0f;

	private float AudioClipLength = 0.0f;

	public abstract string GetDisplayName();
	public abstract Sprite GetSprite();
	public abstract bool IsActive();
	public abstract float GetDuration();
	public abstract void ApplyTo(Player Player);

	public override void Awake()
	{
	    base.Awake();

	    // Caches the clip length here, so MyAudioSource needs a clip before Awake runs.
	    AudioClipLength = MyAudioSource.clip.length;
	}

	public virtual void OnTriggerEnter2D(Collider2D Other)
	{
	    if (!Collected && 
		null != Player &&
		Other.isTrigger &&
		Other.gameObject.CompareTag(GameConstants.TagPlayer))
	    {
		Collected = true;

		// The potion passes itself as the parameter, and the notification shows its name for
		// GetDuration seconds.
		RaiseEvent(EventManager.Events.PotionCollected, this);
		RaiseEvent(EventManager.Events.DisplayNotification, new GUI_Notification.Notification() { MaxTime = GetDuration(), Text = GetDisplayName() });

		StartCoroutine(PlayAnimation());
		StartCoroutine(PlayAudio());

		// Applies the effect right after the coroutines are started, before the short delays
		// inside them have elapsed.
		ApplyTo(Player);
	    }
	}

	protected virtual void TryDisablePotion()
	{
	    if (AudioFinished && AnimationFinished)
	    {
		gameObject.SetActive(false);
	    }
	}

	protected virtual IEnumerator PlayAnimation()
	{
	    // The 0.1 s and 0.05 s delays let the sound begin slightly before the animation trigger
	    // fires.
	    yield return new WaitForSeconds(0.1f);

	    MyAnimator.SetTrigger(GameConstants.Animations.Triggers.Collect);

	    yield return new WaitForSeconds(CollectClipLength);

	    MyAnimator.gameObject.SetActive(false);

	    AnimationFinished = true;
	    
	    TryDisablePotion();
	}

	protected virtual IEnumerator PlayAudio()
	{
	    yield return new WaitForSeconds(0.05f);
	    
	    MyAudioSource.Play();

	    yield return new WaitForSeconds(AudioClipLength);

	    AudioFinished = true;

	    TryDisablePotion();
	}
    }
}
