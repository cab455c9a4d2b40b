/*
 * Checks BtnUniversal: a press shrinks a button to 0.9 silently, and its release restores the
 * scale and acts; a tap also plays the click. Vocal and music toggle, localisation opens the
 * language menu, home calls the ad manager, and level, prev and next load scenes. A press dragged
 * away before release loads nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using PRIDALIN;
using PRIDALIN.Ads;
using Xunit;

/// <summary>The universal buttons.</summary>
public class ButtonTests : GameTest
{
	static readonly string[] Names = { "VocalBtn", "MusicBtn", "HomeBtn", "LevelBtn", "PrevBtn", "NextBtn", "LocalisationBtn" };

	/// <summary>A scene with every button in a row; one frame runs so their Start has saved the scale.</summary>
	static void Buttons()
	{
		GameObject root = Scenes.Root("Buttons");
		Scenes.Camera(root.transform);
		for (int i = 0; i < Names.Length; i++)
			Scenes.Add<BtnUniversal>(Scenes.Obj(Names[i], root.transform, new Vector3(2 * i - 6, 0, 0), Vector3.one), b => b.otherbtnfx = Scenes.Clip("click"));
		root.SetActive(true);
		Host.Step();
	}

	[Fact]
	public void PressShrinksAndClicksReleaseActs()
	{
		SoundManager sound = Scenes.Sound();
		Buttons();
		Transform vocal = GameObject.Find("VocalBtn").transform;
		Press(vocal.position);
		Assert.Equal(0.9f, vocal.localScale.x, 3);
		Assert.Empty(sound.Button_AudioSource.Played);
		Host.Release();
		Assert.Equal(1f, vocal.localScale.x);
		// The press and release alone acted: vocal, which is on when the test starts, is now off
		// and muted.
		Assert.False(MainScreen.isVocalOn);
		Assert.True(sound.Vocal_AudioSource.mute);
		Tap(vocal.position);
		Assert.True(MainScreen.isVocalOn);
		Assert.False(sound.Vocal_AudioSource.mute);
		Assert.Equal("click", sound.Button_AudioSource.Played[0].name);
		Tap(At("MusicBtn"));
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("sound_is"));
		Tap(At("MusicBtn"));
		Assert.Equal(1, AudioListener.volume);
		Tap(At("LocalisationBtn"));
		Assert.True(PRIDALINMultiLanguageMenu.Instance.gameObject.activeSelf);
		int adCalls = PRIDALINAdmanager.Instance.LevelScreenWillCloseCalls;
		Tap(At("HomeBtn"));
		Assert.Equal(adCalls + 1, PRIDALINAdmanager.Instance.LevelScreenWillCloseCalls);
		// The buttons are rebuilt after home has loaded scene 11, and the level button then loads
		// 10.
		Buttons();
		Tap(At("LevelBtn"));
		Assert.Equal(new[] { 11, 10 }, Loaded);
	}

	[Fact]
	public void PrevAndNextWrapAndWorkAfterAPhaseAndLeavingCancels()
	{
		Scenes.Sound();
		foreach (string name in new[] { "NextBtn", "PrevBtn", "NextBtn" })
		{
			Buttons();
			Tap(At(name));
		}
		SceneManager.LoadScene(9);
		Host.Step();
		Buttons();
		Tap(At("NextBtn"));
		// From the starting scene, Next loads 1, Prev from 1 loads 8 and Next from 8 wraps to 1.
		// The direct load adds 9, and Next from 9 loads 2.
		Assert.Equal(new[] { 1, 8, 1, 9, 2 }, Loaded);
		Buttons();
		Press(At("HomeBtn"));
		MoveTo(new Vector3(0, 3, 0));
		Host.Release();
		Assert.Equal(5, Loaded.Count);
	}
}
