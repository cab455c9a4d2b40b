/*
 * Phase 4 tests and DragScene, the drag scene both this phase and phase 8 use. DragScene.Build
 * creates the train with hidden slots and marks, a sounds component, the manager, five tagged
 * animals and a vocal button. Fields are set through dynamic because the manager and sounds types
 * differ per phase, so a misspelt field name fails only at run time. Clip names mirror the animal
 * names, which lets Heard, Face and Drag read and steer the game by name. The tests expect a wrong
 * drop to be refused with a sad driver, and a tap to play the animal's sound and pull it to z -3.
 * A right drop fills the slot, and the train then leaves for scene 9. Taps are locked early, and a
 * drop must land close enough.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Phase 4, drag the named animal onto the train.</summary>
public class Phase4Tests : GameTest
{
	static readonly string[] Names = { "crocodile", "Turtle", "Deer", "Squirrel", "Monkey" };

	/// <summary>
	/// One slot by default; the second test asks for two.
	/// </summary>
	static dynamic Build(int slots = 1)
	{
		// The callback fills only the fields phase 4 has.
		return DragScene.Build<DragAnimals, Phase4Sounds>(Names, slots, (m, s, root) =>
		{
			m.ViewParticles = Scenes.Particles("View", root);
			s.byebyeClip = Scenes.Clip("bye bye");
		});
	}

	[Fact]
	public void TheNamedAnimalFillsTheSlotAndTheTrainLeaves()
	{
		dynamic m = Build();
		Host.Run(8);
		// other is the first name that differs from the prompted one, so it is always a wrong
		// animal.
		string named = DragScene.Heard(), other = Names.First(n => n != named);
		Transform slot = m.targetPos[0];
		DragScene.Drag(other, slot.position);
		Assert.Equal("try again", DragScene.Heard());
		Assert.Equal("sad", DragScene.Face());
		// A wrong drop leaves the slot hidden.
		Assert.False(slot.gameObject.activeSelf);
		Tap(At(other));
		Assert.Equal(other + " sound", DragScene.Heard());
		// The tapped animal moves to z -3.
		Assert.Equal(-3, At(other).z);
		Host.Run(2);
		DragScene.Drag(named, slot.position);
		Assert.True(slot.gameObject.activeSelf);
		Assert.Equal(named, slot.GetComponent<Renderer>().material.mainTexture.name);
		Host.Run(9);
		// Nine seconds after the last fill the train stands at x 17; three seconds later scene 9
		// is loaded.
		Assert.Equal(17, ((Transform)m.train).position.x);
		Host.Run(3);
		Assert.Equal(new[] { 9 }, Loaded);
		Assert.Equal(1, PlayerPrefs.GetInt("Phase4"));
	}

	[Fact]
	public void EachFilledSlotNamesAnotherAnimalForTheNext()
	{
		dynamic m = Build(2);
		Host.Run(8);
		string first = DragScene.Heard();
		DragScene.Drag(first, ((Transform)m.targetPos[0]).position);
		Host.Run(2);
		// After a fill and 2 s, the vocal channel names the next animal, which must differ from
		// the first.
		string second = DragScene.Heard();
		Assert.NotEqual(first, second);
		Transform slot = m.targetPos[1];
		DragScene.Drag(second, slot.position);
		Assert.Equal(second, slot.GetComponent<Renderer>().material.mainTexture.name);
		Host.Run(12);
		Assert.Equal(new[] { 9 }, Loaded);
	}

	[Fact]
	public void ALockedTapOrADropOutOfReachFillsNothing()
	{
		dynamic m = Build();
		// One second in, animals are still locked: the tap plays nothing on the Extra channel and
		// leaves Deer at z 0.
		Host.Run(1);
		Tap(At("Deer"));
		Assert.Empty(SoundManager._Instance.Extra_AudioSource.Played);
		Assert.Equal(0, At("Deer").z);
		Host.Run(7);
		Transform slot = m.targetPos[0];
		// A drop 1.05 to the right of the slot fills nothing, while one 0.95 away does, so the
		// reach lies between those distances.
		DragScene.Drag(DragScene.Heard(), slot.position + new Vector3(1.05f, 0, 0));
		Assert.False(slot.gameObject.activeSelf);
		DragScene.Drag(DragScene.Heard(), slot.position + new Vector3(0.95f, 0, 0));
		Assert.True(slot.gameObject.activeSelf);
	}
}

/// <summary>The scene of both drag phases: the train with its driver, wheels and empty slots, five tagged animals, the UI.</summary>
public static class DragScene
{
	/// <summary>Builds it for manager M with clips S; more fills what only one phase has.</summary>
	public static dynamic Build<M, S>(string[] names, int slots, Action<dynamic, dynamic, Transform> more) where M : MonoBehaviour where S : MonoBehaviour
	{
		Scenes.Sound();
		Transform root = Scenes.Root("Drag").transform, train = Scenes.Train(root);
		dynamic s = Scenes.Add<S>(Scenes.Obj("Sounds", root, Vector3.zero));
		s.TrainEnterFx = Scenes.Clip("enter", 5);
		s.TrainExitfx = Scenes.Clip("exit", 5);
		s.TraiHornFx = Scenes.Clip("horn");
		// Both prompt arrays are one array holding the same "find the" clip.
		s.VocalWithName = s.VocalWithChar = new[] { Scenes.Clip("find the") };
		// Name clips carry the bare animal name and sound clips add " sound", which Heard and the
		// tests compare against.
		s.AnimalNameObj = s.AnimalChar = Array.ConvertAll(names, n => Scenes.Clip(n));
		s.AnimalSounds = Array.ConvertAll(names, n => Scenes.Clip(n + " sound"));
		dynamic m = Scenes.Add<M>(Scenes.Obj("Manager", root, Vector3.zero));
		GameObject ui = Scenes.Obj("UI", root, Vector3.zero);
		Scenes.Obj("VocalButton", ui.transform, new Vector3(5.5f, -4.2f, 0), Vector3.one);
		Transform[] target = new Transform[slots];
		GameObject[] marks = new GameObject[slots];
		for (int i = 0; i < slots; i++)
		{
			(target[i] = Scenes.Obj("Slot" + i, train, new Vector3(2 * i - 1, 0, 0)).transform).gameObject.SetActive(false);
			(marks[i] = Scenes.Obj("Mark" + i, train, new Vector3(2 * i - 1, 0, 0))).SetActive(false);
		}
		m.train = train;
		m.NULL = Scenes.Obj("NULL", root, Vector3.zero).transform;
		m.mainCam = Scenes.Camera(root);
		m.texturesSetInTrain = Array.ConvertAll(names, n => (Texture)Scenes.Tex(n));
		m.targetPos = target;
		m.indications = marks;
		m.words = Array.ConvertAll(names, n => Scenes.Obj(n + " word", root, Vector3.zero));
		m.EventParticle = Scenes.Particles("Event", root);
		m.UI = ui;
		for (int i = 0; i < names.Length; i++)
		{
			// Animals stand at x = 2.5i - 5, so -5 to 5, at y 2.5. The tag, Shadow child and
			// animation controller are given to every one.
			GameObject a = Scenes.Obj(names[i], root, new Vector3(2.5f * i - 5, 2.5f, 0), Vector3.one);
			a.tag = "Animal";
			Scenes.Obj("Shadow", a.transform, Vector3.zero);
			Scenes.Add<AnimalAnimationController>(a, c =>
			{
				c.AnimalAnimator = Scenes.Add<Animator>(a);
				c.idealClips = new[] { Scenes.Anim("idle"), Scenes.Anim("blink") };
				c.TapAnimationClips = new[] { Scenes.Anim("tap") };
			});
		}
		// The phase-specific fields are set before the root is switched on.
		more(m, s, root);
		root.gameObject.SetActive(true);
		return m;
	}

	/// <summary>The last clip on the vocal channel: after a prompt, the animal's name.</summary>
	public static string Heard() { return SoundManager._Instance.Vocal_AudioSource.Played.Last().name; }

	/// <summary>The driver's expression now.</summary>
	public static string Face() { return GameObject.Find("Driver").GetComponent<Animator>().States.Last(); }

	/// <summary>Presses on an animal, drags it to a point and lets go there.</summary>
	public static void Drag(string animal, Vector3 to)
	{
		// Points are turned into screen positions through Camera.main, so the camera Build adds
		// must be the main one.
		Host.Press(Camera.main.WorldToScreenPoint(GameObject.Find(animal).transform.position));
		Host.Move(Camera.main.WorldToScreenPoint(to));
		Host.Release();
	}
}
