/*
 * Holds the balloon round's audio clips; Awake stores the instance in a static field that
 * Phase2Manager reads.
 */
using UnityEngine;

public class SoundRef : MonoBehaviour
{
	public static SoundRef instance;

	public AudioClip TrainEnterFx;
	public AudioClip TrainExitFx;
	public AudioClip TrainHornfx;
	public AudioClip BalloonBlastfx;
	public AudioClip[] AnimalSound;
	public AudioClip[] AnimalVocal;
	public AudioClip ViewStartVocal;
	public AudioClip Byebye;


	void Awake()
	{
		instance = this;
	}
}
