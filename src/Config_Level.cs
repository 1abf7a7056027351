using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The level setup of a scene: every scene of the game by build index, and this level's time
/// limit, score multipliers and coins needed for a star.
/// </summary>
public class Config_Level : EventListener
{
    /// <summary>
    /// Every scene by build index: the menu first, then the playable levels, then a last,
    /// non-playing scene.
    /// </summary>
    public List<Level> Levels = new List<Level>();

    /// <summary>
    /// Seconds for the time star and the hard time limit; extra time is added to it.
    /// </summary>
    public float TimeBonusLimit = 60f;

    public float LevelCompletedMultiplier = 1.0f;

    public float CoinBonusMultiplier = 1.5f;

    public float TimeBonusMultiplier = 2.0f;

    public int MinCoinsNeededForStar = 10;

    /// <summary>
    /// The levels between the menu and the last scene.
    /// </summary>
    public List<Level> PlayableLevels
    {
        get
        {
            if (Levels.Count < 2)
            {
                return new List<Level>();
            }
            return Levels.GetRange(1, Levels.Count - 2);
        }
    }

    /// <summary>
    /// The highest index of the playable levels, 0 when there are none.
    /// </summary>
    public int HighestPlayableLevel
    {
        get
        {
            List<Level> Playable = PlayableLevels;
            return Playable.Count > 0 ? Playable.Max( e => e.Index ) : 0;
        }
    }

    /// <summary>
    /// Extra time (seconds as a float) lengthens this level's time limit.
    /// </summary>
    public override void OnEvent(object Sender, EventManager.Events TypeOfEvent, object Param = null)
    {
        if (EventManager.Events.AddTime == TypeOfEvent)
        {
            TimeBonusLimit += Convert.ToSingle(Param);
        }
    }

    /// <summary>
    /// One scene of the game.
    /// </summary>
    [Serializable]
    public class Level
    {
        /// <summary>
        /// The scene's build index.
        /// </summary>
        public int Index;

        /// <summary>
        /// The best stored score of this level, or null.
        /// </summary>
        public PersistScore HighScore
        {
            get
            {
                return GameManager.GetInstance().GetGameDataReader().GetHighScore(Index);
            }
        }
    }
}
