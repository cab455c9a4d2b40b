/*
 * Tracing tests. MScript is given five checkpoints forming alternating vertical and horizontal
 * segments, and it resets the line to the single point P[0] whenever tracing fails or ends. Drag
 * moves the finger in 20 even steps without releasing, so each test decides when to release. The
 * first test grows the line along a segment and advances to the next checkpoint. The second pushes
 * the finger 1 unit sideways on every segment and expects a reset each time. LineDragTests reuse
 * Drag on LineExample, which clones TempTarget under the finger and records the path.
 */
using UnityEngine;
using Xunit;

/// <summary>Checkpoint tracing (MScript).</summary>
public class TracingTests : GameTest
{
	static readonly Vector3[] P = { new Vector3(-4, -3, 0), new Vector3(-4, 2, 0), new Vector3(2, 2, 0), new Vector3(2, -1, 0), new Vector3(-2, -1, 0) };

	/// <summary>Checkpoints under an untransformed root (MScript reads their localPosition as world).</summary>
	static LineRenderer Tracing()
	{
		GameObject root = Scenes.Root("Tracing");
		Scenes.Camera(root.transform);
		MScript m = Scenes.Add<MScript>(root, s =>
		{
			s.lineRenderer = Scenes.Add<LineRenderer>(new GameObject("Line"));
			s.checkPoint = new Transform[P.Length];
			for (int i = 0; i < P.Length; i++)
				s.checkPoint[i] = Scenes.Obj("CP" + i, root.transform, P[i], Vector3.one * 2).transform;
		});
		root.SetActive(true);
		Host.Step();
		return m.lineRenderer;
	}

	/// <summary>Presses at a and drags to b over 20 frames (0.4 s).</summary>
	internal static void Drag(Vector3 a, Vector3 b)
	{
		Press(a);
		for (int i = 1; i <= 20; i++) MoveTo(Vector3.Lerp(a, b, i / 20f));
	}

	static void AssertReset(LineRenderer line)
	{
		Assert.Equal(1, line.positionCount);
		Assert.Equal(P[0], line.GetPosition(0));
	}

	[Fact]
	public void DraggingToTheNextCheckpointGrowsTheLineAndAdvances()
	{
		LineRenderer line = Tracing();
		Drag(P[0], P[1]);
		Host.Release();
		int count = line.positionCount;
		// Reaching P[1] leaves 3 to 5 points, the last still at P[0]'s x, since the segment is
		// vertical.
		Assert.InRange(count, 3, 5);
		Assert.Equal(P[0].x, line.GetPosition(count - 1).x, 3);
		// Tracing again from P[0] adds nothing, because the trace has already moved on to P[1].
		Drag(P[0], Vector3.Lerp(P[0], P[1], 0.5f));
		Host.Release();
		Assert.Equal(count, line.positionCount);
		Drag(P[1], Vector3.Lerp(P[1], P[2], 0.5f));
		Assert.True(line.positionCount > count);
		Host.Release();
		AssertReset(line);
	}

	[Fact]
	public void StrayingOutOfEachDirectionsCorridorResetsTheLine()
	{
		LineRenderer line = Tracing();
		Vector3 x = new Vector3(1, 0, 0), y = new Vector3(0, 1, 0);
		// Segments 0 to 3 are vertical, horizontal, vertical, horizontal, so the offset alternates
		// x and y to leave each one sideways.
		Vector3[] aside = { x, y, x, y };
		for (int i = 0; i < 4; i++)
		{
			Vector3 a = P[i];
			Vector3 mid = Vector3.Lerp(P[i], P[i + 1], 0.4f);
			Drag(a, mid);
			Assert.True(line.positionCount > 2);
			MoveTo(mid + aside[i]);
			AssertReset(line);
			Host.Release();
			// The full segment is traced again so the next loop starts from the next checkpoint.
			Drag(a, P[i + 1]);
			Host.Release();
		}
		// The last checkpoint has none after it: a press on it starts nothing.
		Drag(P[4], P[4] + new Vector3(1, 0, 0));
		Host.Release();
		Assert.Empty(Host.Errors);
	}
}

/// <summary>Line drag (LineExample, StateSaver).</summary>
public class LineDragTests : GameTest
{
	/// <summary>The scene is loaded twice: the second line starts afresh.</summary>
	[Fact]
	public void DraggingTempTargetRecordsPointsAndReleasePutsItBack()
	{
		for (int load = 0; load < 2; load++)
		{
			GameObject root = Scenes.Root("Line");
			Scenes.Camera(root.transform);
			Vector3 start = new Vector3(2, 1, 0);
			GameObject target = Scenes.Obj("TempTarget", root.transform, start, Vector3.one);
			LineRenderer line = Scenes.Add<LineExample>(root, l =>
			{
				l.quad1 = Scenes.Obj("Quad1", root.transform, new Vector3(-4, 3, 0)).transform;
				l.linerenderer = Scenes.Add<LineRenderer>(new GameObject("Line"));
			}).linerenderer;
			root.SetActive(true);
			Host.Step();
			Assert.Equal(new Vector3(-4, 3, 0), line.GetPosition(0));
			TracingTests.Drag(start, -start);
			Assert.Equal(4, line.positionCount);
			// Points are spaced by half of start: (1, 0.5), (0, 0), (-1, -0.5), (-2, -1).
			for (int i = 0; i < 4; i++) Assert.True(Vector3.Distance(start * (1 - i) / 2, line.GetPosition(i)) < 0.01f);
			Assert.Equal(-start, At("TempTarget(Clone)"));
			Host.Release();
			// Release destroys the clone and leaves the original TempTarget at start.
			Assert.Null(GameObject.Find("TempTarget(Clone)"));
			Assert.Equal(start, target.transform.position);
			// The root is destroyed and a step run before the second load, which must start from
			// one point again.
			Object.Destroy(root);
			Host.Step();
		}
	}
}
