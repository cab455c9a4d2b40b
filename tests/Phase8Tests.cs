/*
 * Phase 8 on top of DragScene: four slots, three cars and six wheels shared with the upper wheels.
 * The first test expects the prompt to be repeated for the same animal while nothing is dropped.
 * Four right drops then light one car each, capped at three, and the train leaves for scene 9. The
 * second test covers a wrong drop and a tap, whose sound goes to the Fx channel. The third checks
 * that a tap just before the next prompt does not leave input locked or the animal pulled forward.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Phase 8, the train round.</summary>
public class Phase8Tests : GameTest
{
	static readonly string[] Names = { "Elephant", "Girraf", "Monkey", "crocodile", "Tiger" };

	static dynamic Build()
	{
		return DragScene.Build<Phase8AnimalManager, Phase8Sound>(Names, 4, (m, s, root) =>
		{
			Transform train = m.train;
			m.viewCompleteParticles = Scenes.Particles("View", root);
			s.byebyeVocal = Scenes.Clip("bye bye");
			// All four quad parents are the train itself.
			m.quadParent = new[] { train, train, train, train };
			// new int[3] only sets the count; the lambda ignores its element.
			m.trainBoggies = Array.ConvertAll(new int[3], i => Scenes.Obj("Car", train, Vector3.zero));
			m.trainWheels = m.trainWheelUper = Array.ConvertAll(new int[6], i => Scenes.Obj("Wheel", train, Vector3.zero));
		});
	}

	[Fact]
	public void FourPromptedAnimalsFillFourCarsThenTheTrainLeaves()
	{
		dynamic m = Build();
		GameObject[] cars = m.trainBoggies;
		Transform[] slots = m.targetPos;
		Func<int> prompts = () => SoundManager._Instance.Vocal_AudioSource.Played.Count(c => c.name == "find the");
		// At 7 s the first animal is named; by 15.5 s only one prompt has played, and by 17.5 s a
		// second prompt names the same animal again.
		Host.Run(7);
		string named = DragScene.Heard();
		Host.Run(8.5f);
		Assert.Equal(1, prompts());
		Host.Run(2);
		Assert.Equal(2, prompts());
		Assert.Equal(named, DragScene.Heard());
		for (int i = 0; i < 4; i++)
		{
			named = DragScene.Heard();
			DragScene.Drag(named, slots[i].position);
			Assert.Equal(named, slots[i].GetComponent<Renderer>().material.mainTexture.name);
			Host.Run(4);
			// With three cars, Math.Min keeps the count at 3 after the fourth fill: 1, 2, 3, 3.
			Assert.Equal(Math.Min(i + 1, 3), cars.Count(c => c.activeSelf));
		}
		Host.Run(8);
		Assert.Equal(new[] { 9 }, Loaded);
		Assert.Equal(1, PlayerPrefs.GetInt("Phase8"));
	}

	[Fact]
	public void AWrongAnimalSaddensTheDriverAndATapPlaysItsSound()
	{
		dynamic m = Build();
		Host.Run(7);
		string other = Names.First(n => n != DragScene.Heard());
		Transform slot = m.targetPos[0];
		DragScene.Drag(other, slot.position);
		Assert.Equal("try again", DragScene.Heard());
		Assert.Equal("sad", DragScene.Face());
		Assert.False(slot.gameObject.activeSelf);
		Tap(At(other));
		Assert.Equal(other + " sound", SoundManager._Instance.Fx_AudioSource.Played.Last().name);
		Assert.Equal(-3, At(other).z);
	}

	[Fact]
	public void ATapJustBeforeTheNextPromptStillEndsItsLock()
	{
		dynamic m = Build();
		Transform[] slots = m.targetPos;
		Host.Run(7);
		string named = DragScene.Heard();
		// The tap comes 1.2 s after a right drop; 3 s later the next animal must differ, input
		// must be enabled and the tapped animal back at z 0.
		DragScene.Drag(named, slots[0].position);
		Host.Run(1.2f);
		string other = Names.First(n => n != named);
		Tap(At(other));
		Host.Run(3);
		string next = DragScene.Heard();
		Assert.NotEqual(named, next);
		Assert.True(PRIDALIN.InputX.enabled);
		Assert.Equal(0, At(other).z);
		DragScene.Drag(next, slots[1].position);
		Assert.Equal(next, slots[1].GetComponent<Renderer>().material.mainTexture.name);
	}
}
