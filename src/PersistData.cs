using System.Collections.Generic;

/// <summary>
/// Everything the game saves between runs: settings, scores, play time and Facebook state.
/// </summary>
public class PersistData
{
	public PersistSettings Settings = new PersistSettings();

	public List<PersistScore> Scores = new List<PersistScore>();

	public float TotalPlayTime;

	public int HighestLevel;

	public PersistFacebook Facebook = new PersistFacebook();

	/// <summary>
	/// The player's choices.
	/// </summary>
	public class PersistSettings
	{
		public Player.Characters ActiveCharacter = Player.Characters.Ivy;

		public bool ShowControls;

		public bool ShowHowToPlay = true;

		public float SoundEffectsVolume = 1.0f;

		public float MusicVolume = 1.0f;

		public bool VibrationEnabled = true;
	}

	/// <summary>
	/// Whether the player liked the page, and the ids of the friends already invited.
	/// </summary>
	public class PersistFacebook
	{
		public bool Liked;

		public List<string> Invites = new List<string>();
	}
}
