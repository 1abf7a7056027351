// Stand-in for the Unity engine: coroutines and what they wait for. A coroutine runs at once to
// its first yield and ends when its object is deactivated or destroyed.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float Seconds;

		public WaitForSeconds(float Seconds)
		{
			this.Seconds = Seconds;
		}
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public sealed class AsyncOperation : YieldInstruction
	{
		internal int Level;

		/// <summary>
		/// These are public fields that any caller can set, while Unity exposes progress and isDone
		/// as read-only properties.
		/// </summary>
		public float progress;
		public bool isDone;
		public bool allowSceneActivation = true;
	}

	public sealed class Coroutine : YieldInstruction
	{
		private static List<Coroutine> Running = new List<Coroutine>();

		internal MonoBehaviour Owner;
		internal IEnumerator Routine;
		internal string MethodName;
		internal bool Done;

		private object Waiting;
		private float ResumeAt;
		private int StepFrame;
		private int StepFixed;

		internal static Coroutine Begin(MonoBehaviour Owner, IEnumerator Routine, string MethodName)
		{
			if (null == Routine || !Owner.gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + Owner.name + "' is inactive");
				return null;
			}
			Coroutine Made = new Coroutine();
			Made.Owner = Owner;
			Made.Routine = Routine;
			Made.MethodName = MethodName;
			Owner.Routines.Add(Made);
			Running.Add(Made);
			Made.Step();
			return Made;
		}

		internal void Finish()
		{
			Done = true;
			Running.Remove(this);
			Owner.Routines.Remove(this);
		}

		private void Step()
		{
			StepFrame = Engine.FrameCount;
			StepFixed = Engine.FixedStepCount;
			bool More;
			try
			{
				More = Routine.MoveNext();
			}
			catch (Exception Failure)
			{
				Engine.Report(Failure);
				More = false;
			}
			if (Done)
			{
				return;
			}
			if (!More)
			{
				Finish();
				return;
			}
			Waiting = Routine.Current;
			if (Waiting is IEnumerator)
			{
				Waiting = Begin(Owner, (IEnumerator)Waiting, null);
			}
			else if (Waiting is WaitForSeconds)
			{
				ResumeAt = Time.time + ((WaitForSeconds)Waiting).Seconds;
			}
		}

		private bool Ready(bool FixedStep)
		{
			if (Waiting is WaitForFixedUpdate)
			{
				return FixedStep && Engine.FixedStepCount > StepFixed;
			}
			if (FixedStep || StepFrame == Engine.FrameCount)
			{
				return false;
			}
			if (Waiting is WaitForSeconds)
			{
				return Time.time >= ResumeAt - 0.00001f;
			}
			if (Waiting is Coroutine)
			{
				return ((Coroutine)Waiting).Done;
			}
			if (Waiting is AsyncOperation)
			{
				return ((AsyncOperation)Waiting).isDone;
			}
			return true;
		}

		internal static void ResumeAll(bool FixedStep)
		{
			foreach (Coroutine Routine in Running.ToArray())
			{
				if (!Routine.Done && Routine.Ready(FixedStep))
				{
					Routine.Step();
				}
			}
		}

		internal static void Clear()
		{
			Running.Clear();
		}
	}
}
