using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using Custom.UI;

/**
<summary>
G.A.M.E. GameManager.
</summary>
*/
public class GameManager : MonoBehaviour
{
	/**
	<summary>
	Holds the current status.
	</summary>
	*/
	public GameState CurrentState = GameState.Menu;

	private AsyncOperation AsyncLoadingStatus = null;
	private bool IsLoadingLevel = false;
	public bool AllowSceneActivation = false;

	private Config_Level _LevelConfig = null;
	private PersistManager _PersistManager = null;
	private AdvertisementManager _AdvertisementManager = null;
	private GameDataReader _GameDataReader = null;
	private Assets.Scripts.UnitManager.UnitManager _UnitManager = null;

	private static bool _IsQuiting = false;

	private bool LevelCompleted = false;

	// The part of this scene's PlayTime already added to TotalPlayTime.
	private float CountedPlayTime = 0.0f;

	private static GameManager _Instance = null;

	public static bool IsQuiting
	{
		get
		{
			return _IsQuiting;
		}
	}

	public bool IsTouchEnabled
	{
		get
		{
			return SystemInfo.deviceType == DeviceType.Handheld;
		}
	}

	public bool IsLevelCompleted
	{
		get
		{
			return LevelCompleted;
		}
	}

	/// <summary>
	/// Creates a host GameObject on demand; Awake on that new component then registers it as the
	/// singleton.
	/// </summary>
	public static GameManager GetInstance ()
	{
		if (null == _Instance)
		{
			_Instance = new GameObject( typeof(GameManager).Name ).AddComponent<GameManager>();
		}

		return _Instance;
	}

	private bool _InputAllowed = true;

	/**
	<summary>
	G.A.M.E.'s user-input status.
	</summary>
	<remarks>
	Changes raise the EventManager's InputAllowed/InputDisallowed events.
	</remarks>
	<value>
	A bool value.
	</value>
	<seealso cref="EventManager"/>
	*/
	public bool InputAllowed
	{
		get
		{
			return _InputAllowed;
		}
		set
		{
			// Events fire only on a real change, so setting the same value twice raises nothing.
			bool HasChanged = (_InputAllowed != value);

			_InputAllowed = value;

			if (HasChanged)
			{
				if (true == value)
				{
					EventManager.GetInstance().RaiseEvent( null, EventManager.Events.InputAllowed);
				}
				else
				{
					EventManager.GetInstance().RaiseEvent( null, EventManager.Events.InputDisallowed);
				}
			}

		}
	}

	/**
	<summary>
	Returns the current play time.
	</summary>
	*/
	public float PlayTime
	{
		get
		{
			// Time since the current scene loaded, scaled by timeScale, so it stops while the game
			// is paused and starts over on every load.
			return Time.timeSinceLevelLoad;
		}
	}

   /**
   <summary>
   Implements Awake.
   </summary>
   */
   public void Awake ()
   {
   		// A duplicate manager, for example one placed in a later scene, destroys itself so the
   		// first instance survives scene loads.
   		if (_Instance == null)
		{
			_Instance = this;
		}
		else if( _Instance != this)
		{
			Debug.Log("Gamemanager " + _Instance.GetInstanceID() + " says: Instance with ID " + GetInstanceID() + " was destroyed");
			DestroyImmediate(this.gameObject);
			return;
		}

		DontDestroyOnLoad(this.gameObject);

		// When nothing is loading, this only waits for a Config_Level and then runs
		// OnLoadLevelDone for the first scene.
		StartCoroutine ( WaitForLoadLevelDone() );
		StartCoroutine ( PlayTimer() );

		Cursor.visible = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		_AdvertisementManager = null;
	}

	/**
	<summary>
	Implements OnDestroy.
	</summary>
	*/
	public void OnDestroy ()
	{
		DestroyImmediate(_LevelConfig);
		_LevelConfig = null;

		_UnitManager = null;
		_AdvertisementManager = null;
	}

	public void OnApplicationQuit ()
	{
		_IsQuiting = true;

		AddPlayTime();
		GetPersistManager().Persist();
	}

	public void OnApplicationPause ()
	{
		AddPlayTime();
		GetPersistManager().Persist();
	}

	/// <summary>
	/// Adds the play time since it was last added, so each stretch of play is counted once.
	/// </summary>
	private void AddPlayTime ()
	{
		GetPersistManager().Data.TotalPlayTime += PlayTime - CountedPlayTime;
		CountedPlayTime = PlayTime;
	}

