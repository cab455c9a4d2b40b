using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace PRIDALIN
{
	/// <summary>
	/// An Inspector curve: keys of (time, value), evaluated linearly between them and held flat
	/// before the first and after the last key. With no keys it answers 0, as Unity's curves do.
	/// </summary>
	[System.Serializable]
	public class PRIDALINAnimationCurve
	{
		[System.Serializable]
		public struct Key
		{
			public float time;
			public float value;
		}

		/// <summary>
		/// In order of time.
		/// </summary>
		public Key[] keys = new Key[0];

		public float Evaluate(float t)
		{
			if (keys.Length == 0)
				return 0;
			if (t <= keys[0].time)
				return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				if (t <= keys[i].time)
				{
					Key a = keys[i - 1];
					Key b = keys[i];
					return a.value + (b.value - a.value) * (t - a.time) / (b.time - a.time);
				}
			}
			return keys[keys.Length - 1].value;
		}
	}

	/// <summary>
	/// Curve-driven moves, run as coroutines on one hidden object kept across scene loads.
	/// </summary>
	public class Animation2D : MonoBehaviour
	{
		public enum AnimationMode { LocalPosition }

		private static Animation2D runner;
		private static Dictionary<Transform, List<Coroutine>> running = new Dictionary<Transform, List<Coroutine>>();

		static Animation2D Runner
		{
			get
			{
				if (runner == null)
				{
					// Moves of an earlier runner died with it.
					running.Clear();
					runner = new GameObject("Animation2D").AddComponent<Animation2D>();
					DontDestroyOnLoad(runner.gameObject);
				}
				return runner;
			}
		}

		/// <summary>
		/// After delay, the local position goes from where it is now (curve value 0) toward target
		/// (value 1) over duration, each axis of the change scaled by weight; a loop restarts the
		/// curve from the same start every duration.
		/// </summary>
		public static void DoAnimate(Transform transform, Vector3 target, AnimationMode mode, bool loop, float delay, PRIDALINAnimationCurve curve, float duration, Vector3 weight)
		{
			// The runner first: making one clears the list that the move is kept in.
			Coroutine move = Runner.StartCoroutine(Animate(transform, target, loop, delay, curve, duration, weight));
			if (!running.ContainsKey(transform))
				running[transform] = new List<Coroutine>();
			running[transform].Add(move);
		}

		public static void StopAndRemoveAllAnimations(Transform transform)
		{
			List<Coroutine> list;
			if (running.TryGetValue(transform, out list))
			{
				foreach (Coroutine c in list)
				{
					if (runner != null && c != null)
						runner.StopCoroutine(c);
				}
				running.Remove(transform);
			}
		}

		static IEnumerator Animate(Transform transform, Vector3 target, bool loop, float delay, PRIDALINAnimationCurve curve, float duration, Vector3 weight)
		{
			Vector3 start = transform.localPosition;
			Vector3 change = Vector3.Scale(target - start, weight);
			yield return new WaitForSeconds(delay);
			float elapsed = 0;
			// Ends on its own once the transform is destroyed.
			while (transform != null)
			{
				float t = loop ? (elapsed % duration) / duration : Mathf.Clamp(elapsed / duration, 0f, 1f);
				transform.localPosition = start + change * curve.Evaluate(t);
				if (!loop && t >= 1)
					yield break;
				yield return null;
				elapsed += Time.deltaTime;
			}
		}
	}
}
