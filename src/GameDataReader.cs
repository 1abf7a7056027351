/*
 * Answers queries over the PersistData it was built with: settings, scores overall or per level,
 * the highest and latest score, total play time and highest level. Each score query reads
 * Data.Scores again on every call, and the single-score queries return null on an empty list.
 */
using System.Collections.Generic;
using System.Linq;

/**
<summary>
G.A.M.E. GameDataReader.
</summary>
*/
public class GameDataReader
{
	private PersistData Data;

	public GameDataReader (PersistData Data)
	{
		this.Data = Data;
	}

	public PersistData.PersistSettings GetSettings ()
	{
		return Data.Settings;
	}
	

	public List<PersistScore> GetScores ()
	{
		// Returns the stored list itself, not a copy, so changes made by the caller show up in
		// Data.Scores.
		return Data.Scores;
	}
	
	public List<PersistScore> GetScores (int Level)
	{
		return GetScores().FindAll( e => e.Level == Level);
	}
	
	public PersistScore GetHighScore ()
	{
		List<PersistScore> Scores = GetScores();
		
		PersistScore HighScore = null;
		if (Scores.Count > 0)
		{
			// Takes the first entry whose Score equals the maximum, so on a tie the earliest-added
			// score wins; scores 5, 9, 9 give the first 9.
			HighScore = Scores.Where( e => e.Score == Scores.Max( i => i.Score)).First();
		}
		
		return HighScore;
	}
	
	public PersistScore GetHighScore (int Level)
	{
		List<PersistScore> Scores = GetScores(Level);
		
		PersistScore HighScore = null;
		if (Scores.Count > 0)
		{
			HighScore = Scores.Where( e => e.Score == Scores.Max( i => i.Score)).First();
		}
		
		return HighScore;
	}
	
	public PersistScore GetLatestScore ()
	{
		List<PersistScore> Scores = GetScores();
		
		PersistScore LatestScore = null;
		if (Scores.Count > 0)
		{
			// This is the last entry in list order; GameManager.LevelComplete appends each new
			// score, so it is the most recently added one.
			LatestScore = Scores.Last();
		}
		
		return LatestScore;
	}
	
	public PersistScore GetLatestScore (int Level)
	{
		List<PersistScore> Scores = GetScores(Level);
			
		PersistScore LatestPersistScore = null;
		if (Scores.Count > 0)
		{
			LatestPersistScore = Scores.Last();
		}
			
		return LatestPersistScore;
	}
	
	public float GetTotalPlaytime ()
	{
		return Data.TotalPlayTime;
	}

	public int GetHighestLevel()
	{
		return Data.HighestLevel;
	}
  }
