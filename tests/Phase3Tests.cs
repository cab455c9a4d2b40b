/*
 * Builds the memory-pairs scene by hand and drives JigshawController with taps. Eight cards stand
 * in two rows of four, each with a hidden Face holding a Holder and a Back. Four letter objects,
 * four copies, four off-board train objects and four train slots complete it. Letter reads each
 * card's digit from the object the game places at child 0/0/0, the Holder's first child. The first
 * test expects a mismatch to turn both cards back, and then four matches to board objects onto the
 * train in match order. The second test covers the trees, the home button, a tap dropped during a
 * turn, and Escape.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Phase 3, memory pairs.</summary>
public class Phase3Tests : GameTest
{
	/// <summary>
	/// The card at board index i is named Cards[i].
	/// </summary>
	static readonly string[] Cards = { "Red", "Pink", "Purple", "Green", "Brown", "Blue", "Sky", "Yellow" };

	[Fact]
	public void MatchedPairsBoardTheTrainAMismatchTurnsBackAndFourMatchesEndThePhase()
	{
		Scenes.Sound();
		JigshawController game = Phase3();
		Animator driver = MonkeyAnimationController.Instance.playerAnimator;
		Host.Run(8.5f);
		// letter[i] is the digit on card i, or -1 once that card has been matched below.
		int[] letter = Array.ConvertAll(game.RotationParent, Letter);
		// b is the first card whose letter differs from card 0, so a and b are always a mismatch.
		Transform a = game.RotationParent[0].transform, b = game.RotationParent[Array.FindIndex(letter, l => l != letter[0])].transform;
		Open(a);
		// An opened card stands at 180 degrees about y, compared to 3 decimals.
		Assert.Equal(180, a.eulerAngles.y, 3);
		Open(b);
		Host.Run(1.1f);
		Assert.Equal("sad", driver.States.Last());
		foreach (Transform card in new[] { a, b })
		{
			// After the mismatch both cards are back at 0 degrees, with Face (child 0) hidden and
			// Back (child 1) shown.
			Assert.Equal(0, card.eulerAngles.y, 3);
			Assert.False(card.GetChild(0).gameObject.activeSelf);
			Assert.True(card.GetChild(1).gameObject.activeSelf);
		}
		for (int pair = 0; pair < 4; pair++)
		{
			// first is the lowest unmatched card and second is the last card with its letter. This
			// relies on each letter lying on exactly two cards; if one letter lay on only one
			// card, first and second would be the same card.
			int first = Array.FindIndex(letter, l => l >= 0), second = Array.FindLastIndex(letter, l => l == letter[first]);
			Open(game.RotationParent[first].transform);
			Open(game.RotationParent[second].transform);
			Host.Run(2.6f);
			Assert.False(game.RotationParent[first].activeSelf || game.RotationParent[second].activeSelf);
			Transform boarded = game.onTrainObjects[letter[first]].transform;
			Assert.Same(game.trainParent, boarded.parent);
			Assert.Equal(game.onTrainPos.GetChild(pair).position, boarded.position);
			// Marking both cards -1 makes the next FindIndex skip them.
			letter[first] = letter[second] = -1;
		}
		// The flag is already set when the fourth pair boards, before the 9 s wait that ends in
		// scene 9.
		Assert.Equal(1, PlayerPrefs.GetInt("Phase3"));
		Host.Run(9);
		Assert.Equal(new[] { 9 }, Loaded);
	}

	[Fact]
	public void TreesAndButtonsAnswerATapDuringATurnIsDroppedAndEscapeLeaves()
	{
		SoundManager sound = Scenes.Sound();
		JigshawController game = Phase3();
		Host.Run(8.5f);
		Tap(At("tree"));
		Tap(At("tree_Small"));
		Tap(At("HomeButton"));
		Assert.True(game.treeParticle.isPlaying && game.smalltreeParticle.isPlaying);
		Assert.Equal("tap", sound.Extra_AudioSource.Played.Last().name);
		// Card 1 is tapped while card 0 is still turning, and its face must stay hidden.
		Tap(game.RotationParent[0].transform.position);
		Tap(game.RotationParent[1].transform.position);
		Assert.False(game.RotationParent[1].transform.GetChild(0).gameObject.activeSelf);
		Host.Run(1.1f);
		// Escape loads scene 10 and leaves InputX enabled.
		Host.ReleaseKey(KeyCode.Escape);
		Assert.Equal(new[] { 10 }, Loaded);
		Assert.True(PRIDALIN.InputX.enabled);
	}

	/// <summary>Taps a card and waits out its letter's sound.</summary>
	static void Open(Transform card)
	{
		Tap(card.position);
		Host.Run(1.1f);
	}

	/// <summary>The letter put on a card, read from where the game put it: child 0/0/0.</summary>
	static int Letter(GameObject card)
	{
		string name = card.transform.GetChild(0).GetChild(0).GetChild(0).name;
		// The last character minus '0' gives the digit, so a name ending in "3" gives 3; only
		// one-digit letters are read correctly.
		return name[name.Length - 1] - '0';
	}

	/// <summary>Phase 3: eight face-down cards, the letters and their copies, the train with four slots.</summary>
	static JigshawController Phase3()
	{
		GameObject root = Scenes.Root("Phase3");
		Camera cam = Scenes.Camera(root.transform);
		Transform train = Scenes.Train(root.transform, -3.5f);
		Scenes.Add<SoundReferances>(Scenes.Obj("SoundReferances", root.transform, Vector3.zero), s =>
		{
			s.TapButton = Scenes.Clip("tap");
			s.a = Scenes.Clip("a"); s.m = Scenes.Clip("m"); s.s = Scenes.Clip("s"); s.t = Scenes.Clip("t");
			s.sparkle = Scenes.Clip("sparkle", 0.5f);
			s.trainHorn = s.Byebye = Scenes.Clip("horn");
			s.trainEntrySound = s.trainExitSound = Scenes.Clip("train", 5);
			s.pairThem = new[] { Scenes.Clip("pair them", 2) };
		});
		GameObject[] cards = new GameObject[8], letters = new GameObject[4], copies = new GameObject[4], onTrain = new GameObject[4];
		Transform slots = Scenes.Obj("OnTrainPos", root.transform, Vector3.zero).transform;
		for (int i = 0; i < 8; i++)
		{
			// x = -4.5 + 3 * (i % 4) gives -4.5, -1.5, 1.5 and 4.5; y is 2.5 for cards 0 to 3 and
			// -0.5 for cards 4 to 7.
			cards[i] = Scenes.Obj(Cards[i], root.transform, new Vector3(-4.5f + 3 * (i % 4), 2.5f - 3 * (i / 4), 0), new Vector3(2, 2.5f, 0.2f));
			GameObject face = Scenes.Obj("Face", cards[i].transform, Vector3.zero);
			// The Holder sits under Face so the card's path is card/Face/Holder; Letter's child
			// 0/0/0 is whatever the game puts inside the Holder.
			Scenes.Obj("Holder", face.transform, new Vector3(0, 0, -0.1f));
			face.SetActive(false);
			Scenes.Obj("Back", cards[i].transform, Vector3.zero);
		}
		for (int i = 0; i < 4; i++)
		{
			letters[i] = Scenes.Obj("Letter" + i, root.transform, Vector3.zero);
			copies[i] = Scenes.Obj("Copy" + i, root.transform, Vector3.zero);
			// Train objects start at y -10, away from the board, until a match moves them to a
			// slot.
			onTrain[i] = Scenes.Obj("OnTrain" + i, root.transform, new Vector3(0, -10, 0));
			// Slots lie at x 2.5, 5, 7.5 and 10, on the y -3.5 the train is built at.
			Scenes.Obj("Slot" + i, slots, new Vector3(2.5f * (i + 1), -3.5f, 0));
		}
		JigshawController game = Scenes.Add<JigshawController>(Scenes.Obj("JigshawController", root.transform, Vector3.zero), j =>
		{
			j.cam = cam;
			j.RotationParent = cards;
			j.behindObject = letters;
			j.behindObjectCopy = copies;
			j.onTrainObjects = onTrain;
			j.onTrainPos = slots;
			j.trainParent = train;
			j.smallEventParticle = Scenes.Particles("Sparkle", root.transform);
			j.smallEventParticleCopy = Scenes.Particles("SparkleCopy", root.transform);
			j.viewComplitionParticle = Scenes.Particles("ViewCompletion", root.transform);
			j.treeParticle = Scenes.Particles("Leaves", Scenes.Obj("tree", root.transform, new Vector3(-5.5f, -3, 0), Vector3.one).transform);
			j.smalltreeParticle = Scenes.Particles("Leaves", Scenes.Obj("tree_Small", root.transform, new Vector3(5.5f, -3, 0), Vector3.one).transform);
			j.ui = Scenes.Obj("UI", root.transform, Vector3.zero);
			// The home button is tagged "Button" under the UI object.
			Scenes.Obj("HomeButton", j.ui.transform, new Vector3(5.5f, 4.2f, 0), Vector3.one).tag = "Button";
		});
		root.SetActive(true);
		return game;
	}
}
