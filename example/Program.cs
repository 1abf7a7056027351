using System;
using System.Collections.Generic;
using System.Globalization;
using Facebook.Unity;
using TouchScript;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// Does the engine's part of a player: registers the scenes, starts scene 0, feeds the input
	/// that the commands ask for and prints what the game does.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] Arguments)
		{
			List<string> Commands = new List<string>();
			List<string> Options = new List<string>();
			for (int Index = 0; Index < Arguments.Length; Index++)
			{
				if (Arguments[Index].StartsWith("--") && Index + 1 < Arguments.Length)
				{
					Options.Add(Arguments[Index]);
					Options.Add(Arguments[++Index]);
				}
				else
				{
					Commands.Add(Arguments[Index]);
				}
			}
			if (0 == Commands.Count)
			{
				Commands.AddRange(Host.DefaultPlay);
			}
			Host.Echo = true;
			try
			{
				Host.Begin(Options.ToArray());
				Host.Run(Commands.ToArray());
			}
			catch (ArgumentException Failure)
			{
				Console.Error.WriteLine(Failure.Message);
				return 2;
			}
			return Engine.Errors.Count > 0 ? 1 : 0;
		}
	}

	public static class Host
	{
		/// <summary>
		/// From the menu into level 1, past the tutorial and on to the finish.
		/// </summary>
		public static readonly string[] DefaultPlay = { "click", "Level1", "wait", "2", "click", "Activation", "wait", "3", "right", "1", "click", "HowToPlayClose", "right", "10" };

		/// <summary>
		/// Every event raised, with the state it was raised in.
		/// </summary>
		public static List<string> Log = new List<string>();

		public static bool Echo;

		private static AdvertisementResult PageAnswer = AdvertisementResult.Finished;

		/// <summary>
		/// The direction of the last run (1 right, -1 left), held during a slide.
		/// </summary>
		private static float Running = 1f;

		/// <summary>
		/// Starts scene 0 with the options given as pairs: --platform desktop|android|web,
		/// --device desktop|handheld, --ads default|family|disabled, --facebook share|invite|both,
		/// --ad-result finished|skipped|failed, --friends id,id,...|cancel, --data FOLDER.
		/// </summary>
		public static void Begin(params string[] Options)
		{
			Engine.Reset();
			Advertisement.Reset();
			GoogleMobileAds.Api.InterstitialAd.Reset();
			AudienceNetwork.InterstitialAd.Reset();
			FB.Reset();
			Log.Clear();
			Settings.AdPolicy = Settings.AdPolicys.Default;
			Settings.FacebookSettings.SharingEnabled = false;
			Settings.FacebookSettings.InvitingEnabled = false;
			PageAnswer = AdvertisementResult.Finished;
			Running = 1f;
			for (int Index = 0; Index + 1 < Options.Length; Index += 2)
			{
				Option(Options[Index], Options[Index + 1]);
			}
			Engine.WebPage = Page;
			EventManager.GetInstance().AddListener(Print);
			Scenes.Register();
			Engine.LoadScene(0);
			Engine.Frame();
		}

		private static void Option(string Name, string Value)
		{
			switch (Name)
			{
				case "--platform":
					Engine.Platform = "android" == Value ? RuntimePlatform.Android : ("web" == Value ? RuntimePlatform.WebGLPlayer : RuntimePlatform.WindowsPlayer);
					break;
				case "--device":
					Engine.Device = "handheld" == Value ? DeviceType.Handheld : DeviceType.Desktop;
					break;
				case "--ads":
					Settings.AdPolicy = (Settings.AdPolicys)Enum.Parse(typeof(Settings.AdPolicys), Value, true);
					break;
				case "--facebook":
					Settings.FacebookSettings.SharingEnabled = "share" == Value || "both" == Value;
					Settings.FacebookSettings.InvitingEnabled = "invite" == Value || "both" == Value;
					break;
				case "--ad-result":
					Advertisement.NextResult = (ShowResult)Enum.Parse(typeof(ShowResult), Value, true);
					PageAnswer = Advertisement.NextResult == ShowResult.Finished ? AdvertisementResult.Finished : AdvertisementResult.Failed;
					break;
				case "--friends":
					FB.CancelNextDialog = "cancel" == Value;
					FB.PickedFriends = new List<string>("cancel" == Value ? new string[0] : Value.Split(','));
					break;
				case "--data":
					Application.persistentDataPath = Value;
					break;
				default:
					throw new ArgumentException("Unknown option " + Name);
			}
		}

		/// <summary>
		/// The web page around the player: it answers a reward ad and the like dialog.
		/// </summary>
		private static void Page(string Function, object[] Arguments)
		{
			GameObject Proxy = Find("WebProxy");
			if ("ShowRewardAd" == Function)
			{
				Proxy.SendMessage(AdvertisementResult.Finished == PageAnswer ? "OnAdvertisementSuccess" : "OnAdvertisementCancel", string.Empty);
			}
			else if ("ShowLikeDialog" == Function && AdvertisementResult.Finished == PageAnswer)
			{
				Proxy.SendMessage("OnLikeDialogSuccess", string.Empty);
			}
		}

		/// <summary>
		/// Runs the commands: right SECONDS, left SECONDS, jump, slide (down while holding the last
		/// run direction), click NAME, esc, wait SECONDS, stroke X1 Y1 X2 Y2 SECONDS, tap X Y,
		/// stick X SECONDS, press NAME, slider NAME VALUE, background, foreground.
		/// </summary>
		public static void Run(params string[] Commands)
		{
			for (int Index = 0; Index < Commands.Length; Index++)
			{
				string Command = Commands[Index];
				switch (Command)
				{
					case "right":
					case "left":
						Running = "right" == Command ? 1f : -1f;
						Engine.SetAxis("Horizontal", Running);
						Engine.Run(Number(Commands, ++Index));
						Engine.SetAxis("Horizontal", 0f);
						break;
					case "jump":
						Engine.PressButton("Jump");
						Engine.Frame();
						break;
					case "slide":
						Engine.SetAxis("Horizontal", Running);
						Engine.SetAxis("Vertical", -1f);
						Engine.Run(0.1f);
						Engine.SetAxis("Horizontal", 0f);
						Engine.SetAxis("Vertical", 0f);
						break;
					case "click":
						if (!Click(Commands[++Index]))
						{
							Say("cannot click " + Commands[Index]);
						}
						break;
					case "esc":
						Engine.PressKey(KeyCode.Escape);
						Engine.Frame();
						break;
					case "wait":
						Engine.Run(Number(Commands, ++Index));
						break;
					case "stroke":
						TouchHost.Stroke(new Vector2(Number(Commands, Index + 1), Number(Commands, Index + 2)), new Vector2(Number(Commands, Index + 3), Number(Commands, Index + 4)), Number(Commands, Index + 5));
						Index += 5;
						Engine.Frame();
						break;
					case "tap":
						TouchHost.Tap(new Vector2(Number(Commands, Index + 1), Number(Commands, Index + 2)));
						Index += 2;
						Engine.Frame();
						break;
					case "stick":
						Stick(Number(Commands, Index + 1), Number(Commands, Index + 2));
						Index += 2;
						break;
					case "press":
						Press(Commands[++Index]);
						break;
					case "slider":
						Find(Commands[Index + 1]).GetComponent<Slider>().value = Number(Commands, Index + 2);
						Index += 2;
						Engine.Frame();
						break;
					case "background":
					case "foreground":
						Engine.ApplicationPause("background" == Command);
						Engine.Frame();
						break;
					default:
						throw new ArgumentException("Unknown command " + Command);
				}
			}
		}

		private static float Number(string[] Commands, int Index)
		{
			if (Index >= Commands.Length)
			{
				throw new ArgumentException("A number is missing after " + Commands[Index - 1]);
			}
			return float.Parse(Commands[Index], CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Clicks the active button of that name if it is interactable, then runs one frame.
		/// </summary>
		public static bool Click(string Name)
		{
			GameObject Target = Find(Name);
			Button Button = null == Target ? null : Target.GetComponent<Button>();
			if (null == Button || !Button.interactable)
			{
				return false;
			}
			Button.onClick.Invoke();
			Engine.Frame();
			return true;
		}

		/// <summary>
		/// Holds the on-screen joystick at X (-1 to 1) for the given seconds, then lets go.
		/// </summary>
		private static void Stick(float x, float Seconds)
		{
			SimpleJoystick Joystick = UnityEngine.Object.FindObjectOfType<SimpleJoystick>();
			PointerEventData Pointer = new PointerEventData();
			Pointer.position = (Vector2)Joystick.joystickSizeFolder.position + new Vector2(x * Joystick.joystickSizeFolder.sizeDelta.x / 2f, 0);
			Joystick.OnPointerDown(Pointer);
			Engine.Run(Seconds);
			Joystick.OnPointerUp(Pointer);
		}

		/// <summary>
		/// Presses an on-screen button of that name, then runs one frame.
		/// </summary>
		private static void Press(string Name)
		{
			GameObject Target = Find(Name);
			Button Button = null == Target ? null : Target.GetComponent<Button>();
			if (null != Button && Button.interactable)
			{
				foreach (IPointerDownHandler Handler in Target.GetComponents<IPointerDownHandler>())
				{
					Handler.OnPointerDown(new PointerEventData());
				}
			}
			Engine.Frame();
		}

		/// <summary>
		/// The active object of that name.
		/// </summary>
		public static GameObject Find(string Name)
		{
			foreach (Transform Candidate in UnityEngine.Object.FindObjectsOfType<Transform>())
			{
				if (Candidate.name == Name)
				{
					return Candidate.gameObject;
				}
			}
			return null;
		}

		public static Player Player
		{
			get { return (Player)GameManager.GetInstance().GetUnitManager().Player; }
		}

		private static void Print(object Sender, EventManager.Events TypeOfEvent, object Param)
		{
			GameManager Manager = GameManager.GetInstance();
			string Line = string.Format(CultureInfo.InvariantCulture, "[{0,7:0.00}s] {1}", Time.realtimeSinceStartup, TypeOfEvent);
			if (Param is string || (null != Param && Param.GetType().IsPrimitive))
			{
				Line += " " + Convert.ToString(Param, CultureInfo.InvariantCulture);
			}
			Line += " state=" + Manager.CurrentState;
			Player Player = Host.Player;
			if (null != Player)
			{
				Line += " coins=" + Player.Coins + " lives=" + Player.Lives;
			}
			PersistScore Score = Manager.GetGameDataReader().GetLatestScore(Application.loadedLevel);
			if (EventManager.Events.LevelComplete == TypeOfEvent && null != Score)
			{
				Line += " score=" + Score.Score + " stars=" + Score.Stars.Count;
			}
			Log.Add(TypeOfEvent.ToString());
			Say(Line);
		}

		private static void Say(string Line)
		{
			if (Echo)
			{
				Console.WriteLine(Line);
			}
		}
	}
}
