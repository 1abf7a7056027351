// Stand-in for the iTween tween library: ValueTo, MoveTo and Stop with the arguments the project
// passes. Each tween is a hidden runner component on the target that advances in Update.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class iTween
{
	/// <summary>
	/// Tweens a float from "from" to "to" over "time" seconds (1 when not given) and sends the
	/// current value as a float to the method named by "onupdate" on the target each frame; the
	/// last value sent is "to". "ignoretimescale" runs it on unscaled time.
	/// </summary>
	public static void ValueTo(GameObject Target, Hashtable Args)
	{
		if (Target == null || Args == null)
		{
			return;
		}

		Runner Tween = Target.AddComponent<Runner>();
		Tween.Kind = Runner.Kinds.Value;
		Tween.From = ToFloat(Args, "from", 0f);
		Tween.To = ToFloat(Args, "to", 0f);
		Tween.OnUpdate = Args.ContainsKey("onupdate") ? Convert.ToString(Args["onupdate"]) : null;
		ReadCommon(Tween, Args);
	}

	/// <summary>
	/// Moves the target along "path" (Transform[]: their positions are read when the tween starts,
	/// and the target first travels from where it is to the first point) or to "position"
	/// (Vector3), over "time" seconds after "delay", with "easetype" and "looptype". A new move on
	/// the same object replaces the one running there.
	/// </summary>
	public static void MoveTo(GameObject Target, Hashtable Args)
	{
		if (Target == null || Args == null)
		{
			return;
		}

		foreach (Runner Other in Target.GetComponents<Runner>())
		{
			if (Other.Kind == Runner.Kinds.Move)
			{
				Other.Halt();
			}
		}

		Runner Tween = Target.AddComponent<Runner>();
		Tween.Kind = Runner.Kinds.Move;

		if (Args.ContainsKey("path"))
		{
			Tween.PathTransforms = (Transform[])Args["path"];
		}
		else
		{
			Tween.PathPoints = new Vector3[] { (Vector3)Args["position"] };
		}

		ReadCommon(Tween, Args);
	}

	/// <summary>
	/// Stops every tween on the object (not on its children).
	/// </summary>
	public static void Stop(GameObject Target)
	{
		if (Target == null)
		{
			return;
		}

		foreach (Runner Tween in Target.GetComponents<Runner>())
		{
			Tween.Halt();
		}
	}

	private static void ReadCommon(Runner Tween, Hashtable Args)
	{
		Tween.Duration = ToFloat(Args, "time", 1f);
		Tween.Delay = ToFloat(Args, "delay", 0f);
		Tween.IgnoreTimeScale = Args.ContainsKey("ignoretimescale") && Convert.ToBoolean(Args["ignoretimescale"]);
		Tween.Ease = Args.ContainsKey("easetype") ? ParseEase(Args["easetype"]) : Runner.Eases.EaseOutExpo;
		Tween.Loop = Args.ContainsKey("looptype") ? ParseLoop(Args["looptype"]) : Runner.Loops.None;
		Tween.Waiting = Tween.Delay;
	}

	private static float ToFloat(Hashtable Args, string Key, float Default)
	{
		if (!Args.ContainsKey(Key) || Args[Key] == null)
		{
			return Default;
		}
		return Convert.ToSingle(Args[Key]);
	}

	private static Runner.Eases ParseEase(object Value)
	{
		string Name = Convert.ToString(Value);
		switch (Name)
		{
		case "linear":
			return Runner.Eases.Linear;
		case "easeInOutSine":
			return Runner.Eases.EaseInOutSine;
		case "easeOutExpo":
			return Runner.Eases.EaseOutExpo;
		}
		throw new ArgumentException("iTween: unknown easetype \"" + Name + "\".");
	}

	private static Runner.Loops ParseLoop(object Value)
	{
		string Name = Convert.ToString(Value);
		switch (Name)
		{
		case "none":
			return Runner.Loops.None;
		case "loop":
			return Runner.Loops.Loop;
		case "pingPong":
			return Runner.Loops.PingPong;
		}
		throw new ArgumentException("iTween: unknown looptype \"" + Name + "\".");
	}

	/// <summary>
	/// One running tween, added to the target by ValueTo or MoveTo.
	/// </summary>
	public sealed class Runner : MonoBehaviour
	{
		public enum Kinds { Value, Move }
		public enum Eases { Linear, EaseInOutSine, EaseOutExpo }
		public enum Loops { None, Loop, PingPong }

		internal Kinds Kind;
		internal Eases Ease;
		internal Loops Loop;
		internal float From, To, Duration, Delay, Waiting;
		internal bool IgnoreTimeScale;
		internal string OnUpdate;
		internal Transform[] PathTransforms;
		internal Vector3[] PathPoints;

		private bool Started, Reverse, Stopped;
		private float Elapsed;
		private float[] Lengths;
		private float TotalLength;

		/// <summary>
		/// Ends the tween where it is.
		/// </summary>
		internal void Halt()
		{
			if (Stopped)
			{
				return;
			}
			Stopped = true;
			enabled = false;
			Destroy(this);
		}

		public void Update()
		{
			if (Stopped)
			{
				return;
			}

			float Delta = IgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;

			if (Waiting > 0f)
			{
				Waiting -= Delta;
				if (Waiting > 0f)
				{
					return;
				}
				// The part of the frame left after the delay counts for the tween.
				Delta = -Waiting;
				Waiting = 0f;
			}

			if (!Started)
			{
				Begin();
			}

			Elapsed += Delta;

			if (Duration <= 0f || Elapsed >= Duration)
			{
				Apply(1f);
				Complete();
			}
			else
			{
				Apply(Elapsed / Duration);
			}
		}

		private void Begin()
		{
			Started = true;
			Elapsed = 0f;

			if (Kind == Kinds.Move)
			{
				List<Vector3> Points = new List<Vector3>();
				if (PathTransforms != null)
				{
					foreach (Transform Point in PathTransforms)
					{
						Points.Add(Point.position);
					}
				}
				else
				{
					Points.AddRange(PathPoints);
				}

				// The target first travels from where it is to the first point of the path.
				Vector3 Current = transform.position;
				if (Points.Count == 0 || Points[0] != Current)
				{
					Points.Insert(0, Current);
				}

				PathPoints = Points.ToArray();
				Lengths = new float[PathPoints.Length];
				TotalLength = 0f;
				for (int i = 1; i < PathPoints.Length; i++)
				{
					Lengths[i] = (PathPoints[i] - PathPoints[i - 1]).magnitude;
					TotalLength += Lengths[i];
				}
			}
		}

		private void Complete()
		{
			if (Loop == Loops.None)
			{
				Halt();
				return;
			}

			// Each new round waits for the delay again: a loop back at its start, a ping-pong where
			// it turned.
			if (Loop == Loops.PingPong)
			{
				Reverse = !Reverse;
			}
			else
			{
				Apply(0f);
			}
			Elapsed = 0f;
			Waiting = Delay;
		}

		private void Apply(float Percentage)
		{
			float Eased = Evaluate(Reverse ? 1f - Percentage : Percentage);

			if (Kind == Kinds.Value)
			{
				float Value = From + (To - From) * Eased;
				if (!string.IsNullOrEmpty(OnUpdate))
				{
					gameObject.SendMessage(OnUpdate, Value);
				}
			}
			else
			{
				transform.position = PointAt(Eased);
			}
		}

		private float Evaluate(float T)
		{
			switch (Ease)
			{
			case Eases.EaseInOutSine:
				return -0.5f * ((float)Math.Cos(Math.PI * T) - 1f);
			case Eases.EaseOutExpo:
				return T >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * T);
			}
			return T;
		}

		/// <summary>
		/// The point at that share of the path's length, point to point.
		/// </summary>
		private Vector3 PointAt(float Share)
		{
			if (PathPoints.Length == 1 || TotalLength <= 0f)
			{
				return PathPoints[PathPoints.Length - 1];
			}
			if (Share <= 0f)
			{
				return PathPoints[0];
			}
			if (Share >= 1f)
			{
				return PathPoints[PathPoints.Length - 1];
			}

			float Distance = Share * TotalLength;
			for (int i = 1; i < PathPoints.Length; i++)
			{
				if (Distance <= Lengths[i] || i == PathPoints.Length - 1)
				{
					float T = Lengths[i] > 0f ? Distance / Lengths[i] : 1f;
					return Vector3.Lerp(PathPoints[i - 1], PathPoints[i], T);
				}
				Distance -= Lengths[i];
			}
			return PathPoints[PathPoints.Length - 1];
		}
	}
}
