using System;
using System.Collections.Generic;

/// <summary>
/// One stored result of a completed level.
/// </summary>
public class PersistScore
{
	public List<Star> Stars;

	public int Score;

	public int Coins;

	public DateTime Date;

	public float TimeToComplete;

	public int Level;

	/// <summary>
	/// Used when the score is read back from the saved file.
	/// </summary>
	public PersistScore ()
	{
		Stars = new List<Star>();
	}

	public PersistScore (List<Star> Stars, int Score, int Coins, DateTime Date, float TimeToComplete, int Level)
	{
		this.Stars = Stars;
		this.Score = Score;
		this.Coins = Coins;
		this.Date = Date;
		this.TimeToComplete = TimeToComplete;
		this.Level = Level;
	}

	/// <summary>
	/// A star earned in a level, with the multiplier it applied to the score.
	/// </summary>
	public class Star
	{
		public enum StarType
		{
			LevelCompleted
		}

		public StarType TypeOfStar;

		public float Multiplier;

		public Star ()
		{
		}

		public Star (StarType TypeOfStar, float Multiplier)
		{
			this.TypeOfStar = TypeOfStar;
			this.Multiplier = Multiplier;
		}
	}
}