	/**
	<summary>
	Returns the current Config_Level.
	</summary>
	<remarks>
	Performs an object lookup if there is no matching reference stored.
	</remarks>
	<returns>
	The current Config_Level.
	</returns>
	<seealso cref="Config_Level">
	*/
	public Config_Level GetLevelConfig ()
	{
		if (null == _LevelConfig)
		{
			// Found by searching the scene; the cached reference is cleared only in OnDestroy, so
			// after a scene change it can point to a destroyed object.
			_LevelConfig = GameObject.FindObjectOfType (typeof (Config_Level)) as Config_Level;
		}

		return _LevelConfig;
	}

	/**
	<summary>
	Returns the current PersistManager.
	</summary>
	<remarks>
	Creates a new instance if there is none stored.
	</remarks>
	<returns>
	The current PersistManager.
	</returns>
	<seealso cref="PersistManager">
	*/
	public PersistManager GetPersistManager ()
	{
		if (null == _PersistManager)
		{
			_PersistManager = new PersistManager();
		}
		return _PersistManager;
	}

	/**
	<summary>
	Returns the AdvertisementManager.
	</summary>
	<returns>
	The current AdvertisementManager.
	</returns>
	<seealso cref="AdvertisementManager">
	*/
	public AdvertisementManager GetAdvertisementManager ()
	{
		if (null == _AdvertisementManager)
		{
			_AdvertisementManager = new AdvertisementManager();
		}
		return _AdvertisementManager;
	}

	/**
	<summary>
	Returns the GameDataReader instance.
	</summary>
	<returns>
	The GameDataReader instance.
	</returns>
	<seealso cref="GameDataReader">
	*/
	public GameDataReader GetGameDataReader ()
	{
		if (null == _GameDataReader)
		{
			// Wraps the persist manager's data object at creation time; set _GameDataReader to
			// null to build it again.
			_GameDataReader = new GameDataReader (GetPersistManager().Data);
		}
		
		return _GameDataReader;
	}

	/**
	<summary>
	Returns the UnitManager instance.
	</summary>
	<returns>
	The UnitManager instance.
	</returns>
	<seealso cref="Assets.Scripts.UnitManager.UnitManager">
	*/
	public Assets.Scripts.UnitManager.UnitManager GetUnitManager ()
	{
		if (null == _UnitManager)
		{
			_UnitManager = new Assets.Scripts.UnitManager.UnitManager ();
		}
		
		return _UnitManager;
	}

	/**
	<summary>
	Gamemanager's supported global game states.
	</summary>
	*/
	public enum GameState
	{
		Menu,
		Paused,
		Playing
	}

   /**
   <summary>
   Triggers DisplayMenu on the EventManager.
   </summary>
   <seealso cref="EventManager">
   */
   public void DisplayMenu ()
   {
		CurrentState = GameState.Menu;
		EventManager.GetInstance().RaiseEvent( null, EventManager.Events.DisplayMenu);

		// Level 0 is treated as the menu scene throughout.
		LoadLevel(0);
   }

   /**
   <summary>
   Triggers PauseGame on the EventManager.
   </summary>
   <seealso cref="EventManager">
   */
   public void PauseGame ()
   {
   		InputAllowed = false;
   		CurrentState = GameState.Paused;
		EventManager.GetInstance().RaiseEvent( null, EventManager.Events.PauseGame);
		// timeScale is set after the event, so listeners still run at normal speed during the
		// call.
		Time.timeScale = 0.0f;
   }

   /**
   <summary>
   Triggers ResumeGame on the EventManager.
   </summary>
   <seealso cref="EventManager">
   */
   public void ResumeGame ()
   {
   		// Time is restored before the event so listeners see the game running.
   		Time.timeScale = 1.0f;

   		CurrentState = GameState.Playing;
		EventManager.GetInstance().RaiseEvent( null, EventManager.Events.ResumeGame);
		InputAllowed = true;
   }

   /**
   <summary>
   Triggers GameOver on the EventManager.
   </summary>
   <seealso cref="EventManager">
   */
   public void Gameover ()
   {
		InputAllowed = false;
		CurrentState = GameState.Menu;

		// While loading, time is left as the loader set it so the load sequence is not frozen.
		if (false == IsLoadingLevel)
		{
			Time.timeScale = 0.0f;
		}

		EventManager.GetInstance().RaiseEvent( null, EventManager.Events.GameOver, GetUnitManager().Player);
   }

   	public void TimeOver ()
	{
		InputAllowed = false;
		Time.timeScale = 0.0f;
		CurrentState = GameState.Menu;
		EventManager.GetInstance().RaiseEvent( null, EventManager.Events.TimeOver, GetUnitManager().Player);
	}

