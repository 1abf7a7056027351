using System;
using System.Linq;
using Collectables;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;

public class ScratchTests : GameTest
{
	private readonly ITestOutputHelper Out;
	public ScratchTests(ITestOutputHelper O) { Out = O; }

	private void Say(string S) { Out.WriteLine(S); }
	private string Events(int From) { return string.Join(",", Host.Log.Skip(From)); }

	[Fact]
	public void Coins()
	{
		StartLevel();
		int n = Host.Log.Count;
		Teleport(7f, 1f);
		Play("right", "1");
		Say("pos " + Player.transform.position + " coins " + Player.Coins + " hud " + Find<Text>("CoinsText").text + " ev " + Events(n));
		Play("wait", "3");
		Say("coin active " + (Host.Find("Coin") != null ? Host.Find("Coin").transform.position.ToString() : "none"));
		n = Host.Log.Count;
		Teleport(19f, 1f);
		Play("right", "0.6");
		Say("pos " + Player.transform.position + " coins " + Player.Coins + " ev " + Events(n));
		Play("wait", "6");
		Play("right", "0.2");
		Say("pos " + Player.transform.position + " coins " + Player.Coins + " ev " + Events(n));
		n = Host.Log.Count;
		Teleport(27.5f, 1f);
		Say("lives " + Player.Lives + " ev " + Events(n) + " notice " + Find<Text>("NotificationText").text);
		Teleport(31.5f, 1f);
		Say("limit " + Manager.GetLevelConfig().TimeBonusLimit + " ev " + Events(n)+ " notice " + Find<Text>("NotificationText").text);
		n = Host.Log.Count;
		Teleport(35.8f, 1f);
		Play("wait", "2");
		foreach (Coin C in UnityEngine.Object.FindObjectsOfType<Coin>()) Say("coin " + C.transform.position + " " + C.Collected);
		Say("coins " + Player.Coins + " ev " + Events(n) + " notice " + Find<Text>("NotificationText").text);
		Play("wait", "3");
		Say("coins " + Player.Coins + " ev " + Events(n));
	}

	[Fact]
	public void Hazards()
	{
		StartLevel();
		float[] Xs = { 10, 20, 30, 40, 50, 60, 70, 80 };
		foreach (float X in Xs)
		{
			int n = Host.Log.Count;
			Player.Lives = 3;
			Teleport(X - 1.2f, 31f);
			Play("right", "0.3", "wait", "1");
			Animator A = Player.GetComponent<Animator>();
			Say(X + " pos " + Player.transform.position + " dead " + Player.IsDead + " type " + A.GetInteger("TypeOfDeath") + " rend " + Player.RendererIvy.GetComponent<Renderer>().enabled + " ev " + Events(n));
			Play("wait", "4");
			Say("   after pos " + Player.transform.position + " dead " + Player.IsDead + " health " + Player.Health + " lives " + Player.Lives + " ev " + Events(n));
		}
	}

	[Fact]
	public void More()
	{
		StartLevel();
		int n = Host.Log.Count;
		Teleport(20f, 31f);
		for (int i = 0; i < 8 && !Player.IsDead; i++) Play("wait", "0.5");
		Say("flames dead " + Player.IsDead + " " + Player.GetComponent<Animator>().GetInteger("TypeOfDeath") + " " + Events(n));
		Play("wait", "3");
		n = Host.Log.Count;
		Teleport(50f, 31f);
		foreach (ParticleEmitter E in UnityEngine.Object.FindObjectsOfType<ParticleEmitter>()) Say("emitter " + E.name + " " + E.Emitted + " at " + E.transform.position);
		Play("wait", "3");
		foreach (ParticleEmitter E in UnityEngine.Object.FindObjectsOfType<ParticleEmitter>()) Say("emitter after " + E.name + " " + E.Emitted);
		n = Host.Log.Count;
		Teleport(70f, 31f);
		Transform W = Host.Find("Wasp").transform;
		Say("wasp " + W.position + " " + Events(n));
		Play("wait", "1");
		Say("wasp " + W.position + " " + Player.transform.position + " " + Events(n));
		Play("wait", "3");
		Say("wasp " + W.position + " " + Player.transform.position + " " + Events(n));
		Play("wait", "1");
		Say("wasp " + W.position);
		// checkpoint
		Teleport(50f, 1f);
		Say("respawnpoint " + Player.RespawnPoint);
		n = Host.Log.Count;
		Teleport(80f, 31f);
		Play("wait", "2.5");
		Say("pos " + Player.transform.position + " lives " + Player.Lives + " " + Events(n));
		Play("wait", "2");
		n = Host.Log.Count;
		Teleport(80f, 31f);
		Play("wait", "3");
		Say("pos " + Player.transform.position + " lives " + Player.Lives + " state " + Manager.CurrentState + " " + Events(n) + " ts " + Time.timeScale);
		Say("continue " + (Host.Find("ContinueAd") != null) + " gameover " + (Host.Find("GameoverRestart") != null));
	}

