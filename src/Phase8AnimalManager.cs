/*
 * Runs a round where animals are loaded onto a train. The train slides in over 5 s with input off,
 * then a random animal is chosen and announced by voice. When a dragged animal passes the name
 * check and comes within 1 unit of the current slot in targetPos, that slot shows its texture,
 * counter advances, and after a horn another animal is chosen. A short tap makes an animal jump
 * and play its sound. Once counter reaches indications.Length the train leaves and scene 9 loads.
 * counter, RandGenAnimal, transDrag and isDone are shared by the input, prompt and placement code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class Phase8AnimalManager : MonoBehaviour {

    public Transform train;
    /// <summary>
    /// Assigned to transDrag whenever nothing is held, so the release and drag code always has a
    /// transform to act on.
    /// </summary>
    public Transform NULL;
    public float zPos;
    public float offset;
    /// <summary>
    /// The idle chain ticks once per second and fires only when counterVocal exceeds this value, so
    /// with 10 the prompt repeats on the 11th silent second.
    /// </summary>
    public int idleVocalTime = 10; // after 10 seconds develops vocal generation

    public Texture[] texturesSetInTrain;

    public Transform[] targetPos;

    public GameObject[] words;

    public GameObject[] indications;

    public ParticleSystem EventParticle;
    public ParticleSystem viewCompleteParticles;

    public GameObject UI;

    public Camera mainCam;

    public Transform[] quadParent;

    Ray ray;
    RaycastHit hitt;
    bool isDrag;
    Transform transDrag;
    Vector3 pos;
    Vector3 pickedPos, tapPos, upPos;
    /// <summary>
    /// Number of animals placed so far; it indexes targetPos, indications and quadParent, and
    /// selects which carriage GenRandomAnimal reveals.
    /// </summary>
    int counter = 0;
    int StatmentGrp;
    int statmentNum;
    /// <summary>
    /// Index into texturesSetInTrain, words and the Phase8Sound vocal arrays for the animal being
    /// asked for; it is -1 until the first pick.
    /// </summary>
    int RandGenAnimal = -1;

    public List<int> CompletedAnimalsList = new List<int>();
    public GameObject[] trainBoggies;
    public GameObject[] trainWheels;
    public GameObject[] trainWheelUper;
    /// <summary>
    /// Set once an animal is placed, which stops drag handling until GenRandomAnimal clears it for
    /// the next prompt.
    /// </summary>
    bool isDone = false;

    void Start() {
        transDrag = NULL;

        // The 5 s slide matches the 5 s WaitAndCall below, so input comes back when the train
        // stops.
        train.DOMoveX(0, 5);

        WheelMove.instance.StartTrain();

        SoundManager._Instance.PlayingFxSoundsWithForce(Phase8Sound.instance.TrainEnterFx);
        PRIDALIN.InputX.enabled = false;

        CallBackDelay.Instance.WaitAndCall(5, () => {
            WheelMove.instance.StopTrain();
            PRIDALIN.InputX.enabled = true;
            GenRandomAnimal();

        });
    }

    /// <summary>
    /// The zero wait defers the prompt by one frame; the guard stops prompts after every slot is
    /// filled.
    /// </summary>
    IEnumerator CallInDelayVocal() {
        yield return new WaitForSeconds(0);
        if (counter < indications.Length) {
            Phase8Sound.instance.PlayPhase8Vocal(RandGenAnimal);
        }
    }
    int counterVocal = 0;
    /// <summary>
    /// Each step waits 1 s and then starts a fresh copy of itself, so the chain runs until
    /// StopAllCoroutines. Presses reset counterVocal, so the prompt repeats only after a stretch
    /// without any press.
    /// </summary>
    IEnumerator idleCountingForVocalPlay() {
        yield return new WaitForSeconds(1);
        counterVocal++;
        if (counterVocal > idleVocalTime) {
            counterVocal = 0;
            StartCoroutine(CallInDelayVocal());
        }
        StartCoroutine(idleCountingForVocalPlay());
    }

    /// <summary>
    /// When counter is 0 the first roll is taken as is; after that it rerolls until it finds an
    /// index not in CompletedAnimalsList. The loop ends only once an unused index exists, so
    /// texturesSetInTrain must hold more entries than the animals already chosen.
    /// </summary>
    void GenRandomAnimal() {
        do {
            RandGenAnimal = Random.Range(0, texturesSetInTrain.Length);
        } while (counter > 0 && CompletedAnimalsList.Contains(RandGenAnimal));
        CompletedAnimalsList.Add(RandGenAnimal);
        Debug.Log("Rand Animal " + texturesSetInTrain[RandGenAnimal].name);
        // For counter 1 to 3 this reveals carriage counter - 1 and wheels 2 × (counter - 1) and
        // the one after it; for example, counter 2 shows carriage 1 and wheels 2 and 3. Any other
        // counter hides them all, and that loop indexes trainWheelUper by trainWheels.Length, so
        // both arrays need at least that length.
        switch (counter) {
            case 1:
                trainBoggies[0].SetActive(true);
                trainWheels[0].SetActive(true);
                trainWheels[1].SetActive(true);
                trainWheelUper[0].SetActive(true);
                trainWheelUper[1].SetActive(true);
                break;
            case 2:
                trainBoggies[1].SetActive(true);
                trainWheels[2].SetActive(true);
                trainWheels[3].SetActive(true);
                trainWheelUper[2].SetActive(true);
                trainWheelUper[3].SetActive(true);
                break;
            case 3:
                trainBoggies[2].SetActive(true);
                trainWheels[4].SetActive(true);
                trainWheels[5].SetActive(true);
                trainWheelUper[4].SetActive(true);
                trainWheelUper[5].SetActive(true);
                break;
            default:
                for (int i = 0; i < trainWheels.Length; i++) {
                    trainWheels[i].SetActive(false);
                    trainWheelUper[i].SetActive(false);
                }
                trainBoggies[0].SetActive(false);
                trainBoggies[1].SetActive(false);
                trainBoggies[2].SetActive(false);
                break;
        }
        // Ends the previous idle chain and any pending prompt, so only one idle counter runs at a
        // time. A running tap lock is on CallBackDelay and is not ended.
        StopAllCoroutines();
        counterVocal = 0;
        // The new animal is announced at once, and the idle chain restarts from zero.
        StartCoroutine(CallInDelayVocal());
        StartCoroutine(idleCountingForVocalPlay());
        // Clearing isDone lets the drag code place the next animal.
        isDone = false;


    }

    private void Update() {
        // Escape works only while input is enabled, and it disables input so the scene load can't
        // be triggered twice.
        if (PRIDALIN.InputX.GetKeyUp(KeyCode.Escape) && PRIDALIN.InputX.enabled) {
            SoundManager._Instance.TapAnimal();
            PRIDALIN.InputX.enabled = false;
            LoadLevelManage.instance.LoadScene(10);
        }
        if (PRIDALIN.InputX.GetMouseButtonDown(0)) {
            ray = mainCam.ScreenPointToRay(PRIDALIN.InputX.mousePosition);
            // Any press, on an animal or not, restarts the idle count.
            counterVocal = 0;
            if (Physics.Raycast(ray, out hitt)) {
                if (hitt.collider.tag.Equals("Animal")) {
                    SoundManager._Instance.TapAnimal();
                    // The picked local position is where the animal snaps back on release; tapPos
                    // is the world press point later compared with the drag and release points.
                    pickedPos = hitt.transform.localPosition;
                    tapPos = mainCam.ScreenToWorldPoint(PRIDALIN.InputX.mousePosition);
                    transDrag = hitt.collider.transform;
                   
                    AnimalAnimationController.Instance.SetInstanceAsPerAnimal(transDrag);
                    AnimalAnimationController.Instance.StopAllAnimation();
                    isDrag = true;
                } else if (hitt.transform.name.Equals("VocalButton")) {
                    // This also ends the idle chain, so it is restarted at once, and the prompt
                    // plays after the button effect completes.
                    StopAllCoroutines();
                    SoundManager._Instance.Button_AudioSource.Play();
                    StartCoroutine(idleCountingForVocalPlay());
                    ButtonEffect.inst.Effect(hitt.transform, 1.15f, 0.1f, () => {
                        StartCoroutine(CallInDelayVocal());
                    });
                }
            }
        } else if (PRIDALIN.InputX.GetMouseButtonUp(0)) {
            UI.SetActive(true);
            if (counter < indications.Length) {
                // Runs before transDrag is reset, so the wrong-drop check sees the animal just
                // released; the current slot's indication is hidden either way.
                MouseUpInTheTrain();
                indications[counter].SetActive(false);
            }


            upPos = mainCam.ScreenToWorldPoint(PRIDALIN.InputX.mousePosition);
            // An animal that was placed during the drag has already been hidden and transDrag set
            // to NULL, so this snap-back only affects an animal that was not placed.
            transDrag.localPosition = pickedPos;

            AnimalAnimationController.Instance.SetInstanceAsPerAnimal(transDrag);
            AnimalAnimationController.Instance.PlayIdealExpressions();
            if (transDrag.childCount > 0) {
                transDrag.GetChild(0).gameObject.SetActive(true);
            }

            // With the 0.5 threshold this separates a tap from a drag: a tap makes the animal
            // jump.
            if (DragChecking.IsReach(tapPos, upPos, 0.5f)) {
                JumpAnimal(transDrag);
            }

            transDrag = NULL;
            isDrag = false;
        }
        if (isDrag && !isDone) {
            pos = mainCam.ScreenToWorldPoint(PRIDALIN.InputX.mousePosition);

            // The animal lifts only once the pointer leaves the 0.2 threshold around the press
            // point, so small jitter on a tap does not move it. Then it is set to zPos and raised
            // by offset.
            if (!DragChecking.IsReach(tapPos, pos, 0.2f)) {
                UI.SetActive(false);
                transDrag.GetChild(0).gameObject.SetActive(false);
                pos.z = zPos;
                pos.y += offset;
                transDrag.position = pos;
                // Only first characters are compared, so any animal whose name shares the chosen
                // texture's first letter passes. Monkey, Swan, Mouse and Squirrel use the fixed
                // texture and word indices 2, 5, 6 and 7 below; all other animals use
                // RandGenAnimal.
                if (transDrag.name[0].Equals(texturesSetInTrain[RandGenAnimal].name[0])) {
                    indications[counter].SetActive(true);
                    if (DragChecking.IsReach(targetPos[counter].position, transDrag.position, 1)) {
                        // An inactive slot is unfilled, so each slot is filled once.
                        if (targetPos[counter].gameObject.activeSelf == false) {
                            switch (transDrag.name) {
                                case "Monkey":
                                    UI.SetActive(true);
                                    words[2].SetActive(false);
                                    // The slot quad is rescaled to the texture's aspect ratio
                                    // before the texture is assigned.
                                    Phase8Sound.instance.SetQuadAsPerTexture(targetPos[counter], texturesSetInTrain[2],
                                        quadParent[counter]);
                                    targetPos[counter].GetComponent<Renderer>().material.mainTexture =
                                        texturesSetInTrain[2];
                                    isDone = true;
                                    break;
                                case "Swan":
                                    UI.SetActive(true);
                                    words[5].SetActive(false);
                                    Phase8Sound.instance.SetQuadAsPerTexture(targetPos[counter], texturesSetInTrain[5],
                                        quadParent[counter]);
                                    targetPos[counter].GetComponent<Renderer>().material.mainTexture =
                                        texturesSetInTrain[5];
                                    isDone = true;
                                    break;
                                case "Mouse":
                                    UI.SetActive(true);
                                    words[6].SetActive(false);
                                    Phase8Sound.instance.SetQuadAsPerTexture(targetPos[counter], texturesSetInTrain[6],
                                        quadParent[counter]);
                                    targetPos[counter].GetComponent<Renderer>().material.mainTexture =
                                        texturesSetInTrain[6];
                                    isDone = true;
                                    break;
                                case "Squirrel":
                                    UI.SetActive(true);
                                    words[7].SetActive(false);
                                    Phase8Sound.instance.SetQuadAsPerTexture(targetPos[counter], texturesSetInTrain[7],
                                        quadParent[counter]);
                                    targetPos[counter].GetComponent<Renderer>().material.mainTexture =
                                        texturesSetInTrain[7];
                                    isDone = true;
                                    break;
                                default:
                                    UI.SetActive(true);
                                    words[RandGenAnimal].SetActive(false);
                                    Phase8Sound.instance.SetQuadAsPerTexture(targetPos[counter],
                                        texturesSetInTrain[RandGenAnimal], quadParent[counter]);
                                    targetPos[counter].GetComponent<Renderer>().material.mainTexture =
                                        texturesSetInTrain[RandGenAnimal];
                                    isDone = true;
                                    break;
                            }
                            // The slot is done: show it, hide the dragged animal, play the effect
                            // and drop the hold.
                            indications[counter].SetActive(false);
                            targetPos[counter].gameObject.SetActive(true);
                            isDrag = false;
                            transDrag.gameObject.SetActive(false);
                            PlayParticle(targetPos[counter].position);
                            transDrag = NULL;


                            // The next prompt comes from PlayParticle's delayed callback, which
                            // runs only while counter is below 4; reaching indications.Length
                            // starts the exit instead.
                            counter++;
                            if (counter >= indications.Length) {
                                StartCoroutine(TrainOut());
                            }
                        }
                    }
                }
            }
        }
    }

    private void MouseUpInTheTrain() {
        // Unlike the drag check, this compares full names, so a differently named animal released
        // within 1 unit of the current slot gets a sad expression and a wrong-answer clip.
        if (!transDrag.name.Equals(texturesSetInTrain[RandGenAnimal].name) &&
            DragChecking.IsReach(targetPos[counter].position, transDrag.position, 1)) {

            Debug.Log("wrong aprriciation and spine animation");
            MonkeyAnimationController.Instance.PlaySadExpression();
            SoundManager._Instance.PlayVocalForceWithForce(SoundManager._Instance.wrongAppriciationSounds[
                Random.Range(0, SoundManager._Instance.wrongAppriciationSounds.Length)]);

        }
    }

    void SoundPlayByAnimal() {
        // Maps each animal's name to its AnimalSounds index; a name not listed here plays nothing.
        switch (transDrag.name) {
            case "Elephant":
                SoundManager._Instance.PlayingFxSoundsWithForce(Phase8Sound.instance.AnimalSounds[0]);
                break;
            case "Girraf":
                SoundManager._Instance.PlayingFxSoundsWithForce(Phase8Sound.instance.AnimalSounds[1]);
                break;
            case "Monkey":
                SoundManager._Instance.PlayingFxSoundsWithForce(Phase8Sound.instance.AnimalSounds[2]);
                break;
            case "crocodile":
                SoundManager._Instance.PlayingFxSoundsWithForce(Phase8Sound.instance.AnimalSounds[3]);
                break;
            case "Tiger":
                SoundManager._Instance.PlayingFxSoundsWithForce(Phase8Sound.instance.AnimalSounds[4]);
                break;
            case "Swan":
                SoundManager._Instance.PlayingFxSoundsWithForce(Phase8Sound.instance.AnimalSounds[5]);
                break;
            case "Mouse":
                SoundManager._Instance.PlayingFxSoundsWithForce(Phase8Sound.instance.AnimalSounds[6]);
                break;
            case "Squirrel":
                SoundManager._Instance.PlayingFxSoundsWithForce(Phase8Sound.instance.AnimalSounds[7]);
                break;
        }
    }
    void JumpAnimal(Transform trans) {
        SoundPlayByAnimal();
        // The check ties in with InputOnOff: while it holds input off, further taps cause no jump.
        if (PRIDALIN.InputX.enabled == true) {
            // Moves 3 units along -z. InputOnOff moves it back after 1.6 s, and with input off
            // meanwhile, taps can't stack offsets. It runs on CallBackDelay, so a new prompt's
            // StopAllCoroutines leaves it to finish.
            trans.localPosition -= new Vector3(0, 0, 3);
            CallBackDelay.Instance.StartCoroutine(InputOnOff(1.6f, trans));

            AnimalAnimationController.Instance.SetInstanceAsPerAnimal(trans);
            AnimalAnimationController.Instance.PlayTapExpression();
        }
    }

    void PlayParticle(Vector3 particlePos) {
        // The effect sits 3 units along -z from the slot.
        particlePos.z -= 3;
        EventParticle.transform.position = particlePos;
        EventParticle.Play();
        SoundManager._Instance.Extra_AudioSource.PlayOneShot(SoundManager._Instance.particles[0]);
        SoundManager._Instance.PlayVocalForceWithForce(SoundManager._Instance.appreciationSounds[Random
            .Range(0, SoundManager._Instance.appreciationSounds.Length)]);
        // One second after the effect the horn sounds, and once its clip has played through the
        // next animal is chosen. For example, after the fourth placement counter is already 4, so
        // no new pick is made.
        CallBackDelay.Instance.WaitAndCall(1, () => {
            MonkeyAnimationController.Instance.PlayHornExpression();
            SoundManager._Instance.PlayingFxSoundsWithForce(Phase8Sound.instance.TraiHornFx);
            CallBackDelay.Instance.WaitAndCall(Phase8Sound.instance.TraiHornFx.length, () => {
                if (counter < 4) {
                    GenRandomAnimal();
                }
            });
        });
    }

    /// <summary>
    /// Input is turned off only after the current frame ends; after t seconds it is restored, the
    /// 3-unit offset is undone and the first child is shown again.
    /// </summary>
    IEnumerator InputOnOff(float t, Transform trans) {
        yield return new WaitForEndOfFrame();
        PRIDALIN.InputX.enabled = false;
        yield return new WaitForSeconds(t);
        PRIDALIN.InputX.enabled = true;
        trans.localPosition += new Vector3(0, 0, 3);
        if (trans.childCount > 0) {
            trans.GetChild(0).gameObject.SetActive(true);
        }
    }

    //calling in last after all animals are in place
    IEnumerator TrainOut() {
        //while end effect, disable i/p
        PRIDALIN.InputX.enabled = false;
        // Input stays off for the rest of the scene, since nothing here enables it again.
        yield return new WaitForSeconds(Phase8Sound.instance.TraiHornFx.length);

        yield return new WaitForSeconds(0.5f);
        MonkeyAnimationController.Instance.PlayByeExpression();
        SoundManager._Instance.PlayVocalForceWithForce(Phase8Sound.instance.byebyeVocal);
        
        StarController.Instance.Rating("Phase8");
        yield return new WaitForSeconds(2f);

        WheelMove.instance.StartTrain();

        SoundManager._Instance.PlayingFxSoundsWithForce(Phase8Sound.instance.TrainExitfx);
        // The 5 s exit tween matches the 5 s wait below, so the sound and wheels stop as the train
        // leaves.
        train.DOMoveX(20, 5);
        yield return new WaitForSeconds(5f);
        SoundManager._Instance.Fx_AudioSource.Stop();
        WheelMove.instance.StopTrain();
        viewCompleteParticles.Play();
        UI.SetActive(false);
        SoundManager._Instance.Extra_AudioSource.PlayOneShot(SoundManager._Instance.particles[1]);
        yield return new WaitForSeconds(3f);
        LoadLevelManage.instance.LoadScene(9);
    }
}
