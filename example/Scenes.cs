/*
 * Builds the game's scenes from code and hands them to the engine in play order. Register queues
 * one builder for the menu, one per playable level and one for the end scene. When a scene loads,
 * its builder creates GameObjects with Make and attaches and configures components with Add. Each
 * level is laid out on three strips: the main run at height 0, hazards on the strip topped at
 * HazardRow and moving pieces on the strip topped at MovingRow, plus a player, camera, touch
 * controls, HUD, audio and panels. Components reach each other through references set here, and
 * the host's Find, Click and Press reach objects by the names given here, so renaming an object
 * changes which command hits it.
 */
using System;
using System.Collections.Generic;
using Collectables;
using Collectables.Potions;
using Custom.UI;
using Effects;
using GUI_Panels;
using Gameplay.Behaviour;
using Gameplay.Items.Behaviour;
using SoundEffects;
using TouchScript.Gestures;
using UI.Notifications;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// Builds the game's scenes in code, as the scene files would hold them, with blank placeholder
	/// art and clips: the menu (0), ten playable levels and a last, non-playing scene.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// Layer numbers are used both as GameObject.layer and as masks built with 1 &lt;&lt;
		/// layer. GroundLayer 8 gives the mask 256, which covers the ground strips and the
		/// platforms because both use this layer.
		/// </summary>
		public const int GroundLayer = 8;
		public const int PlayerLayer = 9;
		/// <summary>
		/// GoldLayer 10 gives the mask 1024, which the gold magnet potion in Level is given.
		/// </summary>
		public const int GoldLayer = 10;

		/// <summary>
		/// More than fit on one page of the level select.
		/// </summary>
		public const int PlayableLevels = 10;

		/// <summary>
		/// The rows of a level: the run from start to finish, the hazards and the moving things.
		/// </summary>
		public const float HazardRow = 30f;
		/// <summary>
		/// The top edge of each raised strip sits at its row height (see Ground), and hazards and
		/// moving pieces are placed relative to these rows.
		/// </summary>
		public const float MovingRow = 60f;

		/// <summary>
		/// The AddScene calls run in scene order: Menu, then levels 1 to 10, then End. That makes
		/// twelve builders, which is why Config makes PlayableLevels + 2 level entries.
		/// </summary>
		public static void Register()
		{
			Engine.AddScene(Menu);
			for (int Index = 1; Index <= PlayableLevels; Index++)
			{
				// The copy is needed because the lambda captures a variable, and the C# for-loop
				// variable is shared by every iteration. Without the copy, every builder would see
				// Index as 11 once the loop ends.
				int Number = Index;
				Engine.AddScene(delegate { Level(Number); });
			}
			Engine.AddScene(End);
		}

		/// <summary>
		/// Every scene builds its own Config_Level. Its level entries have Index 0 to 11, one for
		/// each registered scene, and each scene passes the same 60-second limit.
		/// </summary>
		private static void Config(float TimeLimit)
		{
			Config_Level Config = Add<Config_Level>(Make("Config"));
			for (int Index = 0; Index < PlayableLevels + 2; Index++)
			{
				Config_Level.Level Level = new Config_Level.Level();
				Level.Index = Index;
				Config.Levels.Add(Level);
			}
			Config.TimeBonusLimit = TimeLimit;
			Config.LevelCompletedMultiplier = 1f;
			Config.TimeBonusMultiplier = 1.5f;
			Config.CoinBonusMultiplier = 2f;
			Config.MinCoinsNeededForStar = 8;
		}

		/// <summary>
		/// The menu scene: its managers, the background, the loader, the level select with
		/// pagination, the score, settings and support buttons.
		/// </summary>
		private static void Menu()
		{
			Add<GameManager>(Make("GameManager"));
			Config(60f);
			Add<DeviceInput>(Make("DeviceInput"));
			Add<FacebookHelper>(Make("FacebookHelper"));
			Add<Interface.Miscellaneous.ImagePicker>(Make("Background")).Images = new Sprite[] { Art("Sky"), Art("Forest") };
			Loading();

			GameObject Panel = Make("LevelsPanel");
			GUI_PanelLevels Levels = Add<GUI_PanelLevels>(Panel);
			Levels.Navigation = Add<Animator>(Make("Navigation"));
			Levels.TabFlowerText = Add<Animator>(Make("TabFlowerText"));
			// A null parent leaves the button at the root. PlayButton opens the level panel, and
			// the level buttons below live inside that panel.
			Clickable("PlayButton", null, Levels.Show);

			GameObject Choice = Make("ControlChoicePanel");
			GUI_PanelTouchControlChoice ChoicePanel = Add<GUI_PanelTouchControlChoice>(Choice);
			// The level panel is given the control-choice panel, and that panel's two buttons call
			// its PlayWithControls and PlayWithGestures methods.
			Levels.PanelTouchControlChoice = ChoicePanel;
			Clickable("PlayWithControls", Choice.transform, ChoicePanel.PlayWithControls);
			Clickable("PlayWithGestures", Choice.transform, ChoicePanel.PlayWithGestures);

			GUI_LevelPagination Pagination = Add<GUI_LevelPagination>(Make("Pagination", Panel.transform));
			// PerPage 9 matches the nine slot buttons made below. With PlayableLevels at 10, the
			// levels span two pages, and each slot's Index is its position on the page, 0 to 8.
			Pagination.PerPage = 9;
			// PageDot is registered through Engine.Prefab as a template and gets a RectTransform,
			// an Image and the active and inactive dot sprites.
			GameObject Dot = Engine.Prefab(Make("PageDot"));
			Add<RectTransform>(Dot);
			Add<Image>(Dot);
			GUI_PaginationPage Page = Add<GUI_PaginationPage>(Dot);
			Page.ActiveSprite = Art("DotActive");
			Page.InActiveSprite = Art("DotInactive");
			Pagination.PageItem = Page;
			for (int Slot = 0; Slot < 9; Slot++)
			{
				// The slot buttons are named Level1 to Level9, and these are the names the host's
				// click command looks for, as in its default "click Level1".
				GameObject Control = Make("Level" + (Slot + 1), Panel.transform);
				Add<Button>(Control);
				Add<Image>(Control);
				Label("Number", Control.transform, string.Empty);
				GUI_LevelControl Level = Add<GUI_LevelControl>(Control);
				Level.Index = Slot;
				Level.Pagination = Pagination;
				Level.ButtonDisabledSprite = Art("Lock");
				Level.ButtonNoStarsSprite = Art("NoStars");
				Level.ButtonOneStarSprite = Art("OneStar");
				Level.ButtonTwoStarsSprite = Art("TwoStars");
				Level.ButtonThreeStarsSprite = Art("ThreeStars");
			}
			foreach (GUI_LevelPageControl.ControlType Type in new GUI_LevelPageControl.ControlType[] { GUI_LevelPageControl.ControlType.Next, GUI_LevelPageControl.ControlType.Previous })
			{
				// The (Action) cast gives the conditional a type, because C# cannot infer one from
				// two bare method groups. The button names come out as NextPage and PreviousPage.
				Button Turn = Clickable(Type + "Page", Panel.transform, Type == GUI_LevelPageControl.ControlType.Next ? (Action)Pagination.NextPage : Pagination.PreviousPage);
				Add<Image>(Turn.gameObject);
				GUI_LevelPageControl Control = Add<GUI_LevelPageControl>(Turn.gameObject);
				Control.TypeOfControl = Type;
				Control.Pagination = Pagination;
				Control.ButtonActiveSprite = Art("PageActive");
				Control.ButtonInactiveSprite = Art("PageInactive");
			}

			// The same score panel builder is used for the menu's highscore view and the level's
			// completion panel; here it is set to show the highscore.
			GUI_PanelScore Score = ScorePanel<GUI_PanelScore>("ScorePanel");
			Score.TypeOfScore = GUI_PanelScore.TypesOfScore.Highscore;
			Button Highscore = Clickable("HighscoreButton", null, Score.Show);
			Add<Image>(Highscore.gameObject);
			GUI_Button_Highscore HighscoreButton = Add<GUI_Button_Highscore>(Highscore.gameObject);
			HighscoreButton.ActiveSprite = Art("HighscoreActive");
			HighscoreButton.InactiveSprite = Art("HighscoreInactive");

			GameObject Settings = Make("SettingsPanel");
			GUI_PanelMenu Menu = Add<GUI_PanelMenu>(Settings);
			Menu.SlideAudioClip = Clip("Slide", 0.3f);
			Menu.ToggleActiveSprite = Art("ToggleOn");
			Menu.ToggleInactiveSprite = Art("ToggleOff");
			Menu.SoundEffectsVolume = Add<Slider>(Make("EffectsVolume", Settings.transform));
			// The slider's float argument is dropped. The menu method reads the slider itself, and
			// the host's slider command changes the value, which fires this listener.
			Menu.SoundEffectsVolume.onValueChanged.AddListener(delegate { Menu.OnValueChangeSoundEffects(); });
			Menu.MusicVolume = Add<Slider>(Make("MusicVolume", Settings.transform));
			Menu.MusicVolume.onValueChanged.AddListener(delegate { Menu.OnValueChangeMusic(); });
			Menu.VibrationToggle = Clickable("VibrationToggle", Settings.transform, Menu.OnVibrationToggle);
			Add<Image>(Menu.VibrationToggle.gameObject);
			Menu.ShowControlsToggle = Clickable("ControlsToggle", Settings.transform, Menu.OnShowControlsToggle);
			Add<Image>(Menu.ShowControlsToggle.gameObject);
			// The controls toggle is listed in HideIfNotTouchEnabled, and it is the only object in
			// that list.
			Menu.HideIfNotTouchEnabled = new GameObject[] { Menu.ShowControlsToggle.gameObject };
			// The settings are persisted before the panel hides, so closing the panel saves what
			// the sliders and toggles hold.
			Clickable("SettingsClose", Settings.transform, delegate { Menu.Persist(); Menu.Hide(); });
			Clickable("SettingsButton", null, Menu.Show);

			// The support button is made without a listener, and SupportButton.Show is attached
			// afterwards because the component only exists after Add. Its label starts empty, and
			// the loading and failure texts are set on the component.
			Button Support = Clickable("SupportButton", null, null);
			Label("SupportText", Support.transform, string.Empty);
			GUI_Button_Ad_Support SupportButton = Add<GUI_Button_Ad_Support>(Support.gameObject);
			SupportButton.TextButtonLoading = "Loading..";
			SupportButton.TextButtonFail = "Try again";
			Support.onClick.AddListener(SupportButton.Show);
		}

		/// <summary>
		/// The loader overlay, progress bar and activation button that the scene being left shows.
		/// </summary>
		private static void Loading()
		{
			// Both the menu and the levels call this. Host.Click returns false for a button that
			// is not interactable, so clicking Activation only works after something enables it;
			// the default play waits 2 seconds for that.
			GameObject Loader = Make("Loader");
			Add<GUI_PanelLoader>(Loader).Content = Make("LoaderContent", Loader.transform);
			GameObject Progress = Make("LoadProgress");
			Add<Slider>(Progress);
			Add<Animator>(Progress);
			Add<LevelLoadProgress>(Progress);
			GameObject Activation = Make("Activation");
			Add<Animator>(Activation);
			Add<LevelActivationButton>(Activation).GetComponent<Button>().interactable = false;
		}

		/// <summary>
		/// The last scene only has a config, the device input and a fixed label, with no player,
		/// panels or GameManager of its own.
		/// </summary>
		private static void End()
		{
			Config(60f);
			Add<DeviceInput>(Make("DeviceInput"));
			Label("TheEnd", null, "The end");
		}

		/// <summary>
		/// The Index argument only identifies the builder. The layout below is the same for all ten
		/// levels.
		/// </summary>
		private static void Level(int Index)
		{
			Config(60f);
			Add<DeviceInput>(Make("DeviceInput"));
			Add<FacebookHelper>(Make("FacebookHelper"));
			Loading();
			// A strip is centred one unit below its top and is 2 units tall. Here the centre is
			// (95, -1), so the strip spans x -10 to 200 and y -2 to 0. The raised strips span x
			// -10 to 110 with tops at 30 and 60.
			Ground("Ground", 95f, 0f, 210f);
			Ground("HazardGround", 50f, HazardRow, 120f);
			Ground("MovingGround", 50f, MovingRow, 120f);

			Player Player = Character();
			Controller2d Controller = Player.GetComponent<Controller2d>();
			Plant();
			Camera();
			Controls(Controller);
			Hud();
			Audio();

			// The trigger stands at x 4, two units ahead of the player's start at x 2, so the
			// first short run reaches it and the how-to-play panel can be closed next.
			Pass<EventTrigger>("HowToPlayTrigger", 4f).Event = EventManager.Events.ShowHowToPlay;
			// Five coins sit at x 8, 10, 12, 14 and 16. Together with the pairs at 22/24 and
			// 40/42, that makes nine coins against MinCoinsNeededForStar of 8.
			for (int Coin = 0; Coin < 5; Coin++)
			{
				Gold(8f + 2f * Coin, 1f);
			}
			Potion<DoubleScorePotion>("DoubleScorePotion", 20f, 5f);
			Gold(22f, 1f);
			Gold(24f, 1f);
			Potion<ExtraLifePotion>("ExtraLifePotion", 28f, 3f);
			Potion<ExtraTimePotion>("ExtraTimePotion", 32f, 10f);
			GoldMagnetPotion Magnet = Potion<GoldMagnetPotion>("GoldMagnetPotion", 36f, 5f);
			Magnet.GoldLayerMask = 1 << GoldLayer;
			// These coins span y 4.75 to 5.25, above the 0-to-2 height of a standing player body.
			// The magnet potion at x 36 lasts 5 seconds.
			Gold(40f, 5f);
			Gold(42f, 5f);
			// The checkpoint sits halfway to the finish and gets a PlayerRespawn and a half-second
			// sound.
			GameObject Checkpoint = Trigger("Checkpoint", 50f, 1f, 1f, 2f);
			Add<PlayerRespawn>(Checkpoint);
			Sound(Checkpoint, 0.5f);
			Pass<CameraTrackSwitch>("TrackSwitch", 55f);
			Pass<MusicSwitch>("MusicSwitch", 60f).Clip = Clip("CaveMusic", 60f);
			Add<Water2D>(Trigger("SwimWater", 70f, 1f, 8f, 4f));
			// The finish trigger spans x 89.5 to 90.5 and y 0 to 10, so the player crosses it 88
			// units after starting, even while jumping.
			Add<PlayerFinish>(Trigger("Finish", 90f, 5f, 1f, 10f));

			Hazards();
			Moving();
			Panels(Controller);
		}

		/// <summary>
		/// The box is placed with its centre at Top - 1 and is 2 tall, so its upper edge lies
		/// exactly at Top.
		/// </summary>
		private static void Ground(string Name, float x, float Top, float Width)
		{
			GameObject Ground = Make(Name, null, x, Top - 1f);
			Ground.layer = GroundLayer;
			Box(Ground, Width, 2f, false);
		}

		private static Player Character()
		{
			// The body is centred at (2, 1) and is 2 tall, so its feet rest on the main strip's
			// top at 0.
			GameObject Body = Make("Player", null, 2f, 1f);
			Body.tag = GameConstants.TagPlayer;
			Body.layer = PlayerLayer;
			Rigidbody2D Rigidbody = Add<Rigidbody2D>(Body);
			Rigidbody.mass = 10f;
			Rigidbody.gravityScale = 3f;
			Add<Animator>(Body);
			Controller2d Controller = Add<Controller2d>(Body);
			Controller.DefaultCollider = Box(Body, 1f, 2f, false);
			Controller.DefaultTrigger = Box(Body, 1f, 2f, true);
			// The slide shapes are 2 wide and 1 tall, the upright shapes 1 wide and 2 tall.
			Controller.SlideCollider = Box(Body, 2f, 1f, false);
			Controller.SlideTrigger = Box(Body, 2f, 1f, true);
			// With an offset of -0.5, the 1-tall slide box spans y -1 to 0 relative to the body.
			// Its bottom matches the bottom of the 2-tall upright box, so swapping between them
			// keeps the feet in place.
			Controller.SlideCollider.offset = Controller.SlideTrigger.offset = new Vector2(0, -0.5f);
			// Only the upright shapes start enabled, and the controller is given all four.
			Controller.SlideCollider.enabled = Controller.SlideTrigger.enabled = false;
			// Make sets the world position before parenting, and SetParent keeps world positions
			// by default. GroundCheck therefore lands at world (2, 0), the body's bottom edge.
			Controller.GroundCheck = Make("GroundCheck", Body.transform, 2f, 0f).transform;
			Controller.GroundLayerMask = 1 << GroundLayer;
			Controller.AudioJump = Sound(Make("AudioJump", Body.transform), 0.3f);
			Controller.AudioSlide = Sound(Make("AudioSlide", Body.transform), 0.5f);
			Controller.AudioStars = Sound(Make("AudioStars", Body.transform), 1.5f);
			Controller.SlideParticleSystem = Add<ParticleSystem>(Make("SlideParticles", Body.transform));
			Add<FollowTransform>(Body);
			// Player is added after Controller2d, FollowTransform and the colliders, starts with 3
			// lives and waits 2 seconds to respawn.
			Player Player = Add<Player>(Body);
			Player._Lives = 3;
			Player.RespawnTime = 2f;
			Player.RendererIvy = Figure("Ivy", Body.transform);
			Player.RendererEvy = Figure("Evy", Body.transform);
			Player.AudioInitialization = Sound(Make("AudioInitialization", Body.transform), 1f);
			return Player;
		}

		private static void Plant()
		{
			// The plant stands at the player's starting x, with one figure for each character,
			// like the player.
			GameObject Plant = Make("InitializerPlant", null, 2f, 0f);
			InitializerPlant Initializer = Add<InitializerPlant>(Plant);
			Add<Animator>(Plant);
			Initializer.RendererIvy = Figure("PlantIvy", Plant.transform);
			Initializer.RendererEvy = Figure("PlantEvy", Plant.transform);
		}

		private static GameObject Figure(string Name, Transform Parent)
		{
			GameObject Figure = Make(Name, Parent);
			Add<SpriteRenderer>(Figure).sprite = Art(Name);
			return Figure;
		}

		private static void Camera()
		{
			// The camera starts at (2, 3), above the player's start.
			GameObject View = Make("Main Camera", null, 2f, 3f);
			View.tag = "MainCamera";
			Add<UnityEngine.Camera>(View);
			CameraControl2d Control = Add<CameraControl2d>(View);
			// The bounds run from (-10, -2) to (200, 80). This matches the main strip's x range
			// and reaches above the moving row at 60.
			Control.Bounds = new Transform[] { Make("BoundMin", null, -10f, -2f).transform, Make("BoundMax", null, 200f, 80f).transform };
			Control.OffsetHorzontal = 3f;
			Control.TrackVertical = false;
			// Two flick gestures, one horizontal and one vertical, and a tap gesture share the
			// camera object with GestureEvents.
			Add<FlickGesture>(View).Direction = FlickGesture.GestureDirection.Horizontal;
			Add<FlickGesture>(View).Direction = FlickGesture.GestureDirection.Vertical;
			Add<TapGesture>(View);
			Add<GestureEvents>(View);
			Add<Touch>(View).TouchParticleSystem = Add<ParticleSystem>(Make("TouchTrail"));
		}

		/// <summary>
		/// The touch canvas with the joystick and the jump and slide buttons.
		/// </summary>
		private static void Controls(Controller2d Controller)
		{
			GameObject Canvas = Make("TouchCanvas");
			Add<Animator>(Canvas);
			// Child positions are given in world units. The joystick starts at (150, 150), and its
			// RectTransform is added after the object is parented.
			GameObject Stick = Make("Joystick", Canvas.transform, 150f, 150f);
			SimpleJoystick Joystick = Add<SimpleJoystick>(Stick);
			Joystick.joystickSizeFolder = Add<RectTransform>(Stick);
			// A width of 200 means the host's stick command offsets the pointer by x times 100
			// from the joystick's position, so stick 1 presses 100 to the right.
			Joystick.joystickSizeFolder.sizeDelta = new Vector2(200f, 200f);
			Controller.Joystick = Joystick;
			GameObject Buttons = Make("TouchButtons", Canvas.transform);
			Add<RectTransform>(Buttons);
			Add<ControlButtonSizeFolder>(Buttons).Joystick = Joystick;
			ControlSwitch Switch = Add<ControlSwitch>(Canvas);
			Switch.Joystick = Joystick;
			// The jump and slide buttons get no click listener. Each raises its event through
			// ControlButtonEvent, which the host's press command reaches through the
			// IPointerDownHandler components on the button.
			Switch.JumpButton = Clickable("JumpButton", Buttons.transform, null);
			Add<ControlButtonEvent>(Switch.JumpButton.gameObject).Event = EventManager.Events.JumpButtonPressed;
			Switch.SlideButton = Clickable("SlideButton", Buttons.transform, null);
			Add<ControlButtonEvent>(Switch.SlideButton.gameObject).Event = EventManager.Events.SlideButtonPressed;
			// The buttons and the canvas start inactive. Config_Controls is handed both objects,
			// and Host.Find only sees active objects.
			Buttons.SetActive(false);
			Canvas.SetActive(false);
			Config_Controls Config = Add<Config_Controls>(Make("ControlsConfig"));
			Config.TouchButtonCanvas = Canvas;
			Config.TouchButtons = Buttons;
		}

		private static void Hud()
		{
			GameObject Hud = Make("HUD");
			GUI_HUD Display = Add<GUI_HUD>(Hud);
			// The texts start out as format patterns: count, mm:ss time and x-prefixed lives.
			Display.CoinsText = Label("CoinsText", Hud.transform, "{0}");
			Display.TimeText = Label("TimeText", Hud.transform, "{0:mm:ss}");
			Display.LivesText = Label("LivesText", Hud.transform, "x{0}");
			Display.TimeTextDueColor = Color.red;
			GameObject Notice = Make("Notification");
			Add<Animator>(Notice);
			Add<GUI_Notification>(Notice);
			Label("NotificationText", Notice.transform, string.Empty);
			GameObject DoubleScore = Make("DoubleScoreNotification");
			Add<Animator>(DoubleScore);
			Add<DoubleScoreNotification>(DoubleScore).ExitTime = 5f;
			GameObject Countdown = Make("Countdown");
			Sound(Countdown, 3f);
			Add<CountdownSoundEffect>(Countdown);
		}

		private static void Audio()
		{
			GameObject Music = Make("Music");
			Music.tag = GameConstants.TagMusic;
			// The music clip is a 60-second silent clip set to loop; the double-score music is 30
			// seconds long.
			Sound(Music, 60f).loop = true;
			Add<MusicManager>(Music).DoubleScoreMusic = Clip("DoubleScoreMusic", 30f);
			Add<SoundEffectsManager>(Make("SoundEffects"));
			// The coin sound has no stop events. The death sound stops on Respawn.
			Effect("CoinSound", 0.5f, new EventManager.Events[] { EventManager.Events.CoinCollected }, new EventManager.Events[0]);
			Effect("DeathSound", 1f, new EventManager.Events[] { EventManager.Events.Died }, new EventManager.Events[] { EventManager.Events.Respawn });
		}

		private static void Effect(string Name, float Seconds, EventManager.Events[] PlayEvents, EventManager.Events[] StopEvents)
		{
			GameObject Holder = Make(Name);
			Sound(Holder, Seconds);
			SoundEffect Effect = Add<SoundEffect>(Holder);
			Effect.PlayEvents = PlayEvents;
			Effect.StopEvents = StopEvents;
		}

		/// <summary>
		/// Coins use GoldLayer, which is the mask the magnet potion is given. Each has a 0.5 square
		/// trigger, a half-second sound and an animated sprite child.
		/// </summary>
		private static void Gold(float x, float y)
		{
			GameObject Gold = Trigger("Coin", x, y, 0.5f, 0.5f);
			Gold.layer = GoldLayer;
			Sound(Gold, 0.5f);
			Add<Animator>(Figure("CoinSprite", Gold.transform));
			Add<Coin>(Gold);
		}

		/// <summary>
		/// Every potion sits at height 1 with a 0.5 square trigger. The caller's Duration is stored
		/// on it, and the component is returned for any further settings.
		/// </summary>
		private static T Potion<T>(string Name, float x, float Duration) where T : Potion
		{
			GameObject Bottle = Trigger(Name, x, 1f, 0.5f, 0.5f);
			Sound(Bottle, 0.5f);
			Add<Animator>(Figure(Name + "Sprite", Bottle.transform));
			T Potion = Add<T>(Bottle);
			Potion.Duration = Duration;
			return Potion;
		}

		private static void Hazards()
		{
			// Hazards sit one unit above the hazard strip's top at 30. A 1-tall trigger there
			// spans 30.5 to 31.5.
			float y = HazardRow + 1f;
			Add<Obstacles.Fire.Trigger>(Trigger("Fire", 10f, y, 1f, 1f));
			GameObject Fire = Trigger("Flames", 20f, y, 1f, 2f);
			Add<Animator>(Fire);
			Sound(Fire, 1f);
			Add<Obstacles.Fire.Trigger>(Fire);
			Flames Flames = Add<Flames>(Fire);
			// The flames get a random interval between 1 and 2 seconds.
			Flames.MinTimeInterval = 1f;
			Flames.MaxTimeInterval = 2f;
			Add<Obstacles.Mushroom.Trigger>(Trigger("Mushroom", 30f, y, 1f, 1f));
			GameObject Grass = Trigger("Grass", 40f, y, 1f, 1f);
			// The Destination is a child placed 5 units above the grass trigger, in world
			// coordinates.
			Make("Destination", Grass.transform, 40f, y + 5f);
			Add<Obstacles.Grass.Trigger>(Grass);
			// Bubbles is a prefab template with a ParticleEmitter, handed to the drowning water
			// trigger as its BubblesPrefab.
			GameObject Bubbles = Engine.Prefab(Make("Bubbles"));
			Add<ParticleEmitter>(Bubbles);
			Add<Obstacles.Water.Trigger>(Trigger("DrowningWater", 50f, y, 1f, 1f)).BubblesPrefab = Bubbles;
			GameObject Plant = Trigger("EatingPlant", 60f, y, 1f, 1f);
			Add<Animator>(Plant);
			Sound(Plant, 1f);
			Add<Animator>(Make("EatingPlantHead", Plant.transform, 60f, y + 1f));
			Add<EatTrigger>(Plant);
			GameObject Insect = Trigger("Wasp", 70f, y, 1f, 1f);
			Add<Animator>(Insect);
			Sound(Insect, 1f);
			Wasp Wasp = Add<Wasp>(Insect);
			// The wasp moves between x 70 and 74 in a 2-second ping-pong with Notify off. It has a
			// point 20 units up to fly to in 1 second.
			Wasp.Path = new Transform[] { Make("WaspFrom", null, 70f, y).transform, Make("WaspTo", null, 74f, y).transform };
			Wasp.Time = 2f;
			Wasp.LoopType = LoopType.pingPong;
			Wasp.Notify = false;
			Wasp.OutOfScreenTarget = Make("WaspAway", null, 70f, y + 20f).transform;
			Wasp.TimeToOutOfScreenTarget = 1f;
			Add<Assets.Scripts.Gameplay.Items.Obstacles.DeadthTrigger>(Trigger("DeathTrigger", 80f, y, 1f, 1f));
		}

		private static void Moving()
		{
			// Platforms are centred two units above the moving strip's top at 60.
			float y = MovingRow + 2f;
			MovingPlatform Loop = Platform<MovingPlatform>("LoopPlatform", 10f, y);
			Loop.Path = Points(10f, y, 16f, y);
			Loop.Time = 2f;
			Loop.LoopType = LoopType.pingPong;
			MovingPlatform Step = Platform<MovingPlatform>("StepPlatform", 30f, y);
			Step.Path = Points(30f, y, 30f, y + 4f);
			Step.TriggeredByPlayer = true;
			MovingElement Element = Platform<MovingElement>("MovingElement", 45f, y);
			Element.Path = Points(45f, y, 50f, y);
			Element.Time = 2f;
			Element.LoopType = LoopType.loop;
			GameObject Pinger = Make("PingPong", null, 60f, y);
			// PingPong is looked up by name in GameManager's assembly and configured through
			// reflection. Distance, Speed and Direction must be public fields, because GetField
			// returns null otherwise and the SetValue call then throws.
			Component PingPong = Pinger.AddComponent(typeof(GameManager).Assembly.GetType("Assets.Scripts.PingPong"));
			PingPong.GetType().GetField("Distance").SetValue(PingPong, 3f);
			PingPong.GetType().GetField("Speed").SetValue(PingPong, 2f);
			PingPong.GetType().GetField("Direction").SetValue(PingPong, new Vector3(1, 0, 0));
			// The StepOn trigger is centred at 60.5 and 1 tall, so it spans 60 to 61 and sits on
			// the moving strip's top.
			GameObject Step2 = Trigger("StepOn", 70f, MovingRow + 0.5f, 2f, 1f);
			Add<Animator>(Step2);
			Sound(Step2, 0.3f);
			Add<StepOnTrigger>(Step2);
		}

		/// <summary>
		/// The solid box is 0.5 tall and spans -0.25 to 0.25 around the centre. The 0.6-tall
		/// trigger is offset by 0.5, so it spans 0.2 to 0.8 and covers the space just above the top
		/// surface.
		/// </summary>
		private static T Platform<T>(string Name, float x, float y) where T : Component
		{
			GameObject Platform = Make(Name, null, x, y);
			Platform.layer = GroundLayer;
			Box(Platform, 3f, 0.5f, false);
			Box(Platform, 3f, 0.6f, true).offset = new Vector2(0, 0.5f);
			return Add<T>(Platform);
		}

		/// <summary>
		/// Both path points are root objects named PathPoint, first the start and then the end.
		/// </summary>
		private static Transform[] Points(float x1, float y1, float x2, float y2)
		{
			return new Transform[] { Make("PathPoint", null, x1, y1).transform, Make("PathPoint", null, x2, y2).transform };
		}

		/// <summary>
		/// The panels of a level, with the listeners a scene file would give their buttons.
		/// </summary>
		private static void Panels(Controller2d Controller)
		{
			// The manager is fetched when the scene is built, and the restart, menu, pause and
			// resume listeners below call this captured instance.
			GameManager Manager = GameManager.GetInstance();

			GUI_PanelChangeCharacter Change = Add<GUI_PanelChangeCharacter>(Make("ChangeCharacterPanel"));
			Change.Character = global::Player.Characters.Evy;
			Change.TextWithAds = Label("ChangeWithAds", Change.transform, "Watch an ad to play Evy");
			Change.TextWithoutAds = Label("ChangeWithoutAds", Change.transform, "Play Evy");
			// The change-character button loads the next level and also raises CharacterChange
			// through GUI_Button_Event_Trigger.
			Add<GUI_Button_Event_Trigger>(Clickable("ChangeCharacter", Change.transform, Change.LoadNextLevel).gameObject).Event = EventManager.Events.CharacterChange;

			GUI_PanelFacebookThanks Thanks = Add<GUI_PanelFacebookThanks>(Make("ThanksPanel"));
			Add<GUI_Button_FacebookShareThanks>(Clickable("ThanksContinue", Thanks.transform, null).gameObject);
			GUI_PanelFacebook Share = Prompt("SharePanel", GUI_PanelFacebook.FacebookEvents.Share, Thanks);
			Add<GUI_Button_Event_Trigger>(Clickable("Share", Share.transform, null).gameObject).Event = EventManager.Events.FacebookSharedEvent;
			GUI_PanelFacebook Invite = Prompt("InvitePanel", GUI_PanelFacebook.FacebookEvents.Invite, Thanks);
			// The invite service is only used when IsSupported returns true, and the result it
			// reports back is ignored.
			Clickable("InviteFriends", Invite.transform, delegate
			{
				if (FacebookInviteService.IsSupported())
				{
					new FacebookInviteService().Show(delegate (AdvertisementResult Result) { });
				}
			});

			GUI_PanelComplete Complete = ScorePanel<GUI_PanelComplete>("CompletePanel");
			Complete.TypeOfScore = GUI_PanelScore.TypesOfScore.LatestScore;
			Complete.CurrentLevel = true;
			Complete.ScoreNewImage = Add<Image>(Make("ScoreNew", Complete.transform));
			Complete.AudioOnBeforeShow = Sound(Make("CompleteSound", Complete.transform), 1f);
			Complete.SharePanel = Share;
			Complete.InvitePanel = Invite;
			Complete.ChangeCharPannel = Change;
			Clickable("NextLevel", Complete.transform, Complete.LoadNextLevel);
			Clickable("Restart", Complete.transform, Manager.RestartLevel);
			Add<ConfettiSheet>(Make("ConfettiSheet")).Particles = Confetti("SheetParticles");
			ConfettiBurst Burst = Add<ConfettiBurst>(Make("ConfettiBurst"));
			Burst.Left = Confetti("BurstLeft");
			Burst.Right = Confetti("BurstRight");

			GameObject Over = Make("GameoverPanel");
			GUI_PanelGameover Gameover = Add<GUI_PanelGameover>(Over);
			Gameover.LevelText = Label("GameoverLevel", Over.transform, "Level {0}");
			Gameover.ScoreText = Label("GameoverScore", Over.transform, "{0}");
			Gameover.TimeText = Label("GameoverTime", Over.transform, "{0:mm:ss}");
			Clickable("GameoverRestart", Over.transform, Manager.RestartLevel);
			Clickable("GameoverMenu", Over.transform, Manager.DisplayMenu);

			GameObject Continue = Make("ContinuePanel");
			Add<GUI_PanelAdvertisementContinue>(Continue);
			Button ContinueAd = Clickable("ContinueAd", Continue.transform, null);
			// The ad button gets its listener after GUI_Button_Ad_Gameover is added, because Show
			// belongs to that component.
			ContinueAd.onClick.AddListener(Add<GUI_Button_Ad_Gameover>(ContinueAd.gameObject).Show);
			Clickable("ContinueMenu", Continue.transform, Manager.DisplayMenu);

			GameObject TimeOver = Make("TimeOverPanel");
			Add<GUI_PanelAdvertisementContinueTimeOver>(TimeOver);
			Button TimeOverAd = Clickable("TimeOverAd", TimeOver.transform, null);
			TimeOverAd.onClick.AddListener(Add<GUI_Button_Ad_TimeOver>(TimeOverAd.gameObject).Show);
			Clickable("TimeOverMenu", TimeOver.transform, Manager.DisplayMenu);

			GameObject Pause = Make("PausePanel");
			GUI_PanelPause PausePanel = Add<GUI_PanelPause>(Pause);
			PausePanel.LevelText = Label("PauseLevel", Pause.transform, "Level {0}");
			PausePanel.CoinsText = Label("PauseCoins", Pause.transform, "{0}");
			PausePanel.TimeText = Label("PauseTime", Pause.transform, "{0:mm:ss}");
			// Resume hides the panel before resuming the game, and the pause button pauses the
			// game before showing the panel.
			Clickable("Resume", Pause.transform, delegate { PausePanel.Hide(); Manager.ResumeGame(); });
			Button PauseButton = Clickable("PauseButton", null, delegate { Manager.PauseGame(); PausePanel.Show(); });
			Add<Image>(PauseButton.gameObject).sprite = Art("Pause");
			Add<GUI_Button_Pause>(PauseButton.gameObject).PausedSprite = Art("Paused");

			// All three how-to-play panels get a close button with the same name, so the host's
			// "click HowToPlayClose" hits whichever active match Find returns first.
			foreach (Environment.InputMethods Method in new Environment.InputMethods[] { Environment.InputMethods.Touch, Environment.InputMethods.TouchControls, Environment.InputMethods.TouchGestures })
			{
				GUI_PanelHowToPlay HowToPlay = Add<GUI_PanelHowToPlay>(Make("HowToPlay" + Method));
				HowToPlay.InputMethod = Method;
				Clickable("HowToPlayClose", HowToPlay.transform, HowToPlay.Hide);
			}
		}

		/// <summary>
		/// A Facebook prompt is linked to the shared thanks panel. Its Later button, named after
		/// the prompt, only hides it.
		/// </summary>
		private static GUI_PanelFacebook Prompt(string Name, GUI_PanelFacebook.FacebookEvents Event, GUI_PanelFacebookThanks Thanks)
		{
			GUI_PanelFacebook Prompt = Add<GUI_PanelFacebook>(Make(Name));
			Prompt.FacebookEvent = Event;
			Prompt.PanelFacebookThanks = Thanks;
			Clickable(Name + "Later", Prompt.transform, Prompt.Hide);
			return Prompt;
		}

		/// <summary>
		/// Each label name is prefixed with the panel's name, as in ScorePanelLevel and
		/// CompletePanelLevel, so the two score panels' labels stay distinct. All three stars share
		/// one active and one inactive sprite.
		/// </summary>
		private static T ScorePanel<T>(string Name) where T : GUI_PanelScore
		{
			GameObject Panel = Make(Name);
			T Score = Add<T>(Panel);
			Score.Star1Active = Score.Star2Active = Score.Star3Active = Art("StarActive");
			Score.Star1Inactive = Score.Star2Inactive = Score.Star3Inactive = Art("StarInactive");
			Score.Star1Image = Add<Image>(Make("Star1", Panel.transform));
			Score.Star2Image = Add<Image>(Make("Star2", Panel.transform));
			Score.Star3Image = Add<Image>(Make("Star3", Panel.transform));
			Score.LevelText = Label(Name + "Level", Panel.transform, "Level {0}");
			Score.ScoreText = Label(Name + "Score", Panel.transform, "{0:0}");
			Score.TimeText = Label(Name + "Time", Panel.transform, "{0:mm:ss}");
			// The menu listener fetches GameManager at click time rather than holding one.
			Clickable(Name + "Menu", Panel.transform, delegate { GameManager.GetInstance().DisplayMenu(); });
			return Score;
		}

		private static UnscaledParticleSystem Confetti(string Name)
		{
			GameObject Holder = Make(Name);
			Add<ParticleSystem>(Holder);
			// A ParticleSystem is added to the holder first, then the UnscaledParticleSystem,
			// which is returned.
			return Add<UnscaledParticleSystem>(Holder);
		}

		private static T Pass<T>(string Name, float x) where T : PassThroughTrigger2D
		{
			// The pass trigger is centred at height 5 and 20 tall, so it spans y -5 to 15. A
			// player at any height on the main run crosses it on passing x.
			return Add<T>(Trigger(Name, x, 5f, 0.5f, 20f));
		}

		/// <summary>
		/// The box is centred on (x, y), so a trigger spans from y - Height / 2 to y + Height / 2.
		/// </summary>
		private static GameObject Trigger(string Name, float x, float y, float Width, float Height)
		{
			GameObject Area = Make(Name, null, x, y);
			Box(Area, Width, Height, true);
			return Area;
		}

		private static BoxCollider2D Box(GameObject Holder, float Width, float Height, bool IsTrigger)
		{
			BoxCollider2D Box = Add<BoxCollider2D>(Holder);
			Box.size = new Vector2(Width, Height);
			Box.isTrigger = IsTrigger;
			return Box;
		}

		private static AudioSource Sound(GameObject Holder, float Seconds)
		{
			AudioSource Source = Add<AudioSource>(Holder);
			// The clip is named after the holder, so a sound's name follows its object.
			Source.clip = Clip(Holder.name, Seconds);
			return Source;
		}

		private static Button Clickable(string Name, Transform Parent, Action OnClick)
		{
			Button Button = Add<Button>(Make(Name, Parent));
			if (null != OnClick)
			{
				// A null OnClick leaves the button without a listener. Otherwise the Action is
				// wrapped, because onClick takes a UnityAction.
				Button.onClick.AddListener(delegate { OnClick(); });
			}
			return Button;
		}

		private static Text Label(string Name, Transform Parent, string Content)
		{
			Text Label = Add<Text>(Make(Name, Parent));
			Label.text = Content;
			return Label;
		}

		/// <summary>
		/// A blank placeholder picture.
		/// </summary>
		private static Sprite Art(string Name)
		{
			return new Sprite(Name);
		}

		/// <summary>
		/// A blank placeholder clip of the given length.
		/// </summary>
		private static AudioClip Clip(string Name, float Seconds)
		{
			// At 1000 samples per second and one channel, Seconds * 1000 samples gives a clip of
			// the requested length. For example, 0.3 seconds gives 300 samples.
			return AudioClip.Create(Name, (int)(Seconds * 1000f), 1, 1000, false);
		}

		/// <summary>
		/// The position is set before parenting and SetParent keeps world positions, so x and y are
		/// always world coordinates.
		/// </summary>
		private static GameObject Make(string Name, Transform Parent = null, float x = 0f, float y = 0f)
		{
			GameObject Made = new GameObject(Name);
			Made.transform.position = new Vector3(x, y, 0);
			if (null != Parent)
			{
				Made.transform.SetParent(Parent);
			}
			return Made;
		}

		/// <summary>
		/// Each call adds a new component, so adding the same type twice gives two, as with the two
		/// flick gestures.
		/// </summary>
		private static T Add<T>(GameObject Holder) where T : Component
		{
			return Holder.AddComponent<T>();
		}
	}
}
