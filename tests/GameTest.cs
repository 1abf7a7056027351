using System;
using System.IO;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's scenes on its own saved-data folder; the engine is static, so
/// tests run one at a time and the engine is reset after each.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Host.Echo = false;
		Application.persistentDataPath = DataPath;
		typeof(GameManager).GetField("_IsQuiting", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		typeof(EventManager).GetField("Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	protected GameManager Manager
	{
		get { return GameManager.GetInstance(); }
	}

	/// <summary>
	/// The data as saved in the test's folder now.
	/// </summary>
	protected static PersistData Saved
	{
		get { return new PersistManager().Data; }
	}

	protected Player Player
	{
		get { return Host.Player; }
	}

	/// <summary>
	/// Starts scene 0 with the example's options.
	/// </summary>
	protected void Start(params string[] Options)
	{
		string[] All = new string[Options.Length + 2];
		Options.CopyTo(All, 0);
		All[Options.Length] = "--data";
		All[Options.Length + 1] = DataPath;
		Host.Begin(All);
	}

	/// <summary>
	/// From the menu into level 1 until input is allowed.
	/// </summary>
	protected void StartLevel(params string[] Options)
	{
		Start(Options);
		Host.Run("click", "Level1", "wait", "2", "click", "Activation", "wait", "3");
	}

	protected void Play(params string[] Commands)
	{
		Host.Run(Commands);
	}

	/// <summary>
	/// Puts the player at a place of the level and lets one physics step pass.
	/// </summary>
	protected void Teleport(float x, float y)
	{
		Player.transform.position = new Vector3(x, y, 0);
		Player.MyRigidbody2D.velocity = Vector2.zero;
		Engine.Run(0.1f);
	}

	protected T Find<T>(string Name) where T : Component
	{
		return Host.Find(Name).GetComponent<T>();
	}

	public void Dispose()
	{
		Exception[] Errors = Engine.Errors.ToArray();
		Engine.Reset();
		if (Directory.Exists(DataPath))
		{
			Directory.Delete(DataPath, true);
		}
		Assert.Empty(Errors);
	}
}
