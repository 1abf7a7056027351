/*
 * Drives the player's 2D movement from keyboard axes or a touch joystick, along with jump and
 * slide requests from buttons and gesture events. Update turns requests into flag-driven actions,
 * while FixedUpdate does ground detection, horizontal velocity, animation parameters and recovery
 * when the body hangs motionless in the air. Sliding swaps to the slide colliders and blocks input
 * until the body stops. Water contact scales speed and jump force, and the matching exit undoes
 * that scaling.
 */
using System;
using System.Collections;
using TouchScript.Gestures;
using UnityEngine;

public class Controller2d : EventListener, IWaterContactListener
{
    public SimpleJoystick	Joystick;

    public Collider2D 	DefaultCollider,
			DefaultTrigger,
			SlideCollider,
			SlideTrigger;

    public AudioSource	AudioJump,
			AudioSlide,
			AudioStars;

    public ParticleSystem	SlideParticleSystem;

    public float	AudioStarsLength	= 1.5f,
			MaxSpeed		= 12f,
			JumpForce		= 6500f,
			JumpInverval		= 0.2f,
			SlideForce		= 2500f,
			SwimHorizontalForceCoefficient	= 0.5f,
			SwimVerticalForceCoefficient	= 0.95f;

    public bool IsFacingRight		= true,
		IsGrounded		= false;

    public Transform 	GroundCheck;

    public float GroundCheckRadius	= 0.2f;

    private float	NextJumpTime	= -1f;

    public LayerMask GroundLayerMask;

    private bool PerformJump	= false,
		PerformSlide	= false;

    /* Debug: Stuck! */

    public float	MaxTimeStuck			= 1f,
			HorizontalVelocityTresurehold	= 0.5f,
			TimeZeroHorizontlVelocityTreserhold = 0.3f;

    private float	TimeStuck			= 0f,
			TimeZeroHorizontlVelocity	= 0f;

    private int		StuckAttempts			= 0;

    /// <summary>
    /// Touch mode reads the joystick's x and otherwise reads the horizontal axis, with the result
    /// clamped to [-1, 1].
    /// </summary>
    public float HorizontalMovement
    {
	get
	{
	    float Movement;

	    if (GameManager.IsTouchEnabled)	Movement = Joystick.JoystickPosition.x;
	    else				Movement = Input.GetAxis(GameConstants.Orientation.Horizontal);

	    return Mathf.Clamp(Movement, -1, 1);
	}
    }

    public override void Awake()
    {
	base.Awake();

	if (GameManager.IsTouchEnabled)
	{
	    Joystick.gameObject.SetActive(true);

	    return;
	}
    }

    public void Update()
    {
	if (!GameManager.InputAllowed) return;

	// Requests from input and from OnEvent land in the same flags and are consumed here, once per
	// frame.
	if (Input.GetButtonDown(GameConstants.Input.Jump))		PerformJump		= true;
	if (!GameManager.IsTouchEnabled && Input.GetAxis(GameConstants.Input.Slide) < 0) PerformSlide = true;

	if (PerformSlide)
	{
	    PerformSlide = false;

	    StartCoroutine(Slide());
	}

	if (PerformJump)
	{
	    PerformJump = false;

	    Jump();
	}
    }

    public void FixedUpdate()
    {
	IsGrounded = Physics2D.OverlapCircle(GroundCheck.position, GroundCheckRadius, GroundLayerMask.value);

	MyAnimator.SetBool(GameConstants.Animations.Params.IsGrounded, IsGrounded);

	if (IsGrounded && GameManager.InputAllowed)
	{
	    float Movement = Mathf.Abs(HorizontalMovement);

	    // Partial input slows the run animation, for example input 0.25 gives a speed of
	    // sqrt(0.25) = 0.5, while input above 0.9 or below 0.1 plays at normal speed.
	    MyAnimator.speed =  ((Movement < 0.9) && (Movement > 0.1))? (float)Math.Sqrt(Movement) : 1;
	}
	else MyAnimator.speed = 1;

	if (!GameManager.InputAllowed) return;

	// Airborne time spent below 0.5 horizontal speed accumulates, and after 0.3 s the input stops
	// steering until the player is grounded again.
	if (!IsGrounded && Mathf.Abs(MyRigidbody2D.velocity.x) < HorizontalVelocityTresurehold)	TimeZeroHorizontlVelocity += Time.fixedDeltaTime;
	if (IsGrounded)	TimeZeroHorizontlVelocity = 0;

	if (IsGrounded || (TimeZeroHorizontlVelocity < TimeZeroHorizontlVelocityTreserhold))
	{
	    float Movement = HorizontalMovement;
	    
	    MyRigidbody2D.velocity = new Vector2((Movement * MaxSpeed), MyRigidbody2D.velocity.y);
	    
	    if      ((Movement  > 0) && (!IsFacingRight))	Flip();
	    else if ((Movement  < 0) && ( IsFacingRight))	Flip();
	}

	MyAnimator.SetFloat(GameConstants.Animations.Params.HorizontalSpeed, Mathf.Abs(MyRigidbody2D.velocity.x));
	MyAnimator.SetFloat(GameConstants.Animations.Params.VerticalSpeed, MyRigidbody2D.velocity.y);
	    
	// The body is treated as stuck when it is airborne and nearly still, so it is nudged 1 unit/s
	// the way it faces. After MaxTimeStuck seconds it flips once, and if it is still stuck it
	// flips again and respawns. TimeStuck is 0 when unset and otherwise holds a deadline.
	if (!IsGrounded && Mathf.Abs(MyRigidbody2D.velocity.sqrMagnitude) < 0.01f)
	{
	    MyRigidbody2D.velocity = new Vector2(IsFacingRight? 1 : -1, 0);

	    if (TimeStuck == 0)				TimeStuck = Time.time + MaxTimeStuck;
	    else if (Time.time > TimeStuck)
	    {
		++StuckAttempts;
		
		if (StuckAttempts == 1)
		{
		    TimeStuck = 0;
		    
		    Flip();
		}
		else
		{
		    StuckAttempts = 0;
		    TimeStuck = 0;
		    
		    // Flip must run before Respawn, because Respawn disables input and Flip does nothing
		    // without input.
		    Flip();
		    
		    Player.Respawn();
		}
	    }
	}
	else
	{
	    StuckAttempts = 0;
	    TimeStuck = 0;
	}
    }

