using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using PRIDALIN;

/// <summary>
/// The start: does the host's part. It builds the first scene's sound manager and the level screen,
/// chooses phase 2, then pops the balloons as a child would, printing what it tapped, what played
/// and which scene loaded.
/// </summary>
static class Program
{
	static readonly Dictionary<AudioSource, int> heard = new Dictionary<AudioSource, int>();
	static Animator driver;
	static int driverSeen;

	static int Main()
	{
		Host.Scenes = Scenes.Build;
		Host.ShowLogs = false;
		Host.Reset();
		Phase2Manager phase = null;
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			Console.WriteLine("scene loaded: " + scene.buildIndex + " (" + scene.name + ")");
			if (scene.buildIndex == 2) phase = Scenes.Phase2();
		};

		SoundManager sound = Scenes.Sound();
		Scenes.LevelScreen();
		Run(1);
		Console.WriteLine("tap: Phase2");
		Tap(GameObject.Find("Phase2").transform.position);
		RunUntil(() => phase != null, 5);
		driver = MonkeyAnimationController.Instance.playerAnimator;

		// The train comes in, the balloons float down and the animal is named after the prompt.
		Run(10);
		bool wrongDone = false;
		for (int round = 1; round <= 4; round++)
		{
			int animal = LastAnimalHeard(sound);
			Console.WriteLine("round " + round + ": heard the " + Scenes.Animals[animal]);
			int right = Array.FindIndex(phase.Texts, t => t.GetComponent<Renderer>().material.mainTexture.name == animal.ToString());
			if (!wrongDone)
			{
				wrongDone = true;
				Pop(phase, (right + 1) % 4);
				Run(1.5f);
			}
			Pop(phase, right);
			if (round < 4)
			{
				// The next round begins once input is back on after the animal's flight and the horn.
				Run(5.5f);
				Console.WriteLine("tap: VocalButton");
				Tap(GameObject.Find("VocalButton").transform.position);
				Run(0.5f);
			}
		}
		RunUntil(() => SceneManager.GetActiveScene().buildIndex == 9, 30);
		Console.WriteLine("Phase2 rated: star " + PlayerPrefs.GetInt("Phase2") + " saved");
		return SceneManager.GetActiveScene().buildIndex == 9 && Host.Errors.Count == 0 ? 0 : 1;
	}

	static void Pop(Phase2Manager phase, int slot)
	{
		string text = phase.Texts[slot].GetComponent<Renderer>().material.mainTexture.name;
		Console.WriteLine("tap: " + phase.Balloons[slot].name + " (it says " + Scenes.Animals[int.Parse(text)] + ")");
		Tap(phase.Balloons[slot].transform.position);
	}

	/// <summary>The animal whose sound the effects channel played last.</summary>
	static int LastAnimalHeard(SoundManager sound)
	{
		AudioClip clip = sound.Fx_AudioSource.Played.Last(c => c.name.EndsWith(" sound"));
		return Array.IndexOf(Scenes.Animals, clip.name.Replace(" sound", ""));
	}

	static void Tap(Vector3 world)
	{
		Host.Press(Camera.main.WorldToScreenPoint(world));
		Report();
		Host.Release();
		Report();
	}

	static void Run(float seconds)
	{
		for (float t = 0; t < seconds; t += Host.FrameTime)
		{
			Host.Step();
			Report();
		}
	}

	static void RunUntil(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += Host.FrameTime)
		{
			Host.Step();
			Report();
		}
	}

	/// <summary>Prints what the sound manager's sources played and what the driver did since the last frame.</summary>
	static void Report()
	{
		SoundManager sound = SoundManager._Instance;
		foreach (AudioSource source in new[] { sound.Vocal_AudioSource, sound.Fx_AudioSource, sound.Extra_AudioSource, sound.Button_AudioSource })
		{
			int seen;
			heard.TryGetValue(source, out seen);
			for (; seen < source.Played.Count; seen++) Console.WriteLine("  plays: " + source.Played[seen].name);
			heard[source] = seen;
		}
		if (driver == null) return;
		for (; driverSeen < driver.States.Count; driverSeen++)
			if (driver.States[driverSeen] != "idle") Console.WriteLine("  driver: " + driver.States[driverSeen]);
	}
}
