/*
 * When the loaded level may be activated, plays the Show animation, makes the button clickable and
 * adds a click listener that tells the game manager to allow scene activation.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Custom.UI
{
    [RequireComponent(typeof(Button))]
    public class LevelActivationButton : ExtendedBehaviour
    {
        public void OnActivationAllowed()
        {
            MyAnimator.SetTrigger(GameConstants.Animations.Triggers.Show);
            Button MyButton = GetComponent<Button>();
            MyButton.interactable = true;
            MyButton.onClick.AddListener(() => {
                GameManager.GetInstance().AllowSceneActivation = true;
            });
        }
    }
}
