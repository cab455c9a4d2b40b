/*
 * Sound manager tests. Restart stands in for a new program start. The tests check that mute
 * survives a restart, that non-forced calls are dropped while a channel plays, and that an unknown
 * saved value changes nothing.
 */
using UnityEngine;
using Xunit;

/// <summary>Sound settings and channels.</summary>
public class SoundTests : GameTest
{
	/// <summary>A fresh start of the program: the sound manager built again, its Start run.</summary>
	static SoundManager Restart()
	{
		Host.Reset();
		SoundManager sound = Scenes.Sound();
		// One step lets Start read the saved setting.
		Host.Step();
		return sound;
	}

	[Fact]
	public void MuteIsRestoredAtNextStartAndForceInterrupts()
	{
		SoundManager sound = Restart();
		sound.Action_Sound_btn();
		sound = Restart();
		Assert.False(sound.SoundON);
		Assert.Equal(0, AudioListener.volume);
		sound.Action_Sound_btn();
		Assert.True(sound.BG_AudioSource.isPlaying);
		sound = Restart();
		Assert.True(sound.SoundON);
		AudioClip a = Scenes.Clip("a"), b = Scenes.Clip("b");
		sound.PlayingFxSoundsWithoutForce(a);
		sound.PlayingFxSoundsWithoutForce(b);
		sound.PlayingFxSoundsWithForce(b);
		sound.PlayVocalForceWithForce(a);
		sound.PlayVocalForceWithoutForce(b);
		// b without force is dropped while a plays, then b with force is played. On Vocal, b
		// without force is dropped after a.
		Assert.Equal(new[] { a, b }, sound.Fx_AudioSource.Played);
		Assert.Equal(new[] { a }, sound.Vocal_AudioSource.Played);
	}

	[Fact]
	public void AnOddSavedValueLeavesTheSwitchAlone()
	{
		// 5 is not a value the manager acts on, so the volume, the switch and the saved value all
		// stay as they were.
		PlayerPrefs.SetInt("sound_is", 5);
		AudioListener.volume = 0.5f;
		SoundManager sound = Scenes.Sound();
		Host.Step();
		Assert.Equal(0.5f, AudioListener.volume);
		Assert.False(sound.SoundON);
		Assert.Equal(5, PlayerPrefs.GetInt("sound_is"));
	}
}
