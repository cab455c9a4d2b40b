// Small replacement for DOTween (not the real library): the four tweens the scripts call. Each
// moves its transform frame by frame over its duration with linear easing, lands exactly on its
// end value and stops if its target is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum RotateMode { Fast, WorldAxisAdd }

	public static class ShortcutExtensions
	{
		public static void DOMove(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 start = target.position;
			Tweens.Run(target, duration, t => target.position = Vector3.Lerp(start, endValue, t));
		}

		public static void DOMoveX(this Transform target, float endValue, float duration)
		{
			float start = target.position.x;
			Tweens.Run(target, duration, t =>
			{
				Vector3 p = target.position;
				p.x = start + (endValue - start) * t;
				target.position = p;
			});
		}

		/// <summary>WorldAxisAdd adds the given angles around the world axes; the default turns to them.</summary>
		public static void DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			Quaternion start = target.rotation;
			if (mode == RotateMode.WorldAxisAdd)
				Tweens.Run(target, duration, t => target.rotation = Quaternion.Euler(endValue * t) * start);
			else
				Tweens.Run(target, duration, t => target.rotation = t < 1 ? Quaternion.Lerp(start, Quaternion.Euler(endValue), t) : Quaternion.Euler(endValue));
		}

		/// <summary>Moves to endValue while jumping numJumps times, jumpPower high.</summary>
		public static void DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping)
		{
			Vector3 start = target.localPosition;
			Tweens.Run(target, duration, t =>
				target.localPosition = Vector3.Lerp(start, endValue, t) + new Vector3(0, jumpPower * Math.Abs((float)Math.Sin(Math.PI * numJumps * t)), 0));
		}
	}

	/// <summary>Steps the tweens in its Update, as DOTween does, so a coroutine that resumes in the frame a tween
	/// ends finds it ended; it lives on a hidden object kept across scene loads.</summary>
	class Tweens : MonoBehaviour
	{
		static Tweens runner;
		readonly List<Func<bool>> running = new List<Func<bool>>();

		internal static void Run(Transform target, float duration, Action<float> apply)
		{
			if (runner == null)
			{
				runner = new GameObject("[DOTween]").AddComponent<Tweens>();
				DontDestroyOnLoad(runner.gameObject);
			}
			float start = Time.time;
			apply(0);
			runner.running.Add(() =>
			{
				float elapsed = Time.time - start;
				if (target == null) return false;
				if (elapsed <= 0) return true;
				bool done = elapsed + 1e-4f >= duration;
				apply(done ? 1 : elapsed / duration);
				return !done;
			});
		}

		void Update() { running.RemoveAll(step => !step()); }
	}
}
