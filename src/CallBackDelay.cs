using UnityEngine;
using System.Collections;

/// <summary>
/// Calls an action after a number of seconds of game time. Created on first use and kept across
/// scene loads, so a callback started just before a load still runs.
/// </summary>
public class CallBackDelay : MonoBehaviour
{
	private static CallBackDelay instance;

	public static CallBackDelay Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameObject("CallBackDelay").AddComponent<CallBackDelay>();
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}

	public void WaitAndCall(float seconds, System.Action action)
	{
		StartCoroutine(CallAfter(seconds, action));
	}

	IEnumerator CallAfter(float seconds, System.Action action)
	{
		yield return new WaitForSeconds(seconds);
		action();
	}
}