	/**
	<summary>
	Triggers LevelComplete on the EventManager.
	Param:
	Player The current player instance.
	</summary>
	<seealso cref="EventManager">
	<seealso cref="Player">
	*/
	public void LevelComplete ()
	{
		// Runs only while playing, so a second call after completion or time-over does nothing.
		if (CurrentState != GameState.Playing)
		{
			return;
		}

		LevelCompleted = true;

		Time.timeScale = 0.0f;

		InputAllowed = false;
		CurrentState = GameState.Menu;

		Player Player = (Player) GetUnitManager().Player;

		// The multipliers compound. Example: 100 coins, with multipliers 1.0, 1.5 and 2.0, gives
		// 100, then 150, then 300; finishing in 30 of 60 seconds then adds 150 for a total of 450.
		int FinalScore = Player.Coins;

		Config_Level _Config_Level = GetLevelConfig ();
		float LevelDuration = PlayTime;

		List<PersistScore.Star> Stars = new List<PersistScore.Star>();

		Stars.Add(new PersistScore.Star(PersistScore.Star.StarType.LevelCompleted, _Config_Level.LevelCompletedMultiplier));
		FinalScore = (int) Math.Floor( FinalScore * _Config_Level.LevelCompletedMultiplier );

		if (Player.Coins >= _Config_Level.MinCoinsNeededForStar)
		{
			// Every star is stored as StarType.LevelCompleted, so stars can only be told apart by
			// their multiplier.
			Stars.Add(new PersistScore.Star(PersistScore.Star.StarType.LevelCompleted, _Config_Level.CoinBonusMultiplier));
			FinalScore = (int) Math.Floor( FinalScore * _Config_Level.CoinBonusMultiplier );
		}

		//if level completed in time bonus time limit
		if (LevelDuration <= _Config_Level.TimeBonusLimit)
		{
			Stars.Add(new PersistScore.Star(PersistScore.Star.StarType.LevelCompleted, _Config_Level.TimeBonusMultiplier));
			FinalScore = (int) Math.Floor( FinalScore * _Config_Level.TimeBonusMultiplier );

			//Add time bonus
			if (LevelDuration < _Config_Level.TimeBonusLimit)
			{
				// The extra points are in proportion to the time left in the limit; at exactly the
				// limit nothing is added.
				FinalScore += (int) Math.Floor( FinalScore * ((_Config_Level.TimeBonusLimit - LevelDuration) / _Config_Level.TimeBonusLimit) );
			}
		}

		// The new score must be appended last, because GetLatestScore reads the last entry of the
		// list.
		GetPersistManager().Data.Scores.Add ( new PersistScore(Stars, FinalScore, Player.Coins, DateTime.Now, PlayTime, Application.loadedLevel));
		if (Application.loadedLevel > GetPersistManager().Data.HighestLevel)
		{
			GetPersistManager().Data.HighestLevel = Application.loadedLevel;
		}

		AddPlayTime();
		GetPersistManager().Persist();

		//Refresh GameDataReader for new scores
		_GameDataReader = null;

		EventManager.GetInstance().RaiseEvent( null, EventManager.Events.LevelComplete, Player);

		//Check for highscore
		PersistScore latestPersistScore = GetGameDataReader().GetLatestScore(Application.loadedLevel);
		PersistScore highPersistScore = GetGameDataReader().GetHighScore(Application.loadedLevel);

		// A high score is reported when the new entry is the first one found with the top score,
		// so tying an older score does not count.
		if (latestPersistScore.Equals(highPersistScore))
		{
			EventManager.GetInstance().RaiseEvent( null, EventManager.Events.Highscore, highPersistScore);
		}
	}

	/**
	<summary>
	Triggers LoadLevelStart on the EventManager.
	Sets Time.timeScale to 1.0f.
	</summary>
	<param name="Level">
	An int representing the level index number to be loaded.
	</param>
	<param name="Timeout">
	The amount of time to wait before beginning the sequence.
	</param>
	<seealso cref="EventManager">
	*/
	public void LoadLevel(int Level, float Timeout = 1.0f)
	{
		IsLoadingLevel = true;

		Time.timeScale = 1.0f;
		EventManager.GetInstance().RaiseEvent( null, EventManager.Events.LoadLevelStart, Level);

		StartCoroutine( _LoadLevel(Level, Timeout) );
	}

