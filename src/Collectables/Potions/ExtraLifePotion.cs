/*
 * A potion that grants an extra life. ApplyTo adds one to the player's Lives unless the potion is
 * marked active. The object hides itself once its audio and animation have finished and it is not
 * active.
 */
using UnityEngine;

namespace Collectables.Potions
{
    public class ExtraLifePotion : Potion
    {
        /// <summary>
        /// Returned unchanged by GetDisplayName.
        /// </summary>
        public string DisplayName = "Extra Life!";
        public Sprite Sprite;

        private float _ActiveUntil;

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
            if (Active)
            {
                return;
            }
            else
            {
                Player.Lives++;
            }
        }

        protected override void TryDisablePotion()
        {
            if (AudioFinished && AnimationFinished && !Active)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
