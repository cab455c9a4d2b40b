/*
 * Plays the balloon phase through taps and timed waits, reading the game's state back from sound
 * channels, textures and the driver's animator. Named taps the vocal button and takes the animal
 * from the last Fx clip. It then finds the balloon whose text texture carries that animal's index.
 * The first test runs four rounds, with one wrong tap in the first, and expects a bogie per round,
 * the saved "Phase2" flag and scene 9. The second checks that the balloons bob until the right one
 * is tapped, then hold at y 1.5, and that Escape leaves for scene 10.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PRIDALIN;
using Xunit;

/// <summary>Phase 2, pop the balloons.</summary>
public class Phase2Tests : GameTest
{
	[Fact]
	public void TheNamedAnimalsBalloonFillsTheNextBogieForFourRoundsThenScene9()
	{
		SoundManager sound = Scenes.Sound();
		Phase2Manager phase = Scenes.Phase2();
		Animator driver = MonkeyAnimationController.Instance.playerAnimator;
		List<int> heard = new List<int>();
		Host.Run(10);
		for (int round = 0; round < 4; round++)
		{
			// Each round names a fresh animal, and the check below keeps all four distinct.
			int right = Named(phase, out int animal);
			Assert.DoesNotContain(animal, heard);
			heard.Add(animal);
			// Four different text textures keep the lookup in Named unambiguous.
			Assert.Equal(4, phase.Texts.Select(Text).Distinct().Count());
			if (round == 0)
			{
				// (right + 1) % 4 is always a different slot, for example 3 goes to 0, so this tap
				// is always wrong and must not fill the first bogie.
				Tap(phase.Balloons[(right + 1) % 4].transform.position);
				Assert.Equal("sad", driver.States.Last());
				Host.Run(1.1f);
				Assert.False(phase.AnimalBogies[0].activeSelf);
			}
			// The bogie filled is the one for this round, not the one for the animal.
			Tap(phase.Balloons[right].transform.position);
			Host.Run(1.6f);
			Assert.True(phase.AnimalBogies[round].activeSelf);
			Assert.Equal(Scenes.Animals[animal], phase.AnimalBogies[round].GetComponent<Renderer>().material.mainTexture.name);
			Host.Run(4);
		}
		Host.Run(9);
		// The flag is read after four rounds and a 9 s wait, together with a single load of scene
		// 9.
		Assert.Equal(1, PlayerPrefs.GetInt("Phase2"));
		Assert.Equal(new[] { 9 }, Loaded);
	}

	[Fact]
	public void BalloonsBobInARoundAndParkAtOneAndAHalfOnceStoppedAndEscapeLeaves()
	{
		SoundManager sound = Scenes.Sound();
		Phase2Manager phase = Scenes.Phase2();
		Host.Run(10);
		// 9 starts above any height the balloons take, so low ends as the lowest y seen over 100
		// steps; below 1 shows they moved.
		float low = 9;
		for (int i = 0; i < 100; i++, Host.Step())
			low = Math.Min(low, phase.Balloons.Min(b => b.transform.localPosition.y));
		Assert.True(low < 1);
		Tap(phase.Balloons[Named(phase, out _)].transform.position);
		// Once the right balloon is tapped, every balloon must sit at exactly 1.5 on each of 120
		// steps.
		for (int i = 0; i < 120; i++, Host.Step())
			Assert.All(phase.Balloons, b => Assert.Equal(1.5f, b.transform.localPosition.y));
		Host.Run(3);
		Host.ReleaseKey(KeyCode.Escape);
		// Escape plays the tap clip on the Extra channel, loads scene 10 and leaves InputX
		// enabled.
		Assert.Equal("animal tap", sound.Extra_AudioSource.Played.Last().name);
		Assert.Equal(new[] { 10 }, Loaded);
		Assert.True(InputX.enabled);
	}

	static string Text(GameObject text) { return text.GetComponent<Renderer>().material.mainTexture.name; }

	/// <summary>Asks the vocal button for the round's animal, as a child would; returns the slot of its balloon.</summary>
	static int Named(Phase2Manager phase, out int animal)
	{
		Tap(At("VocalButton"));
		Host.Run(0.5f);
		// The copy into a is needed because C# lets no lambda use an out parameter. The animal is
		// the Scenes.Animals index of the clip name with " sound" removed.
		int a = animal = Array.IndexOf(Scenes.Animals, SoundManager._Instance.Fx_AudioSource.Played.Last().name.Replace(" sound", ""));
		return Array.FindIndex(phase.Texts, t => Text(t) == a.ToString());
	}
}
