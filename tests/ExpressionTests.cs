/*
 * Checks the expression scripts through the state names each Animator records in States. The
 * driver's sad, horn and bye each return to idle, and animal and random controllers cycle idle
 * clips and break off for a tap or for drinking. Sad clips follow an idle time, and
 * SetInstanceAsPerAnimal picks the controller on a given animal.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Character expressions.</summary>
public class ExpressionTests : GameTest
{
	[Fact]
	public void TheDriverPlaysSadHornAndByeThenIdles()
	{
		GameObject root = Scenes.Root("Train");
		MonkeyAnimationController driver = Scenes.Driver(root.transform);
		root.SetActive(true);
		driver.PlaySadExpression();
		Host.Run(1.5f);
		driver.PlayHornExpression();
		Host.Run(1.5f);
		driver.PlayByeExpression();
		Host.Run(1.5f);
		Assert.Equal(new[] { "idle", "sad", "idle", "horn", "idle", "bye", "idle" }, driver.playerAnimator.States);
	}

	[Fact]
	public void IdleCyclesPlayTheirClipsInOrderAndATapReturnsToIdle()
	{
		AnimalAnimationController cat = Character<AnimalAnimationController>("Cat", (c, a) =>
		{
			c.idealClips = new[] { Scenes.Anim("a", 0.5f), Scenes.Anim("b"), Scenes.Anim("c") };
			c.TapAnimationClips = new[] { Scenes.Anim("jump", 0.6f) };
			c.AnimalAnimator = a;
			c.PlayOnEnable = true;
		});
		RandomAnimationController boy = Character<RandomAnimationController>("Boy", (r, a) =>
		{
			r.RandomClip = Array.ConvertAll(new[] { "r0", "r1", "r2", "r3", "r4" }, n => Scenes.Anim(n));
			r.Character_Animator = a;
			r.SadTime = 5;
			r.PlayOnEnable = true;
		});
		// In 2.6 s the cat plays four clips: "a" (0.5 s long), then "b", then "b" or "c", then "a"
		// again. The third is the only one not fixed.
		Host.Run(2.6f);
		var states = cat.AnimalAnimator.States;
		Assert.Equal(new[] { "a", "b", "a" }, new[] { states[0], states[1], states[3] });
		Assert.Contains(states[2], new[] { "b", "c" });
		Assert.Equal(4, states.Count);
		cat.PlayTapExpression();
		Host.Run(0.7f);
		Assert.Equal(new[] { "jump", "a" }, states.GetRange(4, 2));
		// The boy runs his random clips in order, r0 to r2, then one of r3 and r4, then r0 again.
		Host.Run(1);
		states = boy.Character_Animator.States;
		Assert.Equal(new[] { "r0", "r1", "r2" }, states.GetRange(0, 3));
		Assert.Contains(states[3], new[] { "r3", "r4" });
		Assert.Equal("r0", states[4]);
		Assert.Equal(5, states.Count);
	}

	[Fact]
	public void DrinkingStopsTheRunningCyclesUntilItsClipsEnd()
	{
		RandomAnimationController boy = Character<RandomAnimationController>("Boy", (r, a) =>
		{
			r.RandomClip = Array.ConvertAll(new[] { "r0", "r1", "r2", "r3", "r4" }, n => Scenes.Anim(n));
			r.SadClip = Array.ConvertAll(new[] { "s0", "s1", "s2", "s3", "s4" }, n => Scenes.Anim(n));
			r.ExtraClip = Array.ConvertAll(new[] { "e0", "sip", "gulp" }, n => Scenes.Anim(n));
			r.Character_Animator = a;
			r.PlayOnEnable = true;
		});
		// Half a second in, only r0 has started. Drinking then plays the first sad clip and the
		// extra clips from index 1 on, with nothing after them within 1.8 s.
		Host.Run(0.5f);
		boy.PlayDrinkingExpressions();
		Host.Run(1.8f);
		Assert.Equal(new[] { "r0", "s0", "sip", "gulp" }, boy.Character_Animator.States);
	}

	[Fact]
	public void SadClipsComeAfterTheIdleTimeAndAPressRestartsIt()
	{
		AnimationController face = Character<AnimationController>("Face", (f, a) =>
		{
			f.playerAnimator = a;
			f.RandomClip = new[] { Scenes.Anim("idle") };
			f.sadClip = new[] { Scenes.Anim("sad") };
			f.timeInterval = 1;
			f.sadTime = 3;
			f.isOnEnablePlay = f.isOnMouseDownReset = true;
		});
		var states = face.playerAnimator.States;
		// With timeInterval 1 and sadTime 3, no sad clip has come by 1.5 s. Three more seconds add
		// an idle and then three sad clips.
		Host.Run(1.5f);
		Assert.DoesNotContain("sad", states);
		Host.Run(3);
		Assert.Equal(new[] { "idle", "sad", "sad", "sad" }, states.GetRange(2, 4));
		Host.Press(Vector3.zero);
		Assert.Equal("idle", states[states.Count - 1]);
	}

	[Fact]
	public void EachAnimalNameReachesItsOwnController()
	{
		AnimalAnimationController cat = Character<AnimalAnimationController>("Cat", (c, a) => { });
		AnimalAnimationController tiger = Character<AnimalAnimationController>("Tiger", (c, a) => { });
		cat.SetInstanceAsPerAnimal(tiger.transform);
		Assert.Same(tiger, AnimalAnimationController.Instance);
		cat.SetInstanceAsPerAnimal(cat.transform);
		Assert.Same(cat, AnimalAnimationController.Instance);
	}

	/// <summary>A character with an Animator and its expression script, filled, then woken.</summary>
	static T Character<T>(string name, Action<T, Animator> fill) where T : MonoBehaviour
	{
		// The Animator is added before the script so that fill can hand it over. The root is
		// activated last, so the script wakes with its fields already set.
		GameObject root = Scenes.Root(name + "Scene");
		GameObject go = Scenes.Obj(name, root.transform, Vector3.zero);
		Animator animator = Scenes.Add<Animator>(go);
		T c = Scenes.Add<T>(go, t => fill(t, animator));
		root.SetActive(true);
		return c;
	}
}
