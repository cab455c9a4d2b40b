/*
 * Runs a letter-tracing round for the letters M, S, T and A in a random order. A train drives in,
 * and for each letter the player drags from a start marker to an end marker for every stroke while
 * looping dots show that stroke's path. Update reads mouse input and uses the stroke index
 * counter, the isOneFill flag and the current/previos marker names to decide whether a release
 * commits a stroke or erases it. IntialiaseMethod loads one letter's strokes into referecesOfChar
 * and points the shared Alphabets instance at that letter's texture and renderer. Each finished
 * letter fills a bogie, and after the fourth the train leaves and another scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PRIDALIN;
using DG.Tweening;
using BRARORIA.BhagBhura1_0_1;

/// <summary>
/// One stroke of a letter: the markers the player drags between, the path the hint dots follow, and
/// the object revealed when the stroke is done.
/// </summary>
[System.Serializable]
public class reference {
    public GameObject ActiveObject;
    public Transform pointStart;
    public Transform pointEnd;
    /// <summary>
    /// Set when the stroke is committed on mouse release; nothing here sets it back to false.
    /// </summary>
    public bool isComplete = false;
    /// <summary>
    /// Hint path. DotIndication and StopIndication read element 0 as the start, so it needs at
    /// least one entry.
    /// </summary>
    public Transform[] WayPoints;
}

/// <summary>
/// Strokes of one letter, in the order the player must trace them.
/// </summary>
[System.Serializable]
public class characterData {
    public reference[] Char;
}

public class GenerliseScriptCharDraw : MonoBehaviour {
    public Camera cam;
    public GameObject UI;
    public Transform[] dot;
    public Transform train;
    public Texture2D[] charTexColFill;
    public MeshRenderer[] charRenderer;
    public GameObject[] charGameObject;
    /// <summary>
    /// Strokes of the letter in play, copied from M, S, T or A by IntialiaseMethod and indexed by
    /// counter.
    /// </summary>
    public reference[] referecesOfChar;
    public GameObject[] spineAnimal;
    public Texture2D[] bogiTexture;
    public GameObject[] bogiGameObject;

    public characterData M;
    public characterData S;
    public characterData T;
    public characterData A;
    
    public ParticleSystem eventParticle;
	public ParticleSystem viewCompletion;

    Ray ray;
    RaycastHit hitt;
    /// <summary>
    /// True once the drag has reached the end marker after starting on the start marker; the next
    /// release commits the stroke.
    /// </summary>
    bool isOneFill = false;
    bool isPhase2Complete = false;
    /// <summary>
    /// Index of the stroke being traced; Alphabets parts are addressed as counter + 1.
    /// </summary>
    int counter;
    /// <summary>
    /// Shuffled letter indices 0 to 3. Element 0 is the letter in play and is removed when that
    /// letter is finished.
    /// </summary>
    private List<int> RandCharIndexList = new List<int>();
    /// <summary>
    /// Letters finished so far; also the index of the next bogie to fill.
    /// </summary>
    int bogiCounter = 0;
    /// <summary>
    /// Name of the marker the press began on.
    /// </summary>
    string current = string.Empty;
    /// <summary>
    /// Name of the last end marker reached during the drag.
    /// </summary>
    string previos = string.Empty;

    public Alphabets AlphabetsScript;

    /// <summary>
    /// Loads a letter ("M", "S", "T" or "A"; any other string changes no letter data) and resets
    /// the drawing state so its first stroke can be traced.
    /// </summary>
    void IntialiaseMethod(string ch) {
        Alphabets.instance.ClearPart(counter + 1);

        if (ch == "M") {
            Alphabets.instance.mat.SetTexture("_ColorRefTex", charTexColFill[0]);
            Alphabets.instance.myTexture = charTexColFill[0];
            Alphabets.instance.tracer = charRenderer[0];
            // Copies references, not clones, so isComplete set later is written onto the objects
            // held in M, S, T and A themselves.
            referecesOfChar = new reference[M.Char.Length];

            for (int i = 0; i < M.Char.Length; i++) {
                referecesOfChar[i] = M.Char[i];
            }
            // The tracer renderer appears 0.2 s later instead of right away.
            CallBackDelay.Instance.WaitAndCall(0.2f, () => { charRenderer[0].gameObject.SetActive(true); });
        }
        if (ch == "S") {
            Alphabets.instance.mat.SetTexture("_ColorRefTex", charTexColFill[1]);
            Alphabets.instance.myTexture = charTexColFill[1];
            Alphabets.instance.tracer = charRenderer[1];
            referecesOfChar = new reference[S.Char.Length];

            for (int i = 0; i < S.Char.Length; i++) {
                referecesOfChar[i] = S.Char[i];
            }
            CallBackDelay.Instance.WaitAndCall(0.2f, () => { charRenderer[1].gameObject.SetActive(true); });
        }
        if (ch == "T") {
            Alphabets.instance.mat.SetTexture("_ColorRefTex", charTexColFill[2]);
            Alphabets.instance.myTexture = charTexColFill[2];
            Alphabets.instance.tracer = charRenderer[2];
            referecesOfChar = new reference[T.Char.Length];

            for (int i = 0; i < T.Char.Length; i++) {
                referecesOfChar[i] = T.Char[i];
            }
            CallBackDelay.Instance.WaitAndCall(0.2f, () => { charRenderer[2].gameObject.SetActive(true); });
        }
        if (ch == "A") {
            Alphabets.instance.mat.SetTexture("_ColorRefTex", charTexColFill[3]);
            Alphabets.instance.myTexture = charTexColFill[3];
            Alphabets.instance.tracer = charRenderer[3];
            referecesOfChar = new reference[A.Char.Length];

            for (int i = 0; i < A.Char.Length; i++) {
                referecesOfChar[i] = A.Char[i];
            }
            CallBackDelay.Instance.WaitAndCall(0.2f, () => { charRenderer[3].gameObject.SetActive(true); });
        }

        // Any half-finished drag from the previous letter is forgotten.
        current = previos = string.Empty;
        Alphabets.instance.isDraw = false;
        // Stops the hint dots and every coroutine on this behaviour before a fresh DotIndication
        // loop starts for stroke counter.
        StopIndication();
        referecesOfChar[0].pointStart.gameObject.SetActive(true);
        referecesOfChar[0].pointEnd.gameObject.SetActive(true);
        StartCoroutine(DotIndication());
        // Toggling the component off and on makes Unity run its OnDisable and OnEnable handlers,
        // if it has them, with the new texture and tracer in place.
        AlphabetsScript.enabled = false;
        AlphabetsScript.enabled = true;

    }
  
    /// <summary>
    /// The shuffle and the first IntialiaseMethod run at once. The callbacks below read
    /// RandCharIndexList later, after it has been filled.
    /// </summary>
    void Start () {
        CallBackDelay.Instance.WaitAndCall(1f, () => {
            train.DOMoveX(0, 5f);
            SoundManager._Instance.PlayingFxSoundsWithForce(SoundReferencesPhase1.instance.trainEnryClip);
        });

        // Input stays off while the train drives in; the 6 s callback turns it back on.
        InputX.enabled = false;
        WheelMove.instance.StartTrain();

        CallBackDelay.Instance.WaitAndCall(6, () => {
            InputX.enabled = true;
            SoundManager._Instance.PlayVocalForceWithForce(SoundReferencesPhase1.instance.sceneVocal);
            WheelMove.instance.StopTrain();
            charGameObject[RandCharIndexList[0]].SetActive(true);
            spineAnimal[RandCharIndexList[0]].SetActive(true);
            StartCoroutine(DotIndication());
        });


        counter = 0;
        // Draws values 0 to 3, because the end of 4 is excluded, giving four distinct values, for
        // example 2, 0, 3, 1.
        RandCharIndexList = GetRandomAsList(0, 4, 4);
        IntialiaseMethod(indexToString(RandCharIndexList[0]));

        // Cancels the hint loop that IntialiaseMethod just started; the dots begin only when the 6
        // s callback starts DotIndication.
        StopIndication();
    }

    /// <summary>
    /// Maps a shuffled index to the letter name IntialiaseMethod expects; anything outside 0 to 3
    /// falls back to "A".
    /// </summary>
    string indexToString(int i) {
        switch (i) {
            case 0:
                return "M";
            case 1:
                return "S";
            case 2:
                return "T";
            case 3:
                return "A";
        }
        return "A";
    }

    void Update () {
        // Escape is ignored while input is disabled, for example while the train is moving.
        if (InputX.GetKeyUp(KeyCode.Escape) && InputX.enabled)
        {
			SoundManager._Instance.TapAnimal();
			InputX.enabled = false;
            LoadLevelManage.instance.LoadScene(10);

        }
        if (InputX.GetMouseButtonDown(0)) {
            ray = cam.ScreenPointToRay(InputX.mousePosition);
            if (Physics.Raycast(ray, out hitt)) {
                // Drawing starts only from a press on the start marker; a press elsewhere leaves
                // isDraw false.
                if (hitt.transform.name.Equals("StartPoint")) {
                    current = hitt.transform.name;
                    // Hides the start marker while the drag is held; a release without a fill
                    // shows it again.
                    referecesOfChar[counter].pointStart.GetComponent<Renderer>().enabled = false;
                    Alphabets.instance.isDraw = true;
                }
                else if (hitt.transform.name.Equals("VocalButton"))
                {
					SoundManager._Instance.Button_AudioSource.Play();
					ButtonEffect.inst.Effect(hitt.transform, 1.15f, 0.1f, () =>
					{				
						// Plays the sound for the letter in play, element 0 of the shuffled list.
						SoundReferencesPhase1.instance.PlayCharSound(RandCharIndexList[0]);
					});
                }
            }
        }
        else if (InputX.GetMouseButtonUp(0)) {
            // On release, a filled stroke is committed; otherwise the partial trace is wiped.
            if (isOneFill) {
                if (counter < referecesOfChar.Length) {
                    referecesOfChar[counter].ActiveObject.SetActive(true);
                    referecesOfChar[counter].pointStart.gameObject.SetActive(false);
                    referecesOfChar[counter].pointEnd.gameObject.SetActive(false);
                    referecesOfChar[counter].isComplete = true;
                    isOneFill = false;
                    // Moves to the next stroke. With 3 strokes, counter goes 0, 1, 2, 3, and at 3
                    // the else branch finishes the letter.
                    counter++;
                    // ActivePart uses the same counter + 1 numbering as ClearPart.
                    Alphabets.instance.ActivePart(counter + 1);
                    if (counter < referecesOfChar.Length) {
                        referecesOfChar[counter].pointStart.gameObject.SetActive(true);
                        referecesOfChar[counter].pointEnd.gameObject.SetActive(true);

                        StartCoroutine(DotIndication());
                    }
                    else {
                        // The bogie gets the finished letter's texture. This changes the shared
                        // material, so every renderer using that material changes too.
                        bogiGameObject[bogiCounter].GetComponent<Renderer>().sharedMaterial.mainTexture = bogiTexture[RandCharIndexList[0]];
                        bogiGameObject[bogiCounter].SetActive(true);
                        PlayParticle(bogiGameObject[bogiCounter].transform.position);
                        bogiCounter++;
                        
						SoundManager._Instance.PlayExtraSounds(SoundManager._Instance.particles[0]);
			
			
						AnimalAnimationController.Instance.SetInstanceAsPerAnimal(spineAnimal[RandCharIndexList[0]].transform);
						AnimalAnimationController.Instance.PlayTapExpression();
						
                        SoundReferencesPhase1.instance.PlayVocalAnimalSound(RandCharIndexList[0]);
						
                        // If more letters are left, the next one loads after a 2 s pause so the
                        // animal reaction can play first.
                        if (RandCharIndexList.Count > 1) {

							CallBackDelay.Instance.WaitAndCall(2,()=> {
								MonkeyAnimationController.Instance.PlayHornExpression();
                            	SoundManager._Instance.PlayingFxSoundsWithForce(SoundReferencesPhase1.instance.HornClip);
								
								charGameObject[RandCharIndexList[0]].SetActive(false);
								spineAnimal[RandCharIndexList[0]].SetActive(false);
								
								// Removing element 0 makes the next shuffled letter the one in
								// play, which the following lines rely on.
								RandCharIndexList.Remove(RandCharIndexList[0]);
								IntialiaseMethod(indexToString(RandCharIndexList[0]));

								charGameObject[RandCharIndexList[0]].SetActive(true);
								spineAnimal[RandCharIndexList[0]].SetActive(true);

								Alphabets.instance.invokeMethod();
								
							}) ;
                            // Reset here, before the 2 s callback runs, so IntialiaseMethod and
                            // the next drag start at stroke 0.
                            counter = 0;
                            Debug.Log("complete char");
                            isPhase2Complete = true;
                        }
                        // Four filled bogies means all four letters are done. By then Count is 1,
                        // so the branch above is skipped and only this one runs.
                        if (bogiCounter > 3) {
                            PlayParticle(bogiGameObject[bogiCounter - 1].transform.position);

                            MonkeyAnimationController.Instance.PlayHornExpression();
                            SoundManager._Instance.PlayingFxSoundsWithForce(SoundReferencesPhase1.instance.HornClip);
							CallBackDelay.Instance.WaitAndCall(2,()=> {
								charGameObject[RandCharIndexList[0]].SetActive(false);
                                spineAnimal[RandCharIndexList[0]].SetActive(false);

                                MonkeyAnimationController.Instance.PlayByeExpression();
                                SoundManager._Instance.PlayVocalForceWithForce(SoundReferencesPhase1.instance.byebyeClip);

                                print("byebye");

								StarController.Instance.Rating("Phase1");
							}) ;

							// The train leaves 3.5 s after the finish, 1.5 s after the bye
							// callback; the next scene loads 3.5 + 5 + 3 = 11.5 s after the last
							// release.
							CallBackDelay.Instance.WaitAndCall(3.5f,()=> {

                                train.DOMoveX(17, 5f);
                                WheelMove.instance.StartTrain();
                                SoundManager._Instance.PlayingFxSoundsWithForce(SoundReferencesPhase1.instance.trainExitClip);

                                // Input is blocked while the train drives off.
                                InputX.enabled = false;
								CallBackDelay.Instance.WaitAndCall(5f,()=> {
									InputX.enabled = true;
                                    WheelMove.instance.StopTrain();
                                    viewCompletion.Play();
									SoundManager._Instance.PlayExtraSounds(SoundManager._Instance.particles[1]);
									
									UI.SetActive(false);

									CallBackDelay.Instance.WaitAndCall(3f,()=>{
										LoadLevelManage.instance.LoadScene(9);
									});
								});
							}) ;
                           
						}

						
                    }

                }
            }
            else {
                // A release without a fill shows the start marker again and erases the partial
                // trace, so the stroke restarts.
                if (counter < referecesOfChar.Length) {
                    referecesOfChar[counter].pointStart.GetComponent<Renderer>().enabled = true;
                }
                Alphabets.instance.ClearPart(counter + 1);
                // isDraw turns off 0.05 s later, not at once.
                CallBackDelay.Instance.WaitAndCall(0.05f, () => Alphabets.instance.isDraw = false);
            }
            // Both marker names reset on every release, so each stroke needs a fresh press on the
            // start marker.
            current = string.Empty;
            previos = string.Empty;
        }
        // Also true on the press frame, so this runs after the press handling above.
        if (InputX.GetMouseButton(0)) {
            ray = cam.ScreenPointToRay(InputX.mousePosition);
            // Once a stroke is filled, hits are ignored until the release commits it.
            if (Physics.Raycast(ray, out hitt) && !isOneFill) {
                // Touching an object named "collider" during a drag cancels the stroke. The start
                // name is cleared, so reaching the end marker no longer counts.
                if (hitt.transform.name.Equals("collider")) {
                    current = string.Empty;
                    Alphabets.instance.ClearPart(counter + 1);
                    Alphabets.instance.isDraw = false;
                }
                if (hitt.transform.name.Equals("EndPoint")) {
                    previos = hitt.transform.name;
                    // previos was just set, so in effect this checks that the press began on the
                    // start marker.
                    if (current.Equals("StartPoint") && previos.Equals("EndPoint")) {
                        isOneFill = true;
                        // On the letter's last stroke, the letter sound plays 1 s after the fill.
                        if (counter == referecesOfChar.Length - 1) {
                            print("fill full char");
                            CallBackDelay.Instance.WaitAndCall(1, () => SoundReferencesPhase1.instance.PlayCharSound(RandCharIndexList[0]));
                        }
                        referecesOfChar[counter].pointEnd.GetComponent<Renderer>().enabled = false;
                        StopIndication();
                    }
                }
            }

        }
    }

    /// <summary>
    /// Hint loop: places every dot at the stroke's first waypoint, sends the dots along the path
    /// 0.3 s apart, then after 2.1 s stops and restarts itself.
    /// </summary>
    IEnumerator DotIndication() {
        if (counter < referecesOfChar.Length) {
            foreach (Transform i in dot) {
                i.gameObject.SetActive(true);
                i.position = referecesOfChar[counter].WayPoints[0].position;
            }
            yield return new WaitForEndOfFrame();
            foreach (Transform i in dot) {
                // Staggers the dots, so with n dots the last one leaves 0.3 × n s after the frame
                // ends.
                yield return new WaitForSeconds(0.3f);
                i.MoveInPath(referecesOfChar[counter].WayPoints, 0f, 2, false, false);
            }
        }
        yield return new WaitForSeconds(2.1f);
        // StopIndication calls StopAllCoroutines, and then a new DotIndication starts, so the hint
        // repeats until something else stops it.
        StopIndication();
        StartCoroutine(DotIndication());

    }

    /// <summary>
    /// Halts every dot, hides it and parks it at the current stroke's first waypoint.
    /// StopAllCoroutines also ends any DotIndication and every other coroutine on this behaviour.
    /// </summary>
    void StopIndication() {
        foreach (Transform i in dot) {
            i.StopMove();
            i.gameObject.SetActive(false);
            i.position = referecesOfChar[counter].WayPoints[0].position;
        }
        StopAllCoroutines();
    }

    /// <summary>
    /// Returns no_of_element distinct ints from start up to end - 1, redrawing repeats.
    /// no_of_element must not exceed end - start, or the loop never finds a new value.
    /// </summary>
    List<int> GetRandomAsList(int start, int end, int no_of_element) {
        List<int> Index_List = new List<int>(no_of_element);
        // Holds the values seen so far with "-" on both sides, for example "-2-0-"; the dashes
        // stop 1 from matching inside 12.
        string dupcheck = "-";
        for (int i = 0; i < no_of_element; i++) {
            int val = Random.Range(start, end);
            while (dupcheck.Contains("-" + val + "-")) {
                val = Random.Range(start, end);
            }
            dupcheck = dupcheck + val + "-";
            Index_List.Add(val);
        }
        return Index_List;
    }

    /// <summary>
    /// Vector3 is a struct, so the 5-unit z shift changes only this copy, not the caller's
    /// position.
    /// </summary>
    void PlayParticle(Vector3 pos) {
        pos.z -= 5;
        eventParticle.transform.position = pos;
        eventParticle.Play();
    }
}
