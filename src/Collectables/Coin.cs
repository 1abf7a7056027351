/*
 * Awards a coin's value to the player on trigger contact, then plays a collect animation and a
 * sound, and deactivates the object once both have finished. An interceptor can pull the coin
 * toward a target until it is collected. While a DoubleScore event is in force, active uncollected
 * coins are worth twice as much and tinted, and they revert after the event's duration.
 */
namespace Collectables
{
    using System.Collections;
    using UnityEngine;

    public class Coin : EventListener, Behaviour.IInterceptor
    {
	public int Value = 1;

	public bool Collected = false;

	/// <summary>
	/// Each collect coroutine sets one of the first two flags, and the coin is only deactivated
	/// when both are true.
	/// </summary>
	private bool AnimationFinished = false,
		     AudioFinished = false,
		     Intercepting = false;

	public float CollectClipLength = 2.0f;

	private Color DoubleScoreColor = new Color32(145, 0, 186, 255),
		      DefaultColor     = new Color32(255, 255, 255, 255);

	private SpriteRenderer Renderer;

	public override void Awake()
	{
	    base.Awake();

	    Renderer = gameObject.GetComponentInChildren<SpriteRenderer>();
	}

	public void OnTriggerEnter2D(Collider2D Other)
	{
	    // Collected makes this fire only once, and only trigger colliders on a player-tagged
	    // object count.
	    if (!Collected && 
		null != Player &&
		Other.isTrigger &&
		Other.gameObject.CompareTag(GameConstants.TagPlayer))
	    {
		Player.AddCoins(Value);

		Collected = true;

		RaiseEvent(EventManager.Events.CoinCollected, Value);

		StartCoroutine(PlayAnimation());
		StartCoroutine(PlayAudio());
	    }
	}

	public void Intercept(Transform Target, float Speed)
	{
	    if (!Collected)
	    {
		Intercepting = true;

		StartCoroutine(MoveToTarget(Target, Speed));
	    }
	}

	public bool IsIntercepting()
	{
	    return Intercepting;
	}

	public bool ReachedTarget()
	{
	    // True once a coin that Intercept was pulling has been collected.
	    return (Collected && Intercepting);
	}

	private IEnumerator MoveToTarget(Transform Target, float Speed)
	{
	    // The loop ends as soon as the coin is collected, for example when the pull carries it
	    // into the player's trigger.
	    while (!Collected)
	    {
		MyTransform.position = Vector2.MoveTowards(MyTransform.position, Target.position, Speed * Time.deltaTime);

		yield return null;
	    }
	}

	private void TryDisablecoin()
	{
	    if (AudioFinished && AnimationFinished)
	    {
		gameObject.SetActive(false);
	    }
	}

	protected virtual IEnumerator PlayAnimation()
	{
	    MyAnimator.SetTrigger(GameConstants.Animations.Triggers.Collect);

	    yield return new WaitForSeconds(CollectClipLength);

	    // Hides the animator's object at once, while the sound may still be playing.
	    MyAnimator.gameObject.SetActive(false);

	    AnimationFinished = true;
	    
	    TryDisablecoin();
	}

	protected virtual IEnumerator PlayAudio()
	{
	    MyAudioSource.Play();

	    yield return new WaitForSeconds(MyAudioSource.clip.length);

	    AudioFinished = true;

	    TryDisablecoin();
	}

	private void OnDoubleScoreStart()
	{
	    Value *= 2;
	    Renderer.color = DoubleScoreColor;
	}

	private void OnDoubleScoreEnd()
	{
	    Value /= 2;
	    Renderer.color = DefaultColor;
	}

	private IEnumerator WaitForEnd(float Duration)
	{
	    yield return new WaitForSeconds(Duration);

	    OnDoubleScoreEnd();
	}

	public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null)
	{
	    if (TypeOfEvent == EventManager.Events.DoubleScore &&
		gameObject.activeSelf &&
		!Collected)
	    {
		OnDoubleScoreStart();

		// Param must be a boxed float duration. When it runs out, Value is halved again, for
		// example 1 → 2 → 1.
		StartCoroutine(WaitForEnd((float)Param));
	    }
	}
    }
}
