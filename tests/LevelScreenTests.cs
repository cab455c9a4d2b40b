/*
 * Checks the level screen. Tapping Phase3 plays the selection particles and the sparkle and turns
 * input off. Within 1.1 s it loads scene 3, calls the ad manager once, parks the more button at
 * (999, 999, 1) and restores input. A tap off the phases loads nothing, and releasing Escape loads
 * 11.
 */
using UnityEngine;
using PRIDALIN;
using PRIDALIN.Ads;
using Xunit;

/// <summary>The level screen.</summary>
public class LevelScreenTests : GameTest
{
	[Fact]
	public void TappingAPhaseLoadsItsScene()
	{
		SoundManager sound = Scenes.Sound();
		LevelSelection level = Scenes.LevelScreen();
		Host.Run(1);
		int adCalls = PRIDALINAdmanager.Instance.LevelScreenWillCloseCalls;
		Tap(At("Phase3"));
		Assert.True(level.SelectionParticle.isPlaying);
		Assert.Equal("sparkle", sound.Extra_AudioSource.Played[0].name);
		Assert.False(InputX.enabled);
		Host.Run(1.1f);
		Assert.Equal(new[] { 3 }, Loaded);
		Assert.Equal(adCalls + 1, PRIDALINAdmanager.Instance.LevelScreenWillCloseCalls);
		Assert.Same(level.moreBtnRenderr, MoreButtonManager.instance.MoreButton);
		Assert.Equal(new Vector3(999, 999, 1), level.MoreBtn.transform.position);
		Assert.True(InputX.enabled);
	}

	[Fact]
	public void EscapeGoesHomeAndATapElsewhereLoadsNothing()
	{
		Scenes.Sound();
		Scenes.LevelScreen();
		Host.Run(1);
		Tap(new Vector3(0, 4.5f, 0));
		Host.Run(2);
		Assert.Empty(Loaded);
		Host.ReleaseKey(KeyCode.Escape);
		Host.Step();
		Assert.Equal(new[] { 11 }, Loaded);
	}
}
