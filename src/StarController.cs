using UnityEngine;

/// <summary>
/// Records finished phases. Created on first use and kept across scene loads.
/// </summary>
public class StarController : MonoBehaviour
{
	private static StarController _instance;
	public static StarController Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("StarController").AddComponent<StarController>();
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}

	/// <summary>
	/// Saves the phase's star under its name ("Phase1" to "Phase8") as 1, for the view of scene 9.
	/// </summary>
	public void Rating(string phaseName)
	{
		PlayerPrefs.SetInt(phaseName, 1);
		PlayerPrefs.Save();
	}
}
