// Stand-in for the TouchScript touch gesture library: Gesture components (FlickGesture,
// TapGesture) that each recognize a stroke drawn by the host (TouchHost.Stroke) or not.
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
	/// <summary>
	/// A gesture component; only an enabled one on an active object sees strokes.
	/// </summary>
	public abstract class Gesture : MonoBehaviour
	{
		/// <summary>
		/// Where the last recognized stroke ended, in screen pixels.
		/// </summary>
		public Vector2 ScreenPosition { get; protected set; }

		/// <summary>
		/// Recognizes the stroke or not; true when it did (and raised its event).
		/// </summary>
		internal abstract bool Recognize(Vector2 From, Vector2 To, float Duration);
	}

	/// <summary>
	/// A fast, long enough stroke in a direction that Direction accepts.
	/// </summary>
	public class FlickGesture : Gesture
	{
		public enum GestureDirection
		{
			Any,
			Horizontal,
			Vertical
		}

		/// <summary>
		/// The direction this gesture accepts.
		/// </summary>
		public GestureDirection Direction = GestureDirection.Any;

		/// <summary>
		/// The shortest stroke that is a flick, in screen pixels.
		/// </summary>
		public float MinDistance = 50f;

		/// <summary>
		/// The longest a flick may take, in seconds.
		/// </summary>
		public float FlickTime = 0.5f;

		/// <summary>
		/// The last flick, from its start to its end, in screen pixels.
		/// </summary>
		public Vector2 ScreenFlickVector { get; private set; }

		public event EventHandler<EventArgs> Flicked;

		internal override bool Recognize(Vector2 From, Vector2 To, float Duration)
		{
			Vector2 Stroke = To - From;

			if (Stroke.magnitude < MinDistance || Duration > FlickTime)
			{
				return false;
			}

			bool IsHorizontal = Mathf.Abs(Stroke.x) > Mathf.Abs(Stroke.y);
			if ((Direction == GestureDirection.Horizontal && !IsHorizontal) || (Direction == GestureDirection.Vertical && IsHorizontal))
			{
				return false;
			}

			ScreenPosition = To;
			ScreenFlickVector = Stroke;

			if (Flicked != null)
			{
				Flicked(this, EventArgs.Empty);
			}
			return true;
		}
	}

	/// <summary>
	/// A short, quick touch.
	/// </summary>
	public class TapGesture : Gesture
	{
		/// <summary>
		/// The farthest the touch may move and still be a tap, in screen pixels.
		/// </summary>
		public float DistanceLimit = 10f;

		/// <summary>
		/// The longest a tap may take, in seconds.
		/// </summary>
		public float TimeLimit = 0.3f;

		public event EventHandler<EventArgs> Tapped;

		internal override bool Recognize(Vector2 From, Vector2 To, float Duration)
		{
			if ((To - From).magnitude > DistanceLimit || Duration > TimeLimit)
			{
				return false;
			}

			ScreenPosition = To;

			if (Tapped != null)
			{
				Tapped(this, EventArgs.Empty);
			}
			return true;
		}
	}
}
