/*
 * Plays phase 1 through. The builder lays out the train, four hidden letters with two horizontal
 * strokes each, their animals and the painter, and hands them to GenerliseScriptCharDraw. Drag
 * presses the shown StartPoint and moves across the tracer, and Shown reads which letter is up.
 * One test traces all four letters until the train leaves and scene 9 loads. The other checks that
 * an early release or a detour off the stroke wipes only that stroke.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Phase 1, trace the letters.</summary>
public class Phase1Tests : GameTest
{
	static readonly string[] Letters = { "M", "S", "T", "A" }, Animals = { "Monkey", "Snake", "Tiger", "Ant" };

	static GameObject Off(GameObject go)
	{
		// Hides and returns the object, so it can be built and hidden in one expression.
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Scene 1: the train with four hidden wagons; four hidden letters, each a 4x4 tracer (8x8 white
	/// paint source) at z 0 with two strokes across it at y 1 and -1 whose markers stand in front at
	/// z -1, and a "collider" beside it; the letters' animals; the painter.
	/// </summary>
	static GenerliseScriptCharDraw Phase1()
	{
		GameObject root = Scenes.Root("Phase1");
		Camera cam = Scenes.Camera(root.transform);
		Transform train = Scenes.Train(root.transform, -3.5f);
		Scenes.Add<SoundReferencesPhase1>(Scenes.Obj("Sounds", root.transform, Vector3.zero), s =>
		{
			s.trainEnryClip = Scenes.Clip("train enters", 5);
			s.sceneVocal = Scenes.Clip("trace", 2);
			s.HornClip = Scenes.Clip("horn");
			s.byebyeClip = Scenes.Clip("bye bye");
			s.trainExitClip = Scenes.Clip("train leaves", 4);
			s.charSound = Array.ConvertAll(Letters, l => Scenes.Clip(l));
			s.animalVocal = Array.ConvertAll(Animals, a => Scenes.Clip(a));
		});
		GameObject[] letters = new GameObject[4], animals = new GameObject[4], bogies = new GameObject[4];
		MeshRenderer[] tracers = new MeshRenderer[4];
		Texture2D[] fills = new Texture2D[4];
		characterData[] data = new characterData[4];
		for (int i = 0; i < 4; i++)
		{
			Transform letter = (letters[i] = Scenes.Obj(Letters[i], root.transform, Vector3.zero)).transform;
			tracers[i] = Off(Scenes.Obj("Tracer", letter, Vector3.zero, new Vector3(4, 4, 0.1f))).GetComponent<MeshRenderer>();
			Scenes.Obj("collider", letter, new Vector3(3, 0, -1), Vector3.one);
			fills[i] = Scenes.Tex(Letters[i]);
			// 64 white pixels fill the 8x8 source. Through the raycast's face coordinate, v / 4 +
			// 0.5, a stroke at y 1 maps to row (0.25 + 0.5) * 8 = 6, one at y -1 to row 2, and x 0
			// to column 4.
			fills[i].SetPixels(Enumerable.Repeat(Color.white, 64).ToArray());
			data[i] = new characterData { Char = new reference[2] };
			for (int s = 0; s < 2; s++)
			{
				Vector3 size = new Vector3(0.5f, 0.5f, 0.1f);
				// On a ray along +z that starts behind them, markers at z -1 are met before the
				// tracer at z 0, so the nearest hit there is the marker.
				Transform a = Off(Scenes.Obj("StartPoint", letter, new Vector3(-1, 1 - 2 * s, -1), size)).transform;
				Transform b = Off(Scenes.Obj("EndPoint", letter, new Vector3(1, 1 - 2 * s, -1), size)).transform;
				// Each stroke's WayPoints are just its two markers, and its ActiveObject is what
				// the tests watch to tell that a stroke is finished.
				data[i].Char[s] = new reference { pointStart = a, pointEnd = b, WayPoints = new[] { a, b }, ActiveObject = Off(Scenes.Obj("Stroke", letter, Vector3.zero)) };
			}
			animals[i] = Scenes.Obj(Animals[i], root.transform, new Vector3(4, 0, 0));
			Animator animator = Scenes.Add<Animator>(animals[i]);
			Scenes.Add<AnimalAnimationController>(Off(animals[i]), c =>
			{
				c.AnimalAnimator = animator;
				c.idealClips = new[] { Scenes.Anim("idle"), Scenes.Anim("blink") };
				c.TapAnimationClips = new[] { Scenes.Anim("jump") };
			});
			// Bogies sit every 2.5 units along the train, from x 2.5 to 10, and stay hidden until
			// a letter is traced.
			bogies[i] = Off(Scenes.Obj("Bogie" + i, train, new Vector3(2.5f * (i + 1), 0, 0)));
			Off(letters[i]);
		}
		Alphabets painter = Scenes.Add<Alphabets>(Scenes.Obj("Alphabets", root.transform, Vector3.zero), a =>
		{
			a.mat = new Material();
			a.brushSize = 1;
		});
		GenerliseScriptCharDraw game = Scenes.Add<GenerliseScriptCharDraw>(Scenes.Obj("Game", root.transform, Vector3.zero), g =>
		{
			g.cam = cam;
			g.UI = Scenes.Obj("UI", root.transform, Vector3.zero);
			g.dot = new[] { Scenes.Obj("Dot", root.transform, Vector3.zero).transform, Scenes.Obj("Dot", root.transform, Vector3.zero).transform };
			g.train = train;
			g.charTexColFill = fills;
			g.charRenderer = tracers;
			g.charGameObject = letters;
			g.spineAnimal = animals;
			g.bogiTexture = Array.ConvertAll(Letters, l => Scenes.Tex(l + " wagon"));
			g.bogiGameObject = bogies;
			g.M = data[0];
			g.S = data[1];
			g.T = data[2];
			g.A = data[3];
			g.eventParticle = Scenes.Particles("Event", root.transform);
			g.viewCompletion = Scenes.Particles("ViewCompletion", root.transform);
			g.AlphabetsScript = painter;
		});
		root.SetActive(true);
		return game;
	}

	/// <summary>Presses the shown StartPoint and drags over the tracer to halfway (pixel (4, 6) or (4, 2)), then on to the EndPoint if told.</summary>
	static void Drag(bool toEnd)
	{
		Vector3 a = At("StartPoint"), b = At("EndPoint");
		Press(a);
		MoveTo((a + b) / 2);
		if (toEnd) MoveTo(b);
	}

	/// <summary>The letter on screen and its paint texture.</summary>
	static int Shown(GenerliseScriptCharDraw game, out Texture2D paint)
	{
		int letter = Array.FindIndex(game.charGameObject, g => g.activeSelf);
		paint = (Texture2D)game.charRenderer[letter].material.mainTexture;
		return letter;
	}

	[Fact]
	public void TracingFourLettersFillsTheTrainWhichLeaves()
	{
		SoundManager sound = Scenes.Sound();
		GenerliseScriptCharDraw game = Phase1();
		Host.Run(0.5f);
		Assert.True(WheelMove.instance.smokeParticle.isPlaying);
		// The train starts at x -3.5 and has stopped at 0 by 6.5 s with its smoke off. By then the
		// entry sound and the trace prompt have played, and the first dot has moved past
		// StartPoint.
		Host.Run(6);
		Assert.Equal(0, game.train.position.x, 3);
		Assert.False(WheelMove.instance.smokeParticle.isPlaying);
		Assert.Equal("train enters", sound.Fx_AudioSource.Played[0].name);
		Assert.Equal("trace", sound.Vocal_AudioSource.Played[0].name);
		Assert.True(game.dot[0].gameObject.activeSelf && game.dot[0].position.x > At("StartPoint").x);
		for (int n = 0; n < 4; n++)
		{
			Texture2D paint;
			int letter = Shown(game, out paint);
			for (int s = 0; s < 2; s++)
			{
				// Each stroke is dragged to its end and released, and its ActiveObject then shows
				// it as done.
				Drag(true);
				Host.Release();
				Assert.True(game.referecesOfChar[s].ActiveObject.activeSelf);
			}
			Assert.Equal(Color.white, paint.GetPixel(4, 6));
			Assert.Equal(Color.white, paint.GetPixel(4, 2));
			Assert.True(game.bogiGameObject[n].activeSelf);
			Assert.Same(game.bogiTexture[letter], game.bogiGameObject[n].GetComponent<Renderer>().sharedMaterial.mainTexture);
			Assert.Equal(Animals[letter], sound.Vocal_AudioSource.Played.Last().name);
			Assert.Equal("jump", game.spineAnimal[letter].GetComponent<Animator>().States.Last());
			Host.Run(2.5f);
		}
		// After the fourth letter the train runs from 0 to 17, saves Phase1 as 1, says bye and
		// leaves. Scene 9 loads only 3 s after that.
		Host.Run(6.5f);
		Assert.Equal(17, game.train.position.x, 3);
		Assert.Equal(1, PlayerPrefs.GetInt("Phase1"));
		Assert.Equal("bye bye", sound.Vocal_AudioSource.Played.Last().name);
		Assert.Equal("train leaves", sound.Fx_AudioSource.Played.Last().name);
		Assert.True(game.viewCompletion.isPlaying);
		Assert.Empty(Loaded);
		Host.Run(3);
		Assert.Equal(new[] { 9 }, Loaded);
	}

	[Fact]
	public void LeavingThePathOrReleasingEarlyWipesOnlyThatStroke()
	{
		Scenes.Sound();
		GenerliseScriptCharDraw game = Phase1();
		Host.Run(6.5f);
		Texture2D paint;
		int first = Shown(game, out paint);
		Drag(true);
		Host.Release();
		// The second stroke is dragged halfway: row 2 is painted until the early release clears it
		// and brings back its StartPoint marker.
		Drag(false);
		Assert.Equal(Color.white, paint.GetPixel(4, 2));
		Host.Release();
		Assert.Equal(Color.clear, paint.GetPixel(4, 2));
		Assert.True(game.referecesOfChar[1].pointStart.GetComponent<Renderer>().enabled);
		Host.Run(0.1f);
		Drag(false);
		// Moving onto the "collider" beside the letter and then back to the middle paints nothing.
		// Releasing on EndPoint leaves the stroke undone, while the first stroke's row 6 stays
		// white.
		MoveTo(At("collider"));
		Assert.Equal(Color.clear, paint.GetPixel(4, 2));
		MoveTo((At("EndPoint") + At("StartPoint")) / 2);
		Assert.Equal(Color.clear, paint.GetPixel(4, 2));
		MoveTo(At("EndPoint"));
		Host.Release();
		Assert.False(game.referecesOfChar[1].ActiveObject.activeSelf);
		Assert.Equal(Color.white, paint.GetPixel(4, 6));
		Host.Run(0.1f);
		// A clean drag then finishes the letter, and 2.5 s later a different letter is up with an
		// all-clear paint texture.
		Drag(true);
		Host.Release();
		Assert.True(game.referecesOfChar[1].ActiveObject.activeSelf);
		Host.Run(2.5f);
		Assert.NotEqual(first, Shown(game, out paint));
		Assert.All(paint.GetPixels(), c => Assert.Equal(Color.clear, c));
	}
}
