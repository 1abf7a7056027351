/*
 * Defines a potion that, when collected, broadcasts a DoubleScore event carrying its duration,
 * which coins use to double their value for that time. It stays enabled after its collect effects
 * finish for as long as Active is set.
 */
using UnityEngine;

namespace Collectables.Potions
{
    public class DoubleScorePotion : Potion
    {
	private float _ActiveUntil = 0.0f;

	public Sprite	Sprite;

	public string DisplayName = "Double score!";

	public override string GetDisplayName()
	{
	    return DisplayName;
	}

	public override Sprite GetSprite()
	{
	    return Sprite;
	}

	public override bool IsActive()
	{
	    return Active;
	}

	public override float GetDuration()
	{
	    return Duration;
	}

	public float ActiveUntil
	{
	    get { return _ActiveUntil; }
	}

	public override void ApplyTo(Player Player)
	{
	    if (Active) return;

	    // The duration is boxed as a float, which Coin.OnEvent casts back.
	    RaiseEvent(EventManager.Events.DoubleScore, GetDuration());
	}

	protected override void TryDisablePotion()
	{
	    // Adds !Active to the base check, so an active potion keeps its object enabled.
	    if (AudioFinished && AnimationFinished && !Active)
	    {
		gameObject.SetActive(false);
	    }
	}
    }
}
