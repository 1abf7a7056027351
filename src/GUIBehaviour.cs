using UnityEngine;

/// <summary>
/// Base of the GUI buttons and panels: hears every event and hands level loads and resumes on to
/// the game manager.
/// </summary>
public abstract class GUIBehaviour : EventListener
{
    /// <summary>
    /// Does nothing; GUI elements that react to events override it.
    /// </summary>
    public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null)
    {
    }

    public virtual void LoadLevel(int Level)
    {
        GameManager.LoadLevel(Level);
    }

    /// <summary>
    /// Loads the level after the highest one reached.
    /// </summary>
    public virtual void LoadLevel()
    {
        GameManager.LoadLevel();
    }

    public virtual void LoadNextLevel()
    {
        GameManager.LoadLevel();
    }

    public virtual void ResumeGame()
    {
        GameManager.ResumeGame();
    }
}
