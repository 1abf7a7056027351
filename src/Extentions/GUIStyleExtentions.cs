/*
 * Resizes a GUIStyle's font one step per frame until the content just fits a rectangle. The string
 * overload wraps the text in a GUIContent and hands it to the GUIContent overload, which must be
 * run as a coroutine, since nothing changes until it is iterated. The result is left in
 * FontStyle.fontSize.
 */
namespace Extentions
{

	using System.Collections;
	using UnityEngine;

	public static class GUIStyleExtentions
	{
		/// <summary>
		/// The search direction: Init only on the first pass, then fixed to Upscale or Downscale
		/// for the rest of the loop.
		/// </summary>
		private enum TypeOfOperation
		{
			Init,
			Upscale,
			Downscale
		}

		public static IEnumerator FitText (this GUIStyle FontStyle, string Content, Rect ContentRect)
		{
			return FitText (FontStyle, new GUIContent (Content, string.Empty), ContentRect);
		}
		public static IEnumerator FitText (this GUIStyle FontStyle, GUIContent Content, Rect ContentRect)
		{
			bool HasImage = false;
			Texture Image = null;
			int StartFontSize = 0;
			Vector2 StartImageSize = new Vector2(0 ,0);
			Vector2 ScaledImageSize = new Vector2(0, 0);

			if (null != Content.image)
			{
				HasImage = true;

				StartFontSize = FontStyle.fontSize;
				StartImageSize = new Vector2(Content.image.width, Content.image.height);

				Image = Content.image;

				// The image is taken off while measuring, so CalcSize sees only text; the caller's
				// GUIContent has no image until the loop finishes and puts it back.
				Content.image = null;
			}

			bool Fit = false;
			TypeOfOperation TypeOfResize = TypeOfOperation.Init;
			while (false == Fit)
			{
				Vector2 TextSize = FontStyle.CalcSize(Content);
				
				// The image is counted at every size, scaled along with the font.
				if (HasImage)
				{
					// Example: StartFontSize 20, image 40x40 and fontSize now 10 give Scale 0.5,
					// so 20 is added to both the width and the height.
					float Scale = (float) FontStyle.fontSize / StartFontSize;
					ScaledImageSize = StartImageSize * Scale; 
					TextSize += ScaledImageSize;
				}
				
				if (TextSize.x <= ContentRect.width && TextSize.y <= ContentRect.height)
				{
					Fit = true;
				}
				
				if (TypeOfResize == TypeOfOperation.Init)
				{
					TypeOfResize = (true == Fit) ? TypeOfOperation.Upscale : TypeOfOperation.Downscale;
				}
				// Upscale grows one point per pass while the content fits, then steps back one at
				// the first overflow and stops. If the widths were 80, 88, 96 and 104 at sizes 10
				// to 13 in a 100-wide rect, it ends at 12.
				if (TypeOfResize == TypeOfOperation.Upscale)
				{
					if (false == Fit)
					{
						FontStyle.fontSize--;
						
						Fit = true;
					}
					else
					{
						FontStyle.fontSize++;
						
						Fit = false;
					}
					
				}
				else if (TypeOfResize == TypeOfOperation.Downscale && false == Fit)
				{
					// Shrinking steps down until the first size that fits.
					FontStyle.fontSize--;
				}

				yield return null;
			}

			if (HasImage)
			{
				Content.image = Image;
			}

			yield break;
		}
	}
}
