using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using PRIDALIN;
using Xunit;

// The engine stand-in is global, like Unity: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts afresh: no saved prefs, every object gone, time at 0, input on. The scenes are
/// built with the start's own builders (example/Scenes.cs) or the test's, then frames are run.
/// </summary>
public abstract class GameTest : System.IDisposable
{
	/// <summary>The build index of every scene loaded since the test began.</summary>
	protected readonly List<int> Loaded = new List<int>();

	protected GameTest()
	{
		File.Delete("PlayerPrefs.txt");
		Host.Scenes = Scenes.Build;
		Host.ShowLogs = false;
		Host.Reset();
		InputX.enabled = true;
		MainScreen.isVocalOn = true;
		SceneManager.sceneLoaded += (scene, mode) => Loaded.Add(scene.buildIndex);
	}

	/// <summary>A script that threw during the test fails it, though Unity would only have logged it.</summary>
	public void Dispose() { Assert.Empty(Host.Errors); }

	protected static void Tap(Vector3 world) { Scenes.Tap(world); }
	protected static void Press(Vector3 world) { Host.Press(Camera.main.WorldToScreenPoint(world)); }
	protected static void MoveTo(Vector3 world) { Host.Move(Camera.main.WorldToScreenPoint(world)); }
	protected static Vector3 At(string name) { return GameObject.Find(name).transform.position; }
}
