using UnityEngine;

/// <summary>
/// Scene-wide access point for JigshawController's clips (phase 3). The last instance to run Awake
/// is the one used.
/// </summary>
public class SoundReferances : MonoBehaviour
{
	public static SoundReferances Inastance;

	public AudioClip TapButton;
	public AudioClip a;
	public AudioClip m;
	public AudioClip s;
	public AudioClip t;
	public AudioClip sparkle;
	public AudioClip trainHorn;
	public AudioClip Byebye;
	public AudioClip trainEntrySound;
	public AudioClip trainExitSound;
	/// <summary>
	/// Opening vocals; one is picked at random as the train arrives.
	/// </summary>
	public AudioClip[] pairThem;


	void Awake()
	{
		Inastance = this;
	}
}
