using System.Collections;
using UnityEngine;

/**
<summary>
Provides typed iTween moves for the GameObject.
</summary>
*/
public static class iTweenExtensions
{
	/// <summary>
	/// Moves the object along the positions of Path in Time seconds, after Delay seconds.
	/// </summary>
	public static void MoveTo (this GameObject Target, Transform[] Path, float Time, float Delay, EaseType EaseType = EaseType.linear, LoopType LoopType = LoopType.none)
	{
		Hashtable Args = new Hashtable();

		Args.Add("path", Path);
		Args.Add("time", Time);
		Args.Add("delay", Delay);
		Args.Add("easetype", EaseType.ToString());
		Args.Add("looptype", LoopType.ToString());

		iTween.MoveTo(Target, Args);
	}

	/// <summary>
	/// Moves the object to Position in Time seconds, after Delay seconds.
	/// </summary>
	public static void MoveTo (this GameObject Target, Vector3 Position, float Time, float Delay, EaseType EaseType)
	{
		Hashtable Args = new Hashtable();

		Args.Add("position", Position);
		Args.Add("time", Time);
		Args.Add("delay", Delay);
		Args.Add("easetype", EaseType.ToString());

		iTween.MoveTo(Target, Args);
	}
}
