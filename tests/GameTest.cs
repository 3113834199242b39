/*
 * Each test starts the engine stand-in blank, with the start program's scene builders, a fixed
 * Random seed, a fresh persistentDataPath and the game's HTTP pointed at a closed local port (the
 * server down) unless the test starts the server stand-in.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Scenes.RegisterAll();
		EngineHost.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Screen.SetResolution(640, 1136, false);
		UnityEngine.Random.InitState(1);
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9");
	}

	public void Dispose()
	{
		EngineHost.Reset();
		Directory.Delete(Application.persistentDataPath, true);
	}

	protected static void Load(string scene) { EngineHost.LoadScene(scene); }
	protected static void Frames(int count) { EngineHost.RunFrames(count); }
	protected static GameObject Find(string name) { return EngineHost.FindAny(name); }
	protected static void Tap(string name) { EngineHost.Tap(GameObject.Find(name)); }
	protected static void Fire(string name, string method, string arg = null) { Find(name).SendMessage(method, arg); Frames(1); }
	protected static bool Logged(string text) { lock (EngineHost.Lines) return EngineHost.Lines.Any(l => l != null && l.Contains(text)); }
	protected static bool Bool(string name, string flag) { return Find(name).GetComponent<Animator>().GetBool(flag); }

	/// <summary>Runs frames until the condition holds, giving real time to HTTP; fails after ten seconds.</summary>
	protected static void FramesUntil(Func<bool> condition)
	{
		for (int i = 0; i < 1000 && !condition(); i++) {
			Frames(1);
			Thread.Sleep(10);
		}
		Assert.True(condition(), "condition not reached");
	}
}
