/*
 * Represents the player unit, which shows the renderer for the chosen character, holds coins and
 * lives, and runs the spawn, death and respawn sequences. Awake hides the player until Initialize
 * is called, and both Initialize and Respawn finish with the same timed sequence that freezes the
 * body and blocks input. Damage lowers health, and at zero Die reduces lives and, after
 * RespawnTime, either respawns or ends the game. Events mark respawns, deaths and initialization
 * for other components.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : Unit 
{
    public enum Characters
    {
	Ivy,
	Evy
    };

    private Controller2d _Controller;

    public GameObject RendererIvy,
		      RendererEvy;

    private GameObject Renderer;
    
    public PlayerRespawn RespawnPoint;

    private Vector3 StartPosition;

    public AudioSource	AudioInitialization;

    public float InitializationTime		= 1.5f;

    private IDamage LastDamage			= null;

    public int _Lives				= 1;

    public bool IsDead				= false;

    private int _Coins				= 0;

    public Characters Character
    {
	get { return GameSettings.ActiveCharacter; }
    }

    public static string Tag
    {
	get
	{
	    return "Player";
	}
    }

    public override Type GetUnitType()
    {
	return Type.Player;
    }

    public override List<Type> GetEnemyUnitTypes()
    {
	// Builds a new list containing only Enemy on each call.
	List<Type> Types = new List<Type>();
	Types.Add(Type.Enemy);
	return Types;
    }

    public Controller2d Controller
    {
	get
	{
	    // Fetched lazily and cached on the first access.
	    if (null == _Controller)
	    {
		_Controller = GetComponent<Controller2d>();
	    }
	    
	    return _Controller;
	}
    }

    public int Lives
    {
	get { return _Lives; }
	set
	{
	    // Clamps at zero, so extra decrements such as Lives-- cannot go negative.
	    if (value <= 0)
	    {
		_Lives = 0;
	    }
	    else
	    {
		_Lives = value;
	    }
	}
    }

    public int Coins
    {
	get { return _Coins; }
    }

    public override void Awake()
    {
	base.Awake();
	
	// Both sprites are cleared and both renderers hidden before the chosen character's renderer is
	// enabled.
	RendererEvy.GetComponent<SpriteRenderer>().sprite = null;
	RendererIvy.GetComponent<SpriteRenderer>().sprite = null;

	RendererEvy.SetActive(false);
	RendererIvy.SetActive(false);

	if (Player.Characters.Evy == Character)
	{
	    RendererEvy.SetActive(true);
	    Renderer = RendererEvy;
	}
	else
	{
	    RendererIvy.SetActive(true);
	    Renderer = RendererIvy;
	}
	
	StartPosition = MyTransform.position;
	
	// The player starts inactive, so Initialize must run before it appears or moves.
	gameObject.SetActive(false);
    }

    public void Initialize()
    {
	gameObject.SetActive(true);
	// Detaching from any parent keeps a platform that carried it from affecting the reset
	// position.
	MyTransform.SetParent(null);
	MyTransform.position = StartPosition;
	StartCoroutine(_Initialize());
    }

    public void Respawn()
    {
	GameManager.InputAllowed = false;
    
	if (null == RespawnPoint)
	{
	    MyTransform.position = StartPosition;
	}
	else
	{
	    // Takes x and y from the respawn point but keeps the starting z.
	    MyTransform.position = new Vector3(RespawnPoint.transform.position.x, RespawnPoint.transform.position.y, StartPosition.z);
	}

	Health = MaxHealth;

	IsDead = false;

	MyAnimator.SetInteger(GameConstants.Animations.Params.TypeOfDeath.Name, GameConstants.Animations.Params.TypeOfDeath.Values.None);

	// Undoes the hiding done by OnDeath for Eat, Wasp or unknown deaths.
	Renderer.GetComponent<Renderer>().enabled = true;
	gameObject.SetActive(true);

	// Raised before the initialization sequence, and MovingPlatform restarts on it.
	RaiseEvent(EventManager.Events.Respawn, this);
		
	StartCoroutine(_Initialize());
    }

    private IEnumerator _Initialize()
    {
	RaiseEvent(EventManager.Events.PlayerInitializeStart, this);

	GameManager.InputAllowed = false;

	// The body stays asleep and input stays off for InitializationTime seconds, 1.5 by default.
	MyRigidbody2D.Sleep();

	AudioInitialization.Play();

	MyAnimator.SetBool(GameConstants.Animations.Params.Initializing, true);
	yield return new WaitForSeconds(InitializationTime);
	MyAnimator.SetBool(GameConstants.Animations.Params.Initializing, false);
	MyAnimator.SetBool(GameConstants.Animations.Params.IsInitialized, true);

	GameManager.InputAllowed = true;

	MyRigidbody2D.WakeUp();

	RaiseEvent(EventManager.Events.PlayerInitializeComplete, this);
    }

    public void AddCoins(int Amount)
    {
	_Coins += Amount;
    }

    public override void Die()
    {
	// The IsDead guard stops repeated damage from counting one death twice.
	if (IsDead) return;

	IsDead = true;

	Health = 0;
	Lives--;

	RaiseEvent(EventManager.Events.Died, this);

	StartCoroutine(OnDeath());
    }

    protected override IEnumerator OnDeath()
    {
	GameManager.InputAllowed = false;

	MyRigidbody2D.velocity = Vector3.zero;
	RaiseEvent(EventManager.Events.HandheldVibrate, 100);

	if (null != LastDamage)
	{
	    // The last recorded damage selects the death animation, while Eat and Wasp simply hide the
	    // renderer.
	    switch (LastDamage.GetTypeOfDamage())
	    {
		case Damage.Type.Burn : MyAnimator.SetInteger(GameConstants.Animations.Params.TypeOfDeath.Name, GameConstants.Animations.Params.TypeOfDeath.Values.Burn); break;
		case Damage.Type.Poison: MyAnimator.SetInteger(GameConstants.Animations.Params.TypeOfDeath.Name, GameConstants.Animations.Params.TypeOfDeath.Values.Poison); break;
		case Damage.Type.Eat:
		case Damage.Type.Wasp: Renderer.GetComponent<Renderer>().enabled = false; break;
		default: MyAnimator.SetInteger(GameConstants.Animations.Params.TypeOfDeath.Name, GameConstants.Animations.Params.TypeOfDeath.Values.Default); break;
	    }

	    MyAnimator.SetTrigger(GameConstants.Animations.Triggers.Death);
	}
	else	Renderer.GetComponent<Renderer>().enabled = false;

	yield return new WaitForSeconds(RespawnTime);

	// With the default single life, the first death leaves 0 lives and ends the game.
	if (Lives > 0)	Respawn();
	else		GameManager.Gameover();
    }

    public override IEnumerator OnReceiveDamage(Component Sender, IDamage Damage)
    {
	LastDamage = Damage;

	// Fatal damage sets health to zero no matter how much health remains.
	if (Damage.IsFatal())	Health = 0;
	else			Health -= Damage.GetAmount();

	if (Health <= 0)
	{
	    Die();
	}

	yield break;
    }
}
