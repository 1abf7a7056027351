/*
 * Gives the Image a sprite chosen at random from Images when the object wakes. If the array is
 * empty, the existing sprite stays.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Interface.Miscellaneous
{
    [RequireComponent(typeof(Image))]
	public class ImagePicker : GUIBehaviour
    {
        public Sprite[] Images;

		public override void Awake()
        {
            base.Awake();

            if ( Images.Length > 0 )
            {
                // The integer overload of Random.Range excludes the upper bound, so the index runs
                // from 0 to Length - 1.
                int Number = Random.Range(0, Images.Length);
                GetComponent<Image>().sprite = Images[Number];
            }
        }
	}
}
