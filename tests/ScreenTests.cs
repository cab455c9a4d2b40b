/*
 * Small screen tests. A debug chooser object named "Phase (n)" loads scene n when tapped. Escape
 * on the shop hides it and shows home. The promotion bundle id is read from Resources/Bundle.txt,
 * with a fallback. The promotion click sound plays only with a clip and a non-zero listener
 * volume.
 */
using System.IO;
using UnityEngine;
using PRIDALIN;
using PRIDALIN.Promotion;
using Xunit;

/// <summary>The debug phase chooser.</summary>
public class PhaseChooserTests : GameTest
{
	[Fact]
	public void EachButtonLoadsItsScene()
	{
		foreach (string name in new[] { "Phase (3)", "Phase (9)" })
		{
			GameObject root = Scenes.Root("Chooser");
			Scenes.Camera(root.transform);
			Scenes.Add<PhaseTesting>(Scenes.Obj(name, root.transform, Vector3.zero, Vector3.one));
			root.SetActive(true);
			Tap(Vector3.zero);
		}
		// Both loads are recorded in order, and the active scene is then named "StickerViewNew".
		Assert.Equal(new[] { 3, 9 }, Loaded);
		Assert.Equal("StickerViewNew", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}
}

/// <summary>The shop screen's back key.</summary>
public class ShopScreenTests : GameTest
{
	[Fact]
	public void EscapeClosesTheShopAndShowsHome()
	{
		SoundManager sound = Scenes.Sound();
		GameObject shop = new GameObject("Shop");
		shop.AddComponent<backShopScreen>();
		// Home is first marked as not showing, so the later check shows that Escape brought it
		// back.
		PRIDALINExitPopupInteraction.HomeViewEnded();
		Host.ReleaseKey(KeyCode.Escape);
		Assert.False(shop.activeSelf);
		Assert.True(PRIDALINExitPopupInteraction.IsHomeViewShowing);
		Assert.Equal("animal tap", sound.Extra_AudioSource.Played[0].name);
	}
}

/// <summary>The promotion settings.</summary>
public class PromotionTests : GameTest
{
	[Fact]
	public void BundleIdComesFromTheResourceElseTheFallback()
	{
		string file = Path.Combine("Resources", "Bundle.txt");
		Directory.CreateDirectory("Resources");
		File.Delete(file);
		// Without the file the fallback value is returned; after writing, the new text is
		// returned, so the id is read on each access. The finally block removes the file for later
		// tests.
		Assert.Equal("lol", PRIDALINPromotionContants.bundleID);
		File.WriteAllText(file, "com.pridalin.abc");
		try { Assert.Equal("com.pridalin.abc", PRIDALINPromotionContants.bundleID); }
		finally { File.Delete(file); }
	}

	[Fact]
	public void ClickSoundNeedsAClipAndSoundOn()
	{
		PRIDALINPromotionExtraConfig config = PRIDALINPromotionExtraConfig.Instance;
		// A null clip must play nothing and not fail.
		config.SetConfig(null);
		config.PlayBtnClickSound();
		config.SetConfig(Scenes.Clip("click"), 0.5f);
		AudioListener.volume = 0;
		config.PlayBtnClickSound();
		// At volume 0 no one-shot object is made; at volume 1 one is made at the configured 0.5
		// volume.
		Assert.Null(GameObject.Find("One shot audio"));
		AudioListener.volume = 1;
		config.PlayBtnClickSound();
		Assert.Equal(0.5f, GameObject.Find("One shot audio").GetComponent<AudioSource>().volume);
	}
}
