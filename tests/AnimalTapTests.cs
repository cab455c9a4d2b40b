/*
 * Checks AnimalMouseUp: tapping the cat turns input off, lifts the cat and plays its letter clip
 * and then its name on the vocal source, before input returns. With input already off, a tap plays
 * nothing and the cat stays put.
 */
using System.Linq;
using UnityEngine;
using PRIDALIN;
using Xunit;

/// <summary>Tap an animal.</summary>
public class AnimalTapTests : GameTest
{
	[Fact]
	public void ATappedAnimalJumpsAndSaysItsLetterThenItsName()
	{
		AudioSource vocal = Build();
		Tap(At("Cat"));
		Assert.False(InputX.enabled);
		Host.Run(0.24f);
		Assert.True(At("Cat").y > 0.9f);
		Assert.Equal(new[] { "C" }, vocal.Played.Select(c => c.name));
		// By 1.04 s in all, the name has followed the letter, the jump is over and the cat is back
		// at (1, 0, 0).
		Host.Run(0.8f);
		Assert.Equal(new[] { "C", "Cat" }, vocal.Played.Select(c => c.name));
		Assert.True(InputX.enabled);
		Assert.Equal(new Vector3(1, 0, 0), At("Cat"));
	}

	[Fact]
	public void ATapWhileInputIsOffDoesNothing()
	{
		AudioSource vocal = Build();
		InputX.enabled = false;
		Tap(At("Cat"));
		Host.Run(1.1f);
		Assert.Empty(vocal.Played);
		Assert.Equal(new Vector3(1, 0, 0), At("Cat"));
	}

	static AudioSource Build()
	{
		Scenes.Sound();
		GameObject root = Scenes.Root("Tap");
		Scenes.Camera(root.transform);
		GameObject cat = Scenes.Obj("Cat", root.transform, new Vector3(1, 0, 0), Vector3.one);
		Scenes.Obj("Shadow", cat.transform, Vector3.zero);
		Scenes.Add<AnimalMouseUp>(cat, a => { a.CharClip = Scenes.Clip("C"); a.AnimalName = Scenes.Clip("Cat"); });
		root.SetActive(true);
		return SoundManager._Instance.Vocal_AudioSource;
	}
}
