using UnityEngine;

/// <summary>
/// Scene-wide access point for phase 1's clips. The last instance to run Awake is the one used.
/// </summary>
public class SoundReferencesPhase1 : MonoBehaviour
{
	public static SoundReferencesPhase1 instance;

	public AudioClip trainEnryClip;
	public AudioClip sceneVocal;
	public AudioClip HornClip;
	public AudioClip byebyeClip;
	public AudioClip trainExitClip;
	/// <summary>
	/// Indexed by letter as GenerliseScriptCharDraw.indexToString has them: 0 M, 1 S, 2 T, 3 A.
	/// </summary>
	public AudioClip[] charSound;
	public AudioClip[] animalVocal;


	void Awake()
	{
		instance = this;
	}

	public void PlayCharSound(int letter)
	{
		SoundManager._Instance.PlayVocalForceWithForce(charSound[letter]);
	}

	public void PlayVocalAnimalSound(int letter)
	{
		SoundManager._Instance.PlayVocalForceWithForce(animalVocal[letter]);
	}
}
