// Stand-in for the TouchScript touch gesture library: the host's side, which draws a stroke on
// the screen for every gesture to recognize or not.
using System.Collections.Generic;
using TouchScript.Gestures;
using UnityEngine;

namespace TouchScript
{
	public static class TouchHost
	{
		/// <summary>
		/// A touch from From to To (screen pixels) that lasts Duration seconds. Every enabled
		/// gesture on an active object recognizes it or not; returns how many did.
		/// </summary>
		public static int Stroke(Vector2 From, Vector2 To, float Duration)
		{
			// Gestures that a handler disables before their turn no longer see the stroke.
			List<Gesture> Gestures = new List<Gesture>(Object.FindObjectsOfType<Gesture>());
			int Recognized = 0;

			foreach (Gesture Gesture in Gestures)
			{
				if (Gesture != null && Gesture.isActiveAndEnabled && Gesture.Recognize(From, To, Duration))
				{
					Recognized++;
				}
			}
			return Recognized;
		}

		/// <summary>
		/// A tap at Position.
		/// </summary>
		public static int Tap(Vector2 Position)
		{
			return Stroke(Position, Position, 0.1f);
		}
	}
}
