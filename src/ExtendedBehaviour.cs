using UnityEngine;

/**
<summary>
Represents a extended Behaviour for GameObjects.
</summary>
*/
public abstract class ExtendedBehaviour : _TransformBehaviour
{
	/**
	<summary>
	Returns the game manager instance.
	</summary>
	*/
	public GameManager GameManager
	{
		// Each access goes through GameManager.GetInstance, which creates the manager object if
		// none exists yet.
		get
		{
			return GameManager.GetInstance ();
		}
	}

	protected GameDataReader GameDataReader
	{
		get
		{
			// Returns whatever reader the manager holds now; the manager drops its reader after a
			// level is completed, so caching it here could leave stale scores.
			return GameManager.GetGameDataReader ();
		}
	}
	protected PersistData.PersistSettings GameSettings {
		get
		{
			return GameDataReader.GetSettings ();
		}
	}

	protected IAdvertisementService GetAdvertisementService (bool Reward)
	{
		return GameManager.GetAdvertisementManager ().GetAdvertisementService (Reward);
	}

	protected Assets.Scripts.UnitManager.UnitManager UnitManager {
		get
		{
			return GameManager.GetUnitManager ();
		}
	}

	protected bool InputAllowed
	{
		get
		{
			return GameManager.InputAllowed;
		}
	}

	private Player _Player;
	/**
	<summary>
	Returns the game's player instance.
	</summary>
	*/
	protected Player Player
	{
		get
		{
			// Cached on first access; if the unit manager has no player yet this stays null and
			// the lookup is repeated next time.
			if (null == _Player)
			{
				// Hard cast: throws if the unit manager's Player is not a Player.
				_Player = (Player) UnitManager.Player;	
			}
			return _Player;
		}
	}

	protected Rigidbody2D _MyRigidbody2D;
	/**
	<summary>
	Returns the rigidbody component.
	</summary>
	*/
	public Rigidbody2D MyRigidbody2D
	{
		get
		{
			if (null == _MyRigidbody2D)
			{
				_MyRigidbody2D = GetComponent<Rigidbody2D> ();
			}
			return _MyRigidbody2D;
		}
	}

	protected bool HasAnimationPlayer
	{
		get
		{
			// The first answer is cached in a nullable bool, so an animator added later is never
			// noticed.
			if (_HasAnimator == null)
			{
				_HasAnimator = (null != MyAnimator);
			}
			return true == _HasAnimator;
		}
	}

	protected Animator _MyAnimator;
	protected bool? _HasAnimator;
	
	/**
	<summary>
	Returns the animator component.
	</summary>
	<remarks>
	It also tries to look for a animator in the parent and child hierarchies.
	</remarks>
	*/
	protected Animator MyAnimator
	{
		get
		{
			// Skipped once the has-flag is set, so a missing animator is searched for only once,
			// by the HasAnimationPlayer check or by the first read.
			if (_HasAnimator == null && null == _MyAnimator)
			{
				_MyAnimator = gameObject.GetComponent<Animator> ();

				if (null == _MyAnimator)
				{
					// Lookup order is self, then parents, then children; the first match wins.
					_MyAnimator = gameObject.GetComponentInParent<Animator> ();
				}
				if (null == _MyAnimator)
				{
					_MyAnimator = gameObject.GetComponentInChildren<Animator> ();
				}
			}
			return _MyAnimator;
		}
	}

	protected bool HasAudioSource
	{
		get
		{
			// Same one-time caching as for the animator: a result of false is kept for the
			// object's lifetime.
			if (_HasAudioSource == null)
			{
				_HasAudioSource = (null != MyAudioSource);
			}
			return true == _HasAudioSource;
		}
	}

	private AudioSource _MyAudioSource;
	private bool? _HasAudioSource;
	/**
	<summary>
	Returns the audio source component.
	</summary>
	*/
	public AudioSource MyAudioSource
	{
		get
		{
			if (_HasAudioSource == null && null == _MyAudioSource)
			{
				_MyAudioSource = gameObject.GetComponent<AudioSource>();
			}
			return _MyAudioSource;
		}
	}

	/**
	<summary>
	Play a audio clip on this objects position.
	</summary>
	<param name="Clip">
	The AudioClip that should be played on this object.
	</param>
	<param name="Volume">
	The volume of the audio clip btw. 0 and 1.
	</param>
	*/
	protected void Play (AudioClip Clip, float Volume = 1.0f)
	{
		if (true == HasAudioSource)
		{
			// With no source on this object, a temporary one is created at the current position,
			// so the clip does not follow the object.
			MyAudioSource.PlayOneShot(Clip, Volume);
		}
		else
		{
			AudioSource.PlayClipAtPoint(Clip, MyTransform.position, Volume);
		}
	}

	/**
	<summary>
	Implements Awake.
	</summary>
	*/
	public virtual void Awake()
	{}
	
	/**
	<summary>
	Implements Start.
	</summary>
	*/
	public virtual void Start()
	{
		// Forces both lookups during Start so the component searches do not run at first use in
		// play.
		_MyAnimator = MyAnimator;
		_MyAudioSource = MyAudioSource;
	}

	protected void RaiseEvent (EventManager.Events TypeOfEvent, object Param = null)
	{
		EventManager.GetInstance().RaiseEvent(this, TypeOfEvent, Param);
	}
	public void OpenUrl (string URL)
	{
		Application.OpenURL(URL);
	}
}
