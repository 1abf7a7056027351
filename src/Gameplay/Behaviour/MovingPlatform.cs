/*
 * Extends MovingTransform so a platform can halt when the player dies and restart its path on
 * respawn, and it ignores trigger stays while the player is dead.
 */
namespace Gameplay.Behaviour
{
    using UnityEngine;

    public class MovingPlatform : MovingTransform
    {
	public bool StopOnPlayerDie = true;

	private bool PlayerIsDead = false;

	public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null)
	{
	    if (StopOnPlayerDie)
	    {
		// Only a death raised by a Player stops the tween, while a respawn from any sender clears
		// the flag.
		if (EventManager.Events.Died == TypeOfEvent && Sender is Player)
		{
		    PlayerIsDead = true;
		    
		    iTween.Stop(gameObject);
		}
		else if (EventManager.Events.Respawn == TypeOfEvent)
		{
		    PlayerIsDead = false;
		    
		    // Calls Start again, which restarts a looping path or returns a player-triggered
		    // platform to its start position.
		    Start();
		}
	    }
	}

	public override void OnTriggerStay2D(Collider2D Other)
	{
	    if (!StopOnPlayerDie || !PlayerIsDead) base.OnTriggerStay2D(Other);
	}
    }
}