    /// <summary>
    /// Waits out the delay, then until the scene can be streamed, then until any earlier async load
    /// has been cleared.
    /// </summary>
    private IEnumerator _LoadLevel(int Level, float Timeout)
    {
		// Real-time delays are needed if the caller freezes time, but LoadLevel has already set
		// timeScale to 1 so this delay can pass.
		yield return new WaitForSeconds(Timeout);

		while (Application.CanStreamedLevelBeLoaded(Level) == false)
		{
			yield return null;
		}

		while (null != AsyncLoadingStatus)
		{
			yield return null;
		}

		InputAllowed = false;
		Time.timeScale = 0.0f;
		CurrentState = GameState.Menu;

		AllowSceneActivation = false;
		// Activation is held back so the progress UI can wait for the player; only the menu and
		// the last level switch over on their own.
		AsyncLoadingStatus = Application.LoadLevelAsync(Level);
		AsyncLoadingStatus.allowSceneActivation = false;
		AllowSceneActivation = (Level == 0 || (null != GetLevelConfig() && GetLevelConfig().Levels.Last().Index == Level));

		// Relies on AsyncLoadingStatus being set before this starts; otherwise the coroutine skips
		// straight to waiting for a config.
		StartCoroutine( WaitForLoadLevelDone() );
    }

	/**
	<summary>
	Triggers LoadLevelStart on the EventManager with the next level index as param.
	</summary>
	<seealso cref="EventManager">
	*/
	public void LoadLevel()
	{
		int CurrentLevel = GetGameDataReader().GetHighestLevel();
		int NextLevel = CurrentLevel + 1;

		// Past the highest configured level index, play goes back to the menu scene.
		if (NextLevel > GetLevelConfig().Levels.Max( e => e.Index ))
		{
			//Restart the game
			LoadLevel(0);
		}
		else
		{
			//Load the next level
			LoadLevel(NextLevel);
		}
	}

	public void RestartLevel ()
	{
        // Input is turned on at once, even though the load later turns it off again until the load
        // completes.
        LoadLevel (Application.loadedLevel);
		InputAllowed = true;
	}

	/**
	<summary>
	Triggers LoadLevelDone.
	</summary>
	*/
	public void OnLoadLevelDone ()
	{
		IsLoadingLevel = false;
		Time.timeScale = 1.0f;
		// The menu and the last configured level count as non-playing scenes, so the time limit
		// does not run on them.
		if (0 == Application.loadedLevel || GetLevelConfig().Levels.Last().Index == Application.loadedLevel)
		{
			CurrentState = GameState.Menu;
		}
		else
		{
			CurrentState = GameState.Playing;
		}

		LevelCompleted = false;
		CountedPlayTime = 0.0f;

		EventManager.GetInstance().RaiseEvent( null, EventManager.Events.LoadLevelDone);
	}

   	private IEnumerator PlayTimer ()
	{
		while(true)
		{
			// Checked once per second of scaled time, so it stops while timeScale is 0; the time
			// bonus limit also serves as the hard time limit.
			if (false == LevelCompleted && CurrentState == GameState.Playing && PlayTime > GetLevelConfig().TimeBonusLimit)
			{
				TimeOver ();
			}
			
			yield return new WaitForSeconds(1.0f);
		}
	}

   	public IEnumerator WaitForLoadLevelDone ()
	{
		if (null != AsyncLoadingStatus)
		{
			LevelLoadProgress LoadProgress = GameObject.FindObjectOfType<LevelLoadProgress>();
			LevelActivationButton ActivationButton = GameObject.FindObjectOfType<LevelActivationButton>();

			// Unity keeps progress at 0.9 while scene activation is held back, so the bar is
			// filled to 1 by hand.
			while(AsyncLoadingStatus.progress < 0.9f)
			{
				LoadProgress.SendMessage (GameConstants.MessageListeners.OnProgressUpdate, AsyncLoadingStatus.progress);
				yield return null;
			}

			LoadProgress.SendMessage (GameConstants.MessageListeners.OnProgressUpdate, 1f);
			// Both receivers must exist in the current scene; a missing one causes a null
			// reference here.
			if (false == AllowSceneActivation)
			{
				LoadProgress.SendMessage (GameConstants.MessageListeners.OnActivationAllowed);
				ActivationButton.SendMessage (GameConstants.MessageListeners.OnActivationAllowed);
			}
			// Resumes only once AllowSceneActivation is set from outside, normally by the
			// activation button.
			while (false == AllowSceneActivation)
			{
				yield return null;
			}

			AsyncLoadingStatus.allowSceneActivation = true;
			while (false == AsyncLoadingStatus.isDone)
			{
				yield return null;
			}
			// Cleared so the next _LoadLevel call can go ahead.
			AsyncLoadingStatus = null;
		}

		// After activation the cached config may be a destroyed one from the previous scene;
		// Unity's null check catches that, which makes the getter search again.
		while (null == GetLevelConfig())
		{
			yield return null;
		}

		OnLoadLevelDone();
	}   	
}