    public void Jump()
    {
	if (!GameManager.InputAllowed) return;

	// Clearing IsGrounded and setting NextJumpTime keeps a second request in the same frame, or
	// within 0.2 s, from adding more force.
	if (IsGrounded && (NextJumpTime < Time.time))
	{
		MyRigidbody2D.AddForce(new Vector2(0, JumpForce));

		MyAnimator.SetBool(GameConstants.Animations.Params.IsGrounded, false);

		AudioJump.Play();

		NextJumpTime = Time.time + JumpInverval;
		IsGrounded = false;
	}
    }

    public IEnumerator Slide()
    {
	if (!GameManager.InputAllowed) yield break;

	float Movement = HorizontalMovement;

	if ((Movement != 0) && IsGrounded)
	{
		// Input stays blocked for the whole slide, which also ignores further jump and slide
		// requests.
		GameManager.InputAllowed = false;

		MyAnimator.SetBool(GameConstants.Animations.Params.Slide, true);

		SlideParticleSystem.Play();

		AudioSlide.Play();
		AudioStars.Play();

		SlideCollider.enabled = true;
		SlideTrigger.enabled = true;
		
		DefaultCollider.enabled = false;
		DefaultTrigger.enabled = false;
		
		// The magnitude factor is clamped to at least 0.5, so a light push still slides. For
		// example, input 0.3 gives 2500 × 0.5 × 0.3 = 375 N, and input -1 gives -2500 N.
		MyRigidbody2D.AddForce(new Vector2((SlideForce * Mathf.Clamp(Mathf.Abs(HorizontalMovement), 0.5f, 1) * Mathf.Clamp(HorizontalMovement, -1, 1)), 0));

		// Waiting for a fixed step lets the force take effect before the loop tests for zero
		// velocity.
		yield return new WaitForFixedUpdate();

		while (MyRigidbody2D.velocity.x != 0) yield return null;

		SlideCollider.enabled = false;
		SlideTrigger.enabled = false;
		
		DefaultCollider.enabled = true;
		DefaultTrigger.enabled = true;

		SlideParticleSystem.Stop();

		MyAnimator.SetBool(GameConstants.Animations.Params.Slide, false);

		// When the player died mid-slide, input stays disabled and the stars sound is left to
		// Respawn's sequence.
		if (!Player.IsDead)
		{
		    GameManager.InputAllowed = true;

		    float AudioStarVolume = AudioStars.volume;
		    // The volume fades linearly over AudioStarsLength, for example 1.0 over 1.5 s at about
		    // 0.67 per second, and is then restored for the next slide.
		    float Step = AudioStarVolume / AudioStarsLength;

		    while (AudioStars.volume > 0)
		    {
			AudioStars.volume -= Step * Time.deltaTime;

			yield return null;
		    }

		    AudioStars.Stop();
		    AudioStars.volume = AudioStarVolume;
		}
	}
    }

    private void Flip()
    {
	// Facing changes are ignored while input is disallowed, and listeners receive the new
	// direction through Flipped.
	if (!GameManager.InputAllowed) return;

	IsFacingRight = !IsFacingRight;

	Vector3 Scale = MyTransform.localScale;

	Scale.x *= -1;

	MyTransform.localScale = Scale;

	RaiseEvent(EventManager.Events.Flipped, IsFacingRight);
    }

    public void OnWaterContactEnter(Water2D Water)
    {
	MyAnimator.SetBool(GameConstants.Animations.Params.IsInWater, true);

	// Each enter must be paired with an exit to restore the values, for example MaxSpeed 12 → 6 in
	// water → 12 after leaving.
	MaxSpeed  *= SwimHorizontalForceCoefficient;
	JumpForce *= SwimVerticalForceCoefficient;
    }

    public void OnWaterContactExit(Water2D Water)
    {
	MyAnimator.SetBool(GameConstants.Animations.Params.IsInWater, false);

	MaxSpeed  /= SwimHorizontalForceCoefficient;
	JumpForce /= SwimVerticalForceCoefficient;
    }

    public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param)
    {
	if (TypeOfEvent == EventManager.Events.JumpButtonPressed)	PerformJump = true;
	else if (TypeOfEvent == EventManager.Events.SlideButtonPressed)	PerformSlide = true;
	else if (TypeOfEvent == EventManager.Events.Flicked)
	{
	    // Sender must be a FlickGesture. A horizontal flick slides, and any other direction jumps.
	    if (((FlickGesture)Sender).Direction == FlickGesture.GestureDirection.Horizontal)	PerformSlide = true;
	    else										PerformJump  = true;
	}
	else if (TypeOfEvent == EventManager.Events.Tabbed)
	{
	    PerformJump = true;
	}
    }
}
