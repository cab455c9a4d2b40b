/*
 * Checks the standalone scenery components one at a time on hand-built scenes. Two cloud types
 * drift right and wrap to XPosMin past XPosMax, and wheels turn and smoke only between StartTrain
 * and StopTrain. A tree plays leaves on a tap unless InputX is disabled, and AlphaIncreaseDecrease
 * treats near and far objects differently. ButtonEffect scales a button, locks its collider for a
 * time and calls back once. A balloon bursts and resets, and corner pins move to their camera's
 * corners after a short delay.
 */
using UnityEngine;
using PRIDALIN;
using Xunit;

/// <summary>The scenery.</summary>
public class SceneryTests : GameTest
{
	[Fact]
	public void CloudsDriftAndWrapAndWheelsTurnOnlyWhileTheTrainRuns()
	{
		GameObject root = Scenes.Root("Sky");
		GameObject a = Scenes.Obj("Cloud", root.transform, new Vector3(7.85f, 0, 3));
		GameObject b = Scenes.Obj("LevelCloud", root.transform, new Vector3(7.85f, 0, 3));
		Scenes.Add<CloudMove>(a, c => { c.Speed = 0.1f; c.XPosMin = -8; c.XPosMax = 8; c.YPosMin = 1; c.YPosMax = 2; c.ZPos = 3; });
		Scenes.Add<CloudMoveLevelScreen>(b, c => { c.Speed = 0.1f; c.XPosMin = -8; c.XPosMax = 8; c.YPosMin = 1; c.YPosMax = 2; c.ZPos = 3; });
		WheelMove wheels = Scenes.Wheels(root.transform);
		root.SetActive(true);
		Host.Run(0.04f);
		// From x 7.85 each cloud moves 0.2 in 0.04 s; the next step passes XPosMax 8 and must put
		// it back at -8 with y inside 1 to 2.
		Assert.Equal(8.05f, a.transform.position.x, 3);
		Assert.Equal(8.05f, b.transform.position.x, 3);
		Host.Step();
		foreach (GameObject cloud in new[] { a, b })
		{
			Vector3 p = cloud.transform.position;
			Assert.Equal(-8, p.x);
			Assert.InRange(p.y, 1, 2);
		}
		Transform wheel = wheels.Wheels[1];
		Assert.Equal(0, wheel.eulerAngles.z, 3);
		wheels.StartTrain();
		Host.Step();
		Assert.True(wheels.smokeParticle.isPlaying);
		// One step after StartTrain the wheel stands at 350 degrees; after StopTrain it stays
		// there and the smoke stops.
		Assert.Equal(350, wheel.eulerAngles.z, 3);
		wheels.StopTrain();
		Host.Run(0.1f);
		Assert.False(wheels.smokeParticle.isPlaying);
		Assert.Equal(350, wheel.eulerAngles.z, 3);
	}