	[Fact]
	public void Flame()
	{
		StartLevel();
		int n = Host.Log.Count;
		Collider2D C = Find<Collider2D>("Flames");
		Teleport(20f, 31f);
		for (int i = 0; i < 16; i++) { Play("wait", "0.25"); Say(Time.time + " en " + C.enabled + " pos " + Player.transform.position + " dead " + Player.IsDead + " " + Events(n)); }
	}

	[Fact]
	public void Moves()
	{
		StartLevel();
		Transform L = Host.Find("LoopPlatform").transform;
		Transform S = Host.Find("StepPlatform").transform;
		Transform E = Host.Find("MovingElement").transform;
		Transform P = Host.Find("PingPong").transform;
		for (int i = 0; i < 6; i++) { Play("wait", "0.5"); Say(Time.time + " L " + L.position + " S " + S.position + " E " + E.position + " P " + P.position); }
		Teleport(L.position.x, 63.3f);
		for (int i = 0; i < 6; i++) { Play("wait", "0.5"); Say(Time.time + " L " + L.position + " player " + Player.transform.position + " parent " + Player.transform.parent); }
		Play("right", "1");
		Say(Time.time + " L " + L.position + " player " + Player.transform.position + " parent " + Player.transform.parent);
		Play("wait", "1");
		Say(Time.time + " L " + L.position + " player " + Player.transform.position + " parent " + Player.transform.parent);
		Teleport(30f, 63.3f);
		for (int i = 0; i < 6; i++) { Play("wait", "0.5"); Say(Time.time + " S " + S.position + " player " + Player.transform.position + " parent " + Player.transform.parent); }
		Teleport(20f, 31f);
		Teleport(10f, 31f);
		Vector3 At = L.position;
		Play("wait", "1.5");
		Say("dead " + Player.IsDead + " L " + At + " -> " + L.position + " S " + S.position);
		Play("wait", "1");
		Say("dead " + Player.IsDead + " L " + At + " -> " + L.position + " S " + S.position);
		Teleport(66f, 1f);
		Controller2d C = Player.GetComponent<Controller2d>();
		Say("water " + C.MaxSpeed + " " + C.JumpForce);
		Play("right", "0.5");
		Say("water " + C.MaxSpeed + " " + C.JumpForce + " " + Player.transform.position);
		Play("right", "1");
		Say("water " + C.MaxSpeed + " " + C.JumpForce + " " + Player.transform.position);
	}

	[Fact]
	public void Checks()
	{
		StartLevel();
		Teleport(36f, 1f);
		Play("wait", "1");
		Say("coins " + Player.Coins);
		Play("wait", "2", "left", "0.3");
		Say("player " + Player.transform.position);
		Play("wait", "1.5");
		foreach (Coin C in UnityEngine.Object.FindObjectsOfType<Coin>()) Say("coin " + C.transform.position + " " + C.Collected);
		Say("coins " + Player.Coins);
		Teleport(19.8f, 1f);
		Play("wait", "6");
		Teleport(22f, 1f);
		Say("coins after double end " + Player.Coins);
		Teleport(70f, 60.5f);
		Say("stepped " + Find<Animator>("StepOn").GetBool("SteppedOn"));
		Teleport(73f, 60.5f);
		Say("stepped " + Find<Animator>("StepOn").GetBool("SteppedOn"));
		Teleport(73f, 1f);
		Controller2d C2 = Player.GetComponent<Controller2d>();
		Say("water " + C2.MaxSpeed + " " + C2.JumpForce);
		Play("right", "0.5");
		Say("water " + C2.MaxSpeed + " " + C2.JumpForce + " " + Player.transform.position);
	}

	[Fact]
	public void Nre()
	{
		StartLevel();
		Play("wait", "5");
		Say("reset");
		Engine.Reset();
		Say("done");
	}
}
