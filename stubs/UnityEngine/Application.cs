// Stand-in for the Unity engine: time, input, the application, the device and the screen. Time is
// simulated frame by frame, not read from the wall clock; the host sets input for the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static float FixedTime;
		internal static float LevelLoadTime;
		internal static bool InFixedStep;
		private static float Now;
		private static float Delta;
		private static float Unscaled;
		private static float RealTime;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		public static float time
		{
			get { return Now; }
		}

		public static float deltaTime
		{
			get { return InFixedStep ? fixedDeltaTime : Delta; }
		}

		public static float unscaledDeltaTime
		{
			get { return Unscaled; }
		}

		public static float realtimeSinceStartup
		{
			get { return RealTime; }
		}

		public static float timeSinceLevelLoad
		{
			get { return Now - LevelLoadTime; }
		}

		internal static void BeginFrame(float Step)
		{
			RealTime += Step;
			Unscaled = Step;
			Delta = Step * timeScale;
			Now += Delta;
		}

		internal static void Clear()
		{
			FixedTime = LevelLoadTime = Now = Delta = Unscaled = RealTime = 0f;
			InFixedStep = false;
			timeScale = 1f;
		}
	}

	public enum KeyCode
	{
		None,
		Escape,
		Space
	}

	public static class Input
	{
		internal static Dictionary<string, float> Axes = new Dictionary<string, float>();
		internal static List<string> NextButtons = new List<string>();
		internal static List<KeyCode> NextKeys = new List<KeyCode>();
		private static List<string> Buttons = new List<string>();
		private static List<KeyCode> Keys = new List<KeyCode>();

		public static float GetAxis(string Name)
		{
			float Value;
			// An axis the host never set reads 0 in this stub, while Unity throws for an axis that
			// is not set up in the input settings.
			return Axes.TryGetValue(Name, out Value) ? Value : 0f;
		}

		public static bool GetButtonDown(string Name)
		{
			return Buttons.Contains(Name);
		}

		public static bool GetKeyDown(KeyCode Key)
		{
			return Keys.Contains(Key);
		}

		internal static void BeginFrame()
		{
			Buttons = new List<string>(NextButtons);
			Keys = new List<KeyCode>(NextKeys);
			NextButtons.Clear();
			NextKeys.Clear();
		}

		internal static void EndFrame()
		{
			Buttons.Clear();
			Keys.Clear();
		}

		internal static void Clear()
		{
			Axes.Clear();
			NextButtons.Clear();
			NextKeys.Clear();
			EndFrame();
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor,
		OSXPlayer,
		WindowsPlayer,
		OSXWebPlayer,
		WindowsWebPlayer,
		WindowsEditor,
		IPhonePlayer,
		Android,
		LinuxPlayer,
		WebGLPlayer
	}

	public enum DeviceType
	{
		Unknown,
		Handheld,
		Console,
		Desktop
	}

	public static class Application
	{
		internal static int LoadedLevel;

		/// <summary>
		/// Settable, so that each run can keep its saved data in a folder of its own.
		/// </summary>
		public static string persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "platformer-data");

		public static int loadedLevel
		{
			get { return LoadedLevel; }
		}

		public static RuntimePlatform platform
		{
			get { return Engine.Platform; }
		}

		public static bool CanStreamedLevelBeLoaded(int Level)
		{
			return Level >= 0 && Level < Engine.SceneCount;
		}

		public static AsyncOperation LoadLevelAsync(int Level)
		{
			AsyncOperation Operation = new AsyncOperation();
			Operation.Level = Level;
			Engine.Load(Operation);
			return Operation;
		}

		public static void OpenURL(string Url)
		{
			// The address is only added to Engine.OpenedUrls; nothing is opened, unlike Unity,
			// which hands it to the system.
			Engine.OpenedUrls.Add(Url);
		}

		/// <summary>
		/// Hands the call to the web page that the host set, if any.
		/// </summary>
		public static void ExternalCall(string FunctionName, params object[] Arguments)
		{
			if (null != Engine.WebPage)
			{
				Engine.WebPage(FunctionName, Arguments);
			}
		}

		public static void Quit()
		{
			Engine.Quit();
		}
	}

	public static class SystemInfo
	{
		public static DeviceType deviceType
		{
			get { return Engine.Device; }
		}
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
			Engine.Vibrations++;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 1280 by 720 unless the host changes it, while Unity reports
		/// the real window or display size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	/// <summary>
	/// The console is the standard error stream.
	/// </summary>
	public static class Debug
	{
		public static void Log(object Message)
		{
			Console.Error.WriteLine(Message);
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Every live object of the type, active or not.
		/// </summary>
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			List<T> Found = new List<T>();
			// Only components of scene objects are collected, so asking for GameObject itself or
			// for an asset type gives an empty array, while Unity also returns game objects,
			// prefabs and loaded assets.
			foreach (GameObject Candidate in Engine.SceneObjects())
			{
				foreach (Component Part in Candidate.Components)
				{
					if (Part is T && !Part.Destroyed)
					{
						Found.Add((T)(object)Part);
					}
				}
			}
			return Found.ToArray();
		}
	}
}
