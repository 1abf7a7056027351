/*
 * A wasp that follows its path, turns to face where it flies and carries the player off screen.
 * When it touches a live player it raises WaspTake, raises its pitch, stops its tween and flies to
 * OutOfScreenTarget over TimeToOutOfScreenTarget, then deals fatal wasp damage. When the player
 * finishes initializing it clears its flags, animation and pitch, returns to the first path point
 * and runs Start again.
 */
using UnityEngine;
using Gameplay.Behaviour;

public class Wasp : MovingTransform
{
    public float PitchWhileFlyingOutOfScreen = 1.5f;

    public Transform OutOfScreenTarget;
    public float TimeToOutOfScreenTarget;

    private bool IsFlyingOutOfScreen;
    private bool PlayerIsDead;
    private bool IsFacingRight;
    private float LastXPos;

    public override void Awake()
    {
        base.Awake();
        // A negative x scale is taken to mean facing right.
        IsFacingRight = MyTransform.localScale.x < 0;
        LastXPos = MyTransform.position.x;
    }

    public override void Start()
    {
        base.Start();
        // The animator trigger is the player's Character value turned into text.
        MyAnimator.SetTrigger(Player.Character.ToString());
    }

    public void Update()
    {
        // Flips the sprite by negating the x scale when the x change since the last frame goes
        // against the facing.
        if ((!IsFacingRight && MyTransform.position.x > LastXPos) || (IsFacingRight && MyTransform.position.x < LastXPos))
        {
            IsFacingRight = !IsFacingRight;
            Vector3 Scale = MyTransform.localScale;
            Scale.x *= -1;
            MyTransform.localScale = Scale;
        }
        LastXPos = MyTransform.position.x;
    }

    public override void OnTriggerEnter2D(Collider2D Other)
    {
        // The flags keep the wasp from taking a player who is already dead or already being
        // carried off.
        if (!PlayerIsDead && !IsFlyingOutOfScreen && Other.isTrigger && Other.gameObject.CompareTag(GameConstants.TagPlayer))
        {
            IsFlyingOutOfScreen = true;
            MyAnimator.SetBool(GameConstants.Animations.Params.IsFlyingOutOfScreen, IsFlyingOutOfScreen);
            MyAudioSource.pitch = PitchWhileFlyingOutOfScreen;
            RaiseEvent(EventManager.Events.WaspTake, Other);
            iTween.Stop(gameObject);
            iTweenExtensions.MoveTo(gameObject, new Transform[] { MyTransform, OutOfScreenTarget }, TimeToOutOfScreenTarget, 0);
            Player.ReceiveDamage(this, new FatalDamage(Damage.Type.Wasp));
        }
    }

    public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null)
    {
        if (TypeOfEvent == EventManager.Events.PlayerInitializeComplete)
        {
            IsFlyingOutOfScreen = false;
            PlayerIsDead = false;
            MyAnimator.SetBool(GameConstants.Animations.Params.IsFlyingOutOfScreen, IsFlyingOutOfScreen);
            MyAudioSource.pitch = 1f;
            MyTransform.position = Path[0].position;
            // Start runs again so the wasp resumes its path and animator trigger.
            Start();
        }
        else if (TypeOfEvent == EventManager.Events.Died && Sender is Player)
        {
            PlayerIsDead = true;
        }
    }
}