	[Fact]
	public void TapsAndEffectsPlayOnceAndSettle()
	{
		GameObject root = Scenes.Root("Scene");
		Scenes.Camera(root.transform);
		GameObject tree = Scenes.Obj("Tree", root.transform, new Vector3(-5, -3, 0), Vector3.one);
		TreeScript script = Scenes.Add<TreeScript>(tree, t => t.treeParticle = Scenes.Particles("Leaves", root.transform));
		GameObject near = Scenes.Obj("Near", root.transform, new Vector3(3, 3, 0), Vector3.one);
		GameObject far = Scenes.Obj("Far", root.transform, new Vector3(6, 0, 0), Vector3.one);
		Scenes.Add<AlphaIncreaseDecrease>(near);
		Scenes.Add<AlphaIncreaseDecrease>(far);
		GameObject balloon = Scenes.Obj("Blast", root.transform, Vector3.zero);
		balloon.SetActive(false);
		Texture2D[] looks = { Scenes.Tex("balloon"), Scenes.Tex("burst") };
		Scenes.Add<BalloonBlast>(balloon, b => b.blastTexture = looks);
		root.SetActive(true);

		Tap(tree.transform.position);
		Assert.True(script.treeParticle.isPlaying);
		script.treeParticle.Stop();
		// With InputX disabled the same tap must not restart the particles.
		InputX.enabled = false;
		Tap(tree.transform.position);
		Assert.False(script.treeParticle.isPlaying);
		InputX.enabled = true;

		// The object at (3, 3) keeps its collider, full alpha and scale (9.114583, 5, 1). The one
		// at (6, 0) loses its collider, gets alpha 0.5 and scale (5.46875, 3, 1). Both scales
		// share one width-to-height ratio.
		Assert.True(near.GetComponent<BoxCollider>().enabled);
		Assert.Equal(1, near.GetComponent<Renderer>().material.color.a);
		Assert.Equal(new Vector3(9.114583f, 5, 1), near.transform.localScale);
		Assert.False(far.GetComponent<BoxCollider>().enabled);
		Assert.Equal(0.5f, far.GetComponent<Renderer>().material.color.a);
		Assert.Equal(new Vector3(5.46875f, 3, 1), far.transform.localScale);

		GameObject button = Scenes.Obj("Button", root.transform, new Vector3(0, -4, 0), Vector3.one);
		BoxCollider box = button.GetComponent<BoxCollider>();
		int acted = 0;
		// The button jumps to 1.2 at once and is back to 1 by 0.15 s with its collider off and the
		// action not yet run. The collider is on again by 0.25 s, and the action has run once by
		// 1.25 s.
		ButtonEffect.inst.Effect(button.transform, 1.2f, 0.1f, () => acted++);
		Assert.Equal(Vector3.one * 1.2f, button.transform.localScale);
		Host.Run(0.15f);
		Assert.Equal(Vector3.one, button.transform.localScale);
		Assert.False(box.enabled);
		Assert.Equal(0, acted);
		Host.Run(0.1f);
		Assert.True(box.enabled);
		Host.Run(1);
		Assert.Equal(1, acted);

		Renderer look = balloon.GetComponent<Renderer>();
		// 0.3 s after activation the burst texture shows; by 0.5 s the object is hidden with the
		// first texture restored for its next use.
		balloon.SetActive(true);
		Host.Run(0.3f);
		Assert.Same(looks[1], look.material.mainTexture);
		Assert.True(balloon.activeSelf);
		Host.Run(0.2f);
		Assert.False(balloon.activeSelf);
		Assert.Same(looks[0], look.material.mainTexture);
	}

	[Fact]
	public void CornerPinsLandOnTheirCamerasCorners()
	{
		GameObject root = Scenes.Root("Pins");
		Scenes.Camera(root.transform);
		Camera other = Scenes.Add<Camera>(Scenes.Obj("Other", root.transform, new Vector3(20, 0, -10)));
		Transform ne = Scenes.Add<SetResolutionNE>(Scenes.Obj("NE", root.transform, Vector3.zero)).transform;
		Transform nw = Scenes.Add<SetResolutionNW>(Scenes.Obj("NW", root.transform, Vector3.zero)).transform;
		Transform se = Scenes.Add<SetResolutionSE>(Scenes.Obj("SE", root.transform, Vector3.zero), s => s.cam = other).transform;
		Transform sw = Scenes.Add<SetResolutionSW>(Scenes.Obj("SW", root.transform, Vector3.zero), s => s.cam = other).transform;
		root.SetActive(true);
		// At 0.06 s the pins have not moved; by 0.12 s they have.
		Host.Run(0.06f);
		Assert.Equal(Vector3.zero, ne.localPosition);
		Host.Run(0.06f);
		// The test takes a half-height of 5 and a 1024 x 768 screen, so the half-width is about
		// 6.667.
		float w = 5 * 1024 / 768f;
		// NE lands at z -9 and the others at -10. SE and SW follow the camera at (20, 0, -10), so
		// their x is offset by 20.
		Assert.Equal(new Vector3(w, 5, -9), ne.localPosition);
		Assert.Equal(new Vector3(-w, 5, -10), nw.localPosition);
		Assert.Equal(new Vector3(20 + w, -5, -10), se.localPosition);
		Assert.Equal(new Vector3(20 - w, -5, -10), sw.localPosition);
	}
}
