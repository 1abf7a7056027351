/*
 * A potion that adds play time. ApplyTo raises an AddTime event carrying the potion's Duration
 * unless the potion is marked active. The object hides itself once its audio and animation have
 * finished and it is not active.
 */
using UnityEngine;

namespace Collectables.Potions
{
    public class ExtraTimePotion : Potion
    {
        /// <summary>
        /// Format string filled in with GetDuration. A Duration of 5 shows as "+5 seconds!".
        /// </summary>
        public string DisplayName = "+{0} seconds!";
        public Sprite Sprite;

        private float _ActiveUntil;

        public override string GetDisplayName()
        {
            return string.Format(DisplayName, GetDuration());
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
                RaiseEvent(EventManager.Events.AddTime, GetDuration());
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
