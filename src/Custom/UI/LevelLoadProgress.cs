/*
 * Mirrors level loading on a slider: each progress update sets the slider value, and the slider
 * hides with its animation once activation is allowed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Custom.UI
{
    [RequireComponent(typeof(Slider))]
    public class LevelLoadProgress : ExtendedBehaviour
    {
        public void OnProgressUpdate(float Value)
        {
            GetComponent<Slider>().value = Value;
        }
        public void OnActivationAllowed()
        {
            MyAnimator.SetTrigger(GameConstants.Animations.Triggers.Hide);
        }
    }
}
