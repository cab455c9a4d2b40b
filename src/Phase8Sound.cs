/*
 * Holds this scene's audio clips as a static instance set in Awake and plays the two-part animal
 * prompt. A random lead-in clip plays first, then, after its length, a clip chosen by the animal
 * index. It also rescales a quad to match a texture's aspect ratio.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Phase8Sound : MonoBehaviour {
    
    public static Phase8Sound instance;

    public AudioClip TrainEnterFx;
    public AudioClip TrainExitfx;
    public AudioClip TraiHornFx;

    public AudioClip[] VocalWithName;
    public AudioClip[] VocalWithChar;
    public AudioClip[] AnimalNameObj;
    public AudioClip[] AnimalSounds;
    public AudioClip[] AnimalChar;

    public AudioClip byebyeVocal;

    private void Awake() {
        instance = this;
    }

    /// <summary>
    /// The int overload of Random.Range excludes its upper bound, so coin is 0 or 1, a 50/50 choice.
    /// Stopping coroutines first cancels the pending second clip of an earlier prompt.
    /// </summary>
    public void PlayPhase8Vocal(int rand) {
        StopAllCoroutines();
        int coin = Random.Range(0, 2);
        if (coin == 1) {
            StartCoroutine(CallCharVocal(rand));
        } else {
            StartCoroutine(CallWordVocal(rand));
        }
    }

    IEnumerator CallCharVocal(int rand) {
        Debug.Log("word");
        // The lead-in is random; the second clip is indexed by rand, so AnimalNameObj and
        // AnimalChar must line up with the caller's animal indices.
        var clip = VocalWithChar[Random.Range(0, VocalWithChar.Length)];
        SoundManager._Instance.PlayVocalForceWithForce(clip);
        yield return new WaitForSeconds(clip.length);
        SoundManager._Instance.PlayVocalForceWithForce(AnimalNameObj[rand]);
    }

    IEnumerator CallWordVocal(int rand) {
        Debug.Log("Char");
        var clip = VocalWithName[Random.Range(0, VocalWithName.Length)];
        SoundManager._Instance.PlayVocalForceWithForce(clip);
        yield return new WaitForSeconds(clip.length);
        SoundManager._Instance.PlayVocalForceWithForce(AnimalChar[rand]);
    }

    public void wrongAppriciation() {
        SoundManager._Instance.PlayVocalForceWithForce(SoundManager._Instance.wrongAppriciationSounds[
            Random.Range(0, SoundManager._Instance.wrongAppriciationSounds.Length)]);
    }

    public void SetQuadAsPerTexture(Transform quad,Texture texforSet,Transform quadParent) {
        // Detaching first makes localScale the world scale, and reparenting keeps that world size.
        // For example, a 512 × 256 texture gives x = 2 and y = 1.
        quad.parent = null;
        Vector2 texSize = new Vector2(texforSet.width, texforSet.height);
        Vector3 scal = quad.localScale;
        scal.y = 1;
        scal.x = (texSize.x / texSize.y) * scal.y;
        
        quad.localScale = scal;
        quad.parent = quadParent;
    }
}
