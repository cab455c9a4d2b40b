/*
 * Holds the audio for the train-loading round and plays its two-part prompt: a random lead-in clip
 * followed by a clip picked by the animal index. Awake publishes the component through the static
 * instance. Each new prompt stops this component's coroutines, so a pending second part from an
 * earlier prompt is cancelled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Phase4Sounds : MonoBehaviour
{
    public static Phase4Sounds instance;
    public AudioClip TrainEnterFx, TrainExitfx, TraiHornFx;

    public AudioClip[] VocalWithName, VocalWithChar;
    public AudioClip[] AnimalNameObj, AnimalSounds, AnimalChar;
    public AudioClip byebyeClip;

    void Awake()
    {
        instance = this;
    }


    public void PlayPhase4Vocal(int rand)
    {
        StopAllCoroutines();

        // Random.Range(0, 2) gives 0 or 1. A 1 pairs a VocalWithChar lead-in with
        // AnimalNameObj[rand], and a 0 pairs a VocalWithName lead-in with AnimalChar[rand].
        int coin = Random.Range(0, 2);

        if(coin == 1)
        {
            StartCoroutine(CallCharVocal(rand));
        }
        else
        {
            StartCoroutine(CallWordVocal(rand));
        }

    }

    IEnumerator CallCharVocal(int rand)
    {
        Debug.Log("word");
        AudioClip clip = VocalWithChar[Random.Range(0, VocalWithChar.Length)];

        SoundManager._Instance.PlayVocalForceWithForce(clip);

        // The second clip waits for the lead-in's full length.
        yield return new WaitForSeconds(clip.length);
        SoundManager._Instance.PlayVocalForceWithForce(AnimalNameObj[rand]);
    }
    IEnumerator CallWordVocal(int rand)
    {
        Debug.Log("Char");
        AudioClip clip = VocalWithName[Random.Range(0, VocalWithName.Length)];

        SoundManager._Instance.PlayVocalForceWithForce(clip);

        yield return new WaitForSeconds(clip.length);
        SoundManager._Instance.PlayVocalForceWithForce(AnimalChar[rand]);
    }

    public void wrongAppriciation()
	{
        SoundManager._Instance.PlayVocalForceWithForce(SoundManager._Instance.wrongAppriciationSounds[Random.Range(0, SoundManager._Instance.wrongAppriciationSounds.Length)]);
    }

}
