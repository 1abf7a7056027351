/*
 * Checks music and sound effects through a level: the fade-in, saved volumes taking effect,
 * switches at music triggers and for double score, and the reactions to coins, pause, death,
 * respawn and the end. Music looks up the Music AudioSource on each use, and AssertMusic checks
 * its clip, its volume to three decimals, and that it plays.
 */
using Example;
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
	private AudioSource Music
	{
		get { return Find<AudioSource>("Music"); }
	}

	private void AssertMusic(string Clip, float Volume)
	{
		Assert.Equal(Clip, Music.clip.name);
		Assert.Equal(Volume, Music.volume, 3);
		Assert.True(Music.isPlaying);
	}

	[Fact]
	public void MusicFadesInThenSwitchesAtTriggersAndForDoubleScore()
	{
		PersistManager Saver = new PersistManager();
		Saver.Data.Settings.MusicVolume = 0.5f;
		Saver.Data.Settings.SoundEffectsVolume = 0.4f;
		Saver.Persist();
		Start();
		Play("click", "Level1", "wait", "2", "click", "Activation", "wait", "0.5");
		// Half a second after activation the listener is still muted and the coin sound is at full
		// volume; a second later the saved 0.4 applies.
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(1f, Find<AudioSource>("CoinSound").volume);
		Play("wait", "1");
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(0.4f, Find<AudioSource>("CoinSound").volume, 3);
		Assert.False(Music.isPlaying);
		Play("wait", "1");
		// The music is still fading in toward the saved 0.5.
		Assert.InRange(Music.volume, 0.01f, 0.49f);

		// A switch while the music still fades in.
		Teleport(58f, 1f);
		Play("right", "0.6", "wait", "2");
		AssertMusic("CaveMusic", 0.5f);
		Play("left", "0.8", "wait", "2");
		AssertMusic("Music", 0.5f);

		// A second double score while the first one's music plays keeps it to its own end.
		Object.Instantiate(Host.Find("DoubleScorePotion")).transform.position = new Vector3(150f, 1f, 0f);
		Teleport(18f, 1f);
		Play("right", "0.5", "wait", "2");
		AssertMusic("DoubleScoreMusic", 0.5f);
		Teleport(150f, 1f);
		Play("wait", "4");
		AssertMusic("DoubleScoreMusic", 0.5f);
		Play("wait", "4");
		AssertMusic("Music", 0.5f);
	}

	[Fact]
	public void SoundFollowsCoinsPauseDeathRespawnAndTheEnd()
	{
		StartLevel();
		Play("wait", "1");
		AudioSource Coin = Find<AudioSource>("CoinSound");
		AudioSource Death = Find<AudioSource>("DeathSound");
		Teleport(7.6f, 1f);
		Assert.True(Coin.isPlaying);
		Play("click", "PauseButton");
		Assert.False(Coin.isPlaying);
		Assert.False(Music.isPlaying);
		Play("click", "Resume");
		Assert.True(Coin.isPlaying);
		AssertMusic("Music", 1f);

		Teleport(78f, Scenes.HazardRow + 1f);
		Play("right", "0.5");
		Assert.True(Death.isPlaying);
		Play("wait", "1");
		// After the death the music stays silent until the respawn, then plays at full volume
		// again.
		Assert.Equal(0f, Music.volume);
		Play("wait", "2.5");
		Assert.Contains("Respawn", Host.Log);
		Assert.False(Death.isPlaying);
		AssertMusic("Music", 1f);

		Teleport(88f, 1f);
		Play("right", "1");
		Assert.Contains("LevelComplete", Host.Log);
		Assert.False(Music.isPlaying);
	}
}
