/*
 * Checks the motion helpers on bare transforms. Paths, timed moves, loops, scaling and rotation
 * reach their targets on time and run an action once, and StopMove freezes a transform. A local
 * path with look-at faces its way, and TestAlvivio walks its waypoints until a press.
 */
using UnityEngine;
using BRARORIA.BhagBhura1_0_1;
using Xunit;

/// <summary>The motion library (TransformExtension, TransformExtensionMethods, TestAlvivio).</summary>
public class MotionTests : GameTest
{
	static Transform Thing(string name) { return new GameObject(name).transform; }

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.05f, expected + " <> " + actual);
	}

	[Fact]
	public void MoveInPathReachesItsTargetInItsTimeAndCallsItsAction()
	{
		Transform t = Thing("Mover");
		int called = 0;
		// Delay 0 and time 2: the path is 3 + 1 = 4 units long, so after 1 s the mover is 2 units
		// along the first leg, at (2, 0, 0).
		t.MoveInPath(new[] { new Vector3(3, 0, 0), new Vector3(3, 1, 0) }, 0, 2, false, false).SetAction(() => called++);
		Host.Run(1);
		Near(new Vector3(2, 0, 0), t.position);
		Host.Run(0.9f);
		Assert.Equal(0, called);
		Host.Run(0.2f);
		Assert.Equal(new Vector3(3, 1, 0), t.position);
		Assert.Equal(1, called);
	}

	[Fact]
	public void EveryMoveInPathAlongTransformsWaitsItsDelay()
	{
		Transform t = Thing("Walker"), end = Thing("End");
		end.position = new Vector3(2, 0, 0);
		for (int call = 0; call < 2; call++)
		{
			t.position = Vector3.zero;
			// Delay 1 then time 1: the mover is still at zero at 0.9 s and at the end by 2.1 s.
			// The second pass shows that a repeat call waits its delay too.
			t.MoveInPath(new[] { end }, 1, 1, false, false);
			Host.Run(0.9f);
			Assert.Equal(Vector3.zero, t.position);
			Host.Run(1.2f);
			Assert.Equal(end.position, t.position);
		}
	}

	[Fact]
	public void TimedMovesLoopsScalingAndRotationReachTheirTargetsAndStopMoveHalts()
	{
		Transform move = Thing("Move"), loop = Thing("Loop"), scale = Thing("Scale"), turn = Thing("Turn");
		move.MoveInTime(new Vector3(2, 0, 0), 1);
		loop.MoveInLoop(new Vector3(0, 2, 0), 1);
		scale.Scaling(Vector3.one * 3, 1, false);
		int turned = 0;
		turn.RotatioInTime(new Vector3(0, 0, 90), 1).SetAction(() => turned++);
		// Half a second in, the move, scale and turn are halfway. The loop is already out at (0,
		// 2, 0), is back at zero at 1 s and is out again at 1.5 s.
		Host.Run(0.5f);
		Near(new Vector3(1, 0, 0), move.localPosition);
		Near(new Vector3(0, 2, 0), loop.localPosition);
		Near(Vector3.one * 2, scale.localScale);
		Assert.Equal(45, turn.eulerAngles.z, 1f);
		Host.Run(0.5f);
		Near(Vector3.zero, loop.localPosition);
		Host.Run(0.5f);
		Assert.Equal(new Vector3(2, 0, 0), move.localPosition);
		Near(new Vector3(0, 2, 0), loop.localPosition);
		Assert.Equal(Vector3.one * 3, scale.localScale);
		Assert.Equal(90, turn.eulerAngles.z, 0.01f);
		Assert.Equal(1, turned);
		loop.StopMove();
		Vector3 stopped = loop.localPosition;
		Host.Run(0.5f);
		Assert.Equal(stopped, loop.localPosition);
		// Stopping again with the action asked for, or a rotation never started, has no action to run.
		loop.StopMove(true);
		loop.StopRotation(true);
	}

	[Fact]
	public void LocalPathWithLookAtFacesItsWayUnderAnOffsetParent()
	{
		Transform parent = Thing("Parent"), child = Thing("Child");
		parent.position = new Vector3(10, 0, 0);
		child.parent = parent;
		TransformExtension helper = new GameObject("Helper").AddComponent<TransformExtension>();
		helper.setTransform(child);
		helper.getPathAction();
		// A local path to (5, 0, 0) under a parent at (10, 0, 0) runs along +x, so facing its way
		// gives a y angle of 90.
		helper.LocalPath(new[] { new Vector3(5, 0, 0) }, 0, 1, false, true);
		Host.Run(0.5f);
		Assert.Equal(90, child.eulerAngles.y, 1f);
	}

	[Fact]
	public void TestAlvivioRunsItsPathAndAClickStopsIt()
	{
		GameObject root = Scenes.Root("Alvivio");
		Transform end = Scenes.Obj("End", root.transform, new Vector3(5, 0, 0)).transform;
		Transform mover = Scenes.Add<TestAlvivio>(Scenes.Obj("Mover", root.transform, Vector3.zero), a => a.waypoint = new[] { end }).transform;
		root.SetActive(true);
		// The waypoint is 5 away and the mover is near (2, 0, 0) after 2 s, so it is still on its
		// way when the press comes.
		Host.Run(2);
		Near(new Vector3(2, 0, 0), mover.position);
		Host.Press(Vector3.zero);
		Vector3 stopped = mover.position;
		Host.Run(1);
		Assert.Equal(stopped, mover.position);
	}
}
