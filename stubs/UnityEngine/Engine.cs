// Stand-in for the Unity engine: the host's side, which the engine has no API for. It keeps the
// scene builders by build index, loads scenes, runs frames (fixed steps with physics, Start,
// Update, coroutines, scene loads) and sends the lifecycle messages by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// The length of one frame in seconds of real time.
		/// </summary>
		public static float FrameTime = 1f / 60f;

		/// <summary>
		/// Exceptions thrown by the project's code inside a frame; the frame goes on, as in the
		/// engine.
		/// </summary>
		public static List<Exception> Errors = new List<Exception>();

		public static RuntimePlatform Platform = RuntimePlatform.WindowsPlayer;
		public static DeviceType Device = DeviceType.Desktop;

		/// <summary>
		/// The web page that receives Application.ExternalCall, if any.
		/// </summary>
		public static Action<string, object[]> WebPage;

		public static int Vibrations;
		public static List<string> OpenedUrls = new List<string>();
		public static bool HasQuit;
		public static int FrameCount;

		internal static int FixedStepCount;

		private static List<Action> Scenes = new List<Action>();
		private static List<GameObject> Objects = new List<GameObject>();
		private static List<GameObject> Pending = new List<GameObject>();
		private static List<Object> ToDestroy = new List<Object>();
		private static List<AsyncOperation> Loads = new List<AsyncOperation>();
		private static int Holding;
		private static Dictionary<string, MethodInfo> Methods = new Dictionary<string, MethodInfo>();

		public static int SceneCount
		{
			get { return Scenes.Count; }
		}

		/// <summary>
		/// Registers the builder of the next scene by build index.
		/// </summary>
		public static void AddScene(Action Builder)
		{
			Scenes.Add(Builder);
		}

		/// <summary>
		/// Ends every object not kept on load and builds the scene; objects made while building
		/// wake once the builder returns.
		/// </summary>
		public static void LoadScene(int Index)
		{
			foreach (GameObject Candidate in Objects.ToArray())
			{
				if (!Candidate.Destroyed && null == Candidate.transform.parent && !Candidate.KeptOnLoad)
				{
					Candidate.End();
				}
			}
			Application.LoadedLevel = Index;
			Time.LevelLoadTime = Time.time;
			Hold();
			Scenes[Index]();
			Release();
		}

		/// <summary>
		/// Marks an object as a prefab: it is out of the scene, and Instantiate makes live copies.
		/// </summary>
		public static GameObject Prefab(GameObject Original)
		{
			Original.IsPrefab = true;
			return Original;
		}

		public static void Run(float Seconds)
		{
			for (float Passed = 0; Passed < Seconds - 0.0001f; Passed += FrameTime)
			{
				Frame();
			}
		}

		/// <summary>
		/// One frame: fixed steps with physics, Start, Update, coroutines, destroys, scene loads.
		/// </summary>
		public static void Frame()
		{
			FrameCount++;
			Time.BeginFrame(FrameTime);
			Input.BeginFrame();
			RunStarts();
			while (Time.FixedTime + Time.fixedDeltaTime <= Time.time + 0.00001f && Time.timeScale > 0)
			{
				Time.FixedTime += Time.fixedDeltaTime;
				Time.InFixedStep = true;
				FixedStepCount++;
				Broadcast("FixedUpdate");
				Physics2D.Step(Time.fixedDeltaTime);
				Coroutine.ResumeAll(true);
				Time.InFixedStep = false;
			}
			RunStarts();
			Broadcast("Update");
			Coroutine.ResumeAll(false);
			Broadcast("LateUpdate");
			AudioSource.EndOneShots();
			FlushDestroys();
			AdvanceLoads();
			Input.EndFrame();
		}

		/// <summary>
		/// Ends every object and clears time, input, the scene list and the host's settings.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject Candidate in Objects.ToArray())
			{
				if (null == Candidate.transform.parent)
				{
					Candidate.End();
				}
			}
			Objects.Clear();
			Pending.Clear();
			ToDestroy.Clear();
			Loads.Clear();
			Scenes.Clear();
			Errors.Clear();
			OpenedUrls.Clear();
			Coroutine.Clear();
			Physics2D.Clear();
			Holding = 0;
			Vibrations = 0;
			FrameCount = 0;
			FixedStepCount = 0;
			HasQuit = false;
			WebPage = null;
			Platform = RuntimePlatform.WindowsPlayer;
			Device = DeviceType.Desktop;
			Application.LoadedLevel = 0;
			AudioListener.volume = 1f;
			Time.Clear();
			Input.Clear();
		}

		public static void SetAxis(string Name, float Value)
		{
			Input.Axes[Name] = Value;
		}

		public static void PressButton(string Name)
		{
			Input.NextButtons.Add(Name);
		}

		public static void PressKey(KeyCode Key)
		{
			Input.NextKeys.Add(Key);
		}

		/// <summary>
		/// The device sends the application to the background or brings it back.
		/// </summary>
		public static void ApplicationPause(bool Paused)
		{
			Broadcast("OnApplicationPause", Paused);
		}

		internal static void Quit()
		{
			HasQuit = true;
			Broadcast("OnApplicationQuit");
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			return Objects.ToArray();
		}

		internal static void Register(GameObject Made)
		{
			Objects.Add(Made);
			if (Holding > 0)
			{
				Pending.Add(Made);
			}
		}

		internal static void Unregister(GameObject Ended)
		{
			Objects.Remove(Ended);
		}

		internal static void Hold()
		{
			Holding++;
		}

		internal static void Release()
		{
			Holding--;
			if (0 == Holding)
			{
				GameObject[] Woken = Pending.ToArray();
				Pending.Clear();
				foreach (GameObject Made in Woken)
				{
					if (Made.activeInHierarchy)
					{
						Wake(Made);
					}
				}
			}
		}

		internal static void Added(Component Part)
		{
			if (Holding > 0)
			{
				if (!Pending.Contains(Part.gameObject))
				{
					Pending.Add(Part.gameObject);
				}
			}
			else if (Part.gameObject.activeInHierarchy)
			{
				Wake(Part.gameObject);
			}
		}

		/// <summary>
		/// Awake (once) and OnEnable for each component of the object, in turn.
		/// </summary>
		private static void Wake(GameObject Target)
		{
			foreach (Component Part in Target.Components.ToArray())
			{
				if (!Target.activeInHierarchy)
				{
					return;
				}
				if (Part.Destroyed)
				{
					continue;
				}
				if (!Part.Awoken)
				{
					Part.Awoken = true;
					Send(Part, "Awake");
				}
				MonoBehaviour Behaviour = Part as MonoBehaviour;
				if (null != Behaviour && !Behaviour.Destroyed && Behaviour.enabled && !Behaviour.Live && Target.activeInHierarchy)
				{
					Behaviour.Live = true;
					Send(Behaviour, "OnEnable");
				}
			}
		}

		internal static void Activated(GameObject Target)
		{
			if (Holding > 0)
			{
				Pending.Add(Target);
			}
			else if (Target.activeInHierarchy)
			{
				Wake(Target);
			}
			foreach (Transform Child in Target.transform.Children.ToArray())
			{
				if (Child.gameObject.activeSelf)
				{
					Activated(Child.gameObject);
				}
			}
		}

		internal static void Deactivated(GameObject Target)
		{
			foreach (Component Part in Target.Components.ToArray())
			{
				Quiet(Part);
			}
			foreach (Transform Child in Target.transform.Children.ToArray())
			{
				if (Child.gameObject.activeSelf)
				{
					Deactivated(Child.gameObject);
				}
			}
		}

		/// <summary>
		/// Stops the component's coroutines and sends OnDisable if it was enabled.
		/// </summary>
		private static void Quiet(Component Part)
		{
			MonoBehaviour Behaviour = Part as MonoBehaviour;
			if (null != Behaviour)
			{
				Behaviour.StopAllCoroutines();
				if (Behaviour.Live)
				{
					Behaviour.Live = false;
					Send(Behaviour, "OnDisable");
				}
			}
		}

		internal static void Ended(Component Part)
		{
			Quiet(Part);
			if (Part.Awoken)
			{
				Send(Part, "OnDestroy");
			}
		}

		internal static void DestroyLater(Object Target)
		{
			if (!ToDestroy.Contains(Target))
			{
				ToDestroy.Add(Target);
			}
		}

		private static void FlushDestroys()
		{
			Object[] Ending = ToDestroy.ToArray();
			ToDestroy.Clear();
			foreach (Object Target in Ending)
			{
				Object.DestroyImmediate(Target);
			}
		}

		internal static void Load(AsyncOperation Operation)
		{
			Loads.Add(Operation);
		}

		/// <summary>
		/// Progress climbs to 0.9 over three frames and waits there until activation is allowed.
		/// </summary>
		private static void AdvanceLoads()
		{
			foreach (AsyncOperation Operation in Loads.ToArray())
			{
				if (Operation.progress < 0.9f)
				{
					Operation.progress = Math.Min(0.9f, Operation.progress + 0.3f);
				}
				else if (Operation.allowSceneActivation)
				{
					Loads.Remove(Operation);
					LoadScene(Operation.Level);
					Operation.progress = 1f;
					Operation.isDone = true;
				}
			}
		}

		private static void RunStarts()
		{
			foreach (GameObject Target in Objects.ToArray())
			{
				foreach (Component Part in Target.Components.ToArray())
				{
					MonoBehaviour Behaviour = Part as MonoBehaviour;
					if (null != Behaviour && !Behaviour.Started && Behaviour.Awoken && Behaviour.isActiveAndEnabled)
					{
						Behaviour.Started = true;
						Send(Behaviour, "Start");
					}
				}
			}
		}

		private static void Broadcast(string MethodName, object Value = null)
		{
			bool ToAll = MethodName.StartsWith("OnApplication");
			foreach (GameObject Target in Objects.ToArray())
			{
				foreach (Component Part in Target.Components.ToArray())
				{
					MonoBehaviour Behaviour = Part as MonoBehaviour;
					if (null != Behaviour && (ToAll ? Behaviour.Awoken && Target.activeInHierarchy : Behaviour.Started && Behaviour.isActiveAndEnabled))
					{
						Send(Behaviour, MethodName, Value);
					}
				}
			}
		}

		internal static void Send(Component Target, string MethodName, object Value = null)
		{
			MethodInfo Method = FindMethod(Target.GetType(), MethodName);
			if (null != Method)
			{
				Call(Target, Method, Value);
			}
		}

		/// <summary>
		/// The most derived method of that name, whatever its access.
		/// </summary>
		internal static MethodInfo FindMethod(Type Kind, string MethodName)
		{
			string Key = Kind.FullName + ":" + MethodName;
			MethodInfo Found;
			if (!Methods.TryGetValue(Key, out Found))
			{
				for (Type Current = Kind; null != Current && null == Found; Current = Current.BaseType)
				{
					foreach (MethodInfo Method in Current.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (Method.Name == MethodName && Method.GetParameters().Length <= 1 && !Method.IsAbstract)
						{
							Found = Method;
							break;
						}
					}
				}
				Methods[Key] = Found;
			}
			return Found;
		}

		internal static object Call(object Target, MethodInfo Method, object Value)
		{
			ParameterInfo[] Parameters = Method.GetParameters();
			object[] Arguments = new object[Parameters.Length];
			if (Parameters.Length == 1)
			{
				Type Wanted = Parameters[0].ParameterType;
				if (null != Value && !Wanted.IsInstanceOfType(Value) && Value is IConvertible && Wanted.IsPrimitive)
				{
					Value = Convert.ChangeType(Value, Wanted);
				}
				Arguments[0] = null == Value && Wanted.IsValueType ? Activator.CreateInstance(Wanted) : Value;
			}
			try
			{
				return Method.Invoke(Target, Arguments);
			}
			catch (TargetInvocationException Failure)
			{
				Report(Failure.InnerException);
				return null;
			}
		}

		internal static void Report(Exception Failure)
		{
			Errors.Add(Failure);
			Console.Error.WriteLine(Failure);
		}
	}
}
