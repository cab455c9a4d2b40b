using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Waypoint tracing.</summary>
public class WaypointTests : GameTest
{
	/// <summary>
	/// Two entries, each a Parent holding five points: a stroke 0-1-2 at y 1, a jump from 2 to 3, a
	/// stroke 3-4 at y -1. WaypointDraw comes first, with its own Inspector point and textures, as
	/// the scene had them before phase1Manager joined: its Start runs first and does not fail.
	/// </summary>
	[Fact]
	public void TracingThePointsWithAJumpCompletesTheLetter()
	{
		GameObject root = Scenes.Root("Waypoints");
		Camera cam = Scenes.Camera(root.transform);
		Scenes.Obj("Board", root.transform, new Vector3(0, 0, 1), new Vector3(8, 4, 0.1f));
		RandGenChar[] entries = new RandGenChar[2];
		for (int i = 0; i < 2; i++)
		{
			Transform parent = Scenes.Obj("Letter" + i, root.transform, Vector3.zero).transform;
			foreach (Vector2 at in new[] { new Vector2(-2, 1), new Vector2(0, 1), new Vector2(2, 1), new Vector2(-2, -1), new Vector2(2, -1) })
				Scenes.Obj("Point", parent, at);
			entries[i] = new RandGenChar { Parent = parent, RefTexture = Scenes.Tex("ref" + i), ColorTexture = Scenes.Tex("colour" + i), From = new[] { 2 }, To = new[] { 3 } };
		}
		bool complete = false;
		WaypointDraw draw = Scenes.Add<WaypointDraw>(Scenes.Obj("WaypointDraw", root.transform, Vector3.zero), w =>
		{
			w.points = new[] { w.transform };
			w.numberColorTexture = w.numberReferenceTexture = Scenes.Tex("inspector");
			w.cam = cam;
			w.maxDistanceFromPath = 0.5f;
			w.tolerance = 0.2f;
			w.drawMaterial = new Material();
			w.previewMaterial = new Material();
			w.renderPrev = new Material();
			w.HelpObj = Scenes.Obj("Help", root.transform, Vector3.zero).transform;
			w.Complete = () => complete = true;
		});
		Scenes.Add<phase1Manager>(Scenes.Obj("phase1Manager", root.transform, Vector3.zero), m => m.Positions = entries);
		root.SetActive(true);
		Host.Step();

		// phase1Manager picks one entry and hands its Points to WaypointDraw, and those points are
		// the Parent's children in order.
		RandGenChar chosen = Array.Find(entries, e => e.Points == draw.points);
		Assert.NotNull(chosen);
		Assert.Equal(chosen.Parent.Cast<Transform>(), chosen.Points);
		Assert.Same(chosen.ColorTexture, draw.previewMaterial.mainTexture);
		Assert.Same(chosen.RefTexture, draw.drawMaterial.GetTexture("_ReferenceTex"));
		Assert.Same(chosen.To, draw.to);
		// The drawing texture starts transparent and is opaque at (0, 0) once the letter is
		// complete.
		Assert.Equal(0, draw.renderTex.GetPixel(0, 0).a);
		Vector3[] p = Array.ConvertAll(draw.points, t => t.position);

		// A press 0.5 above the first point does not advance the trace.
		Press(p[0] + new Vector3(0, 0.5f, 0));
		MoveTo(p[1]);
		Assert.Equal(0, draw.lastPoint);
		Host.Release();
		Press(p[0]);
		MoveTo(new Vector3(-1, 1.2f, 0));
		// The finger at (-1, 1.2) is snapped onto the stroke at y 1. The shader position uses the
		// raw finger over the 8 x 4 board: (-1 + 4) / 8 = 0.375 and (1.2 + 2) / 4 = 0.8.
		Assert.Equal(new Vector3(-1, 1, 0), draw.lastPointPos);
		Vector4 uv = draw.drawMaterial.GetVector("_pos");
		Assert.Equal(0.375f, uv.x, 3);
		Assert.Equal(0.8f, uv.y, 3);
		MoveTo(p[1]);
		Assert.Equal(1, draw.lastPoint);
		MoveTo(p[2]);
		// Reaching point 2, From 2 jumps to To 3 and drawing stops, so moving on to point 4 keeps
		// lastPoint at 3.
		Assert.Equal(3, draw.lastPoint);
		Assert.False(draw.drawing);
		MoveTo(p[4]);
		Assert.Equal(3, draw.lastPoint);
		Host.Release();
		// Releasing there shows the help object; a new press at point 3 traced to point 4
		// completes the letter.
		Assert.True(draw.HelpObj.gameObject.activeSelf);
		Assert.False(complete);
		Press(p[3]);
		MoveTo(p[4]);
		Assert.True(complete);
		Assert.Equal(1, draw.renderTex.GetPixel(0, 0).a);
	}
}
