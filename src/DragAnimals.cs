/*
 * Runs a round in which animals are dragged into train slots. A target animal is picked at random
 * and announced, the player drags animals with the mouse, and only the target, dropped within
 * reach of the current slot, fills it. Update handles all input. counter indexes the current slot
 * in targetPos and indications, RandNum indexes textures and words, and CompletedAnimalsList keeps
 * placed animals out of later picks. Start brings the train in with input off, and prompts repeat
 * after idle time. Once every slot is filled, TrainOut plays the exit and loads scene 9.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PRIDALIN;
using DG.Tweening;

public class DragAnimals : MonoBehaviour
{
    /// <summary>
    /// NULL is a placeholder Transform that transDrag is parked on between drags, because the
    /// mouse-up branch reads and moves transDrag without a null check.
    /// </summary>
    public Transform train, NULL;
    /// <summary>
    /// zPos is the fixed world z of a dragged animal; offset lifts it above the pointer on y.
    /// </summary>
    public float zPos, offset;
    /// <summary>
    /// Indexed by RandNum, 0 to 4. Each texture's name must equal the name of the matching
    /// draggable object, and the texture is painted onto the slot when that animal is placed.
    /// </summary>
    public Texture [] texturesSetInTrain;
    /// <summary>
    /// One slot per round, indexed by counter; a slot counts as filled once its GameObject is
    /// active.
    /// </summary>
    public Transform[] targetPos;
    /// <summary>
    /// words is indexed by RandNum, and its entry is hidden when that animal is placed; the length
    /// of indications is the number of slots to fill.
    /// </summary>
    public GameObject[] words,indications;
    public ParticleSystem EventParticle;
    public ParticleSystem ViewParticles;

    public GameObject UI;

    Ray ray;
    RaycastHit hitt;
    bool isDrag;
    Transform transDrag;
    /// <summary>
    /// pickedPos is the animal's local position at press, restored on release; tapPos and upPos are
    /// the world points of press and release, compared to tell a tap from a drag.
    /// </summary>
    Vector3 pos, pickedPos, tapPos, upPos;
    string randName;

    /// <summary>
    /// RandNum is the current target's index into texturesSetInTrain, words and the prompt clips
    /// played by Phase4Sounds.
    /// </summary>
    int RandNum, StatmentGrp, statmentNum;
    List<int> CompletedAnimalsList = new List<int>();


    /// <summary>
    /// counter is both the slot being filled and the number already filled; when it reaches
    /// indications.Length the round ends.
    /// </summary>
    int counter;

    /// <summary>
    /// Counted in one-second ticks. The prompt replays on the tick where counterVocal exceeds this
    /// value, so 10 gives 11 seconds without a press.
    /// </summary>
    public int idleVocalTime = 10;
    int counterVocal = 0;

    public Camera mainCam;
    /// <summary>
    /// The target is picked first so the first prompt has a RandNum. The train starts moving at 1 s
    /// and moves for 4.5 s, so the 5.5 s callback re-enables input only after it has arrived.
    /// </summary>
    void Start()
    {
    	StatmentGrp = statmentNum = -1;
        RandomAnimalGen();
        transDrag = NULL;

        CallBackDelay.Instance.WaitAndCall(1, () =>
        {
            train.DOMoveX(0,4.5f);
            SoundManager._Instance.PlayingFxSoundsWithForce(Phase4Sounds.instance.TrainEnterFx);
        });

        WheelMove.instance.StartTrain();

        InputX.enabled = false;
        CallBackDelay.Instance.WaitAndCall(4.5f+1f, () =>
        {
            InputX.enabled = true;
            WheelMove.instance.StopTrain();
            StartCoroutine(CallInDelayVocal());
            StartCoroutine(idleCountingForVocalPlay());
        });
    }

    /// <summary>
    /// The zero-second wait defers the prompt to a later frame; the guard suppresses it once every
    /// slot is filled.
    /// </summary>
    IEnumerator CallInDelayVocal()
    {
        yield return new WaitForSeconds(0f);
        
        // play the prompt for the current animal from Phase4Sounds
        
        if ( counter < indications.Length)
            Phase4Sounds.instance.PlayPhase4Vocal(RandNum);
    }

    /// <summary>
    /// Restarts itself as a new coroutine on each tick instead of looping; each press resets
    /// counterVocal.
    /// </summary>
    IEnumerator idleCountingForVocalPlay()
    {
        yield return new WaitForSeconds(1f);
        counterVocal++;
        if (counterVocal > idleVocalTime)
        {
            counterVocal = 0;
            StartCoroutine(CallInDelayVocal());
        }
        StartCoroutine(idleCountingForVocalPlay());
    }

    /// <summary>
    /// Picks one of five animals. texturesSetInTrain needs five entries whose names match the
    /// draggable objects, because randName is compared with transDrag.name. An animal already placed
    /// is never picked again, so at most five slots can be filled.
    /// </summary>
    void RandomAnimalGen()
    {
        do
        {
            // Integer Random.Range excludes the upper bound, so this yields 0 to 4, retrying until
            // an index not yet completed comes out.
            RandNum = Random.Range(0, 5);
        }
        while (CompletedAnimalsList.Contains(RandNum));
        randName = texturesSetInTrain[RandNum].name;
        Debug.Log("Random Animal Gen" + randName);
    }

    void Update()
    { 
		// Input is disabled before loading scene 10, so a repeated Escape fails the enabled check.
		if (InputX.GetKeyUp(KeyCode.Escape) && InputX.enabled)
		{
            SoundManager._Instance.TapAnimal();
            InputX.enabled = false;
            LoadLevelManage.instance.LoadScene(10);
		}
        if (InputX.GetMouseButtonDown(0))
        {
            // Any press counts as activity and restarts the idle countdown.
            counterVocal = 0;
            ray = mainCam.ScreenPointToRay(InputX.mousePosition);

            if (Physics.Raycast(ray, out hitt))
            {
                if (hitt.collider.tag.Equals("Animal"))
                {
                    SoundManager._Instance.TapAnimal();
                    // The local position is saved so the animal can be snapped back on release.
                    pickedPos = hitt.transform.localPosition;
                    tapPos = mainCam.ScreenToWorldPoint(InputX.mousePosition);
                    
                    transDrag = hitt.collider.transform;
                    
                	// The controller is pointed at this animal before its animations are stopped;
                	// idle and tap expressions use the same two steps.
                	AnimalAnimationController.Instance.SetInstanceAsPerAnimal(transDrag);
                	AnimalAnimationController.Instance.StopAllAnimation();
                    
                    isDrag = true;
                }
				else if (hitt.transform.name.Equals("VocalButton"))
				{
					SoundManager._Instance.Button_AudioSource.Play();
                    // StopAllCoroutines also ends the self-restarting idle loop and any other
                    // coroutine of this component, so the loop is started again here to leave
                    // exactly one running.
                    StopAllCoroutines();
                    StartCoroutine(idleCountingForVocalPlay());
                    ButtonEffect.inst.Effect(hitt.transform, 1.15f, 0.1f, ()=>
					{
                        StartCoroutine(CallInDelayVocal());
                    });
                }
            }
        }
        else if(InputX.GetMouseButtonUp(0))
        {
            // Release runs whether or not a drag was in progress and restores the UI the drag hid.
            UI.SetActive(true);
			if (counter<indications.Length)
			{
				// The wrong-animal check runs before the snap-back, while transDrag.position is
				// still the drop point.
				MouseUpInTheTrain();
                indications[counter].SetActive(false);
			}
            upPos = mainCam.ScreenToWorldPoint(InputX.mousePosition);
            // Every release returns the animal to where it was picked; a correct placement has
            // already hidden the animal and parked transDrag on NULL during the drag.
            transDrag.localPosition = pickedPos;

            AnimalAnimationController.Instance.SetInstanceAsPerAnimal(transDrag);
            AnimalAnimationController.Instance.PlayIdealExpressions();

            if (transDrag.childCount > 0)
            	transDrag.GetChild(0).gameObject.SetActive(true);
            
            // When DragChecking.IsReach accepts press and release points with 0.5, the gesture
            // counts as a tap and the animal jumps.
            if (DragChecking.IsReach(tapPos, upPos, 0.5f))
            {
                JumpAnimal(transDrag);
            }

            transDrag = NULL;
            isDrag = false;
        }

        if(isDrag)
        {
            pos = mainCam.ScreenToWorldPoint(InputX.mousePosition);
            // Until the pointer leaves the 0.2 check around the press point, nothing moves, so a
            // tap neither hides the UI nor shifts the animal.
            if (DragChecking.IsReach(tapPos, pos, 0.2f) == false)
            {
            	UI.SetActive(false);
            	transDrag.GetChild(0).gameObject.SetActive(false);
                // The animal follows the pointer at depth zPos, offset higher; for example,
                // pointer y = 1 with offset 0.5 gives y = 1.5.
                pos.z = zPos;
                pos.y += offset;
                transDrag.position = pos;
                if (transDrag.name.Equals(randName))
                {
					// The slot hint shows only while the current target is dragged; placement
					// needs it within 1 of the slot and the slot still inactive.
					indications[counter].SetActive(true);
					if (DragChecking.IsReach(targetPos[counter].position, transDrag.position, 1f))
					{
                        if (!targetPos[counter].gameObject.activeSelf)
                        {
                            if (transDrag.name.Equals(randName))
                            {
                                words[RandNum].SetActive(false);
                                if (randName.Equals("crocodile"))
                                {
                                    // The crocodile gets a smaller slot, 0.66 by 0.75, moved down
                                    // 0.2.
                                    targetPos[counter].localScale = new Vector3(0.66f, 0.75f, 1);
                                    targetPos[counter].localPosition -= new Vector3(0, 0.2f, 0);
                                }
                                
                                targetPos[counter].GetComponent<Renderer>().material.mainTexture = texturesSetInTrain[RandNum];
                                UI.SetActive(true);
                            }
                            indications[counter].SetActive(false);
                            targetPos[counter].gameObject.SetActive(true);

                            isDrag = false;
                            // Ending the drag here makes later frames of this press skip this
                            // block; the release then works on NULL.
                            transDrag.gameObject.SetActive(false);
                            PlayEventParticle(targetPos[counter].position);
                            transDrag = NULL;
                            CompletedAnimalsList.Add(RandNum);
                            // Once the last slot is filled, the train leaves; until then the
                            // next animal is picked and named.
                            counter++;
                            if (counter >= indications.Length)
                            {
                                StartCoroutine(TrainOut());
                            }
                            else
                            {
                                RandomAnimalGen();
                                StartCoroutine(CallInDelayVocal());
                            }
                        }
                        
					}
                }
            }
        }
    }

	/// <summary>
	/// A non-target animal dropped within 1 of the current slot plays a random wrong-answer clip
	/// and the monkey's sad expression; the target, or a drop elsewhere, does nothing here.
	/// </summary>
	void MouseUpInTheTrain()
	{
		if (!transDrag.name.Equals(randName))
		{
			if (DragChecking.IsReach(targetPos[counter].position, transDrag.position, 1f))
			{
				Debug.Log("wrong aprriciation and spine animation");
                SoundManager._Instance.PlayVocalForceWithForce(SoundManager._Instance.wrongAppriciationSounds[Random.Range(0, SoundManager._Instance.wrongAppriciationSounds.Length)]);
                MonkeyAnimationController.Instance.PlaySadExpression();
            }
		}
	}
	
	/// <summary>
	/// The z push happens only while input is on, and InputOnOff undoes it after the lock, so each
	/// push is matched by one restore.
	/// </summary>
	void JumpAnimal(Transform trans)
    {
    	SoundPlayByAnimal();

    	if (InputX.enabled)
    	{
            trans.localPosition -= new Vector3(0, 0, 3);
            StartCoroutine(InputOnOff(1.6f, trans));

            AnimalAnimationController.Instance.SetInstanceAsPerAnimal(trans);
            AnimalAnimationController.Instance.PlayTapExpression();
        }
    }

    /// <summary>
    /// Reads transDrag rather than a parameter, so it must run before transDrag is reset. Names
    /// match case-sensitively to AnimalSounds 0 to 4, and any other name plays nothing.
    /// </summary>
    void SoundPlayByAnimal()
	{
		switch (transDrag.name)
		{
			case "crocodile":
				SoundManager._Instance.PlayVocalForceWithForce(Phase4Sounds.instance.AnimalSounds[0]);
				break;
			case "Turtle":
				SoundManager._Instance.PlayVocalForceWithForce(Phase4Sounds.instance.AnimalSounds[1]);
				break;
			case "Deer":
				SoundManager._Instance.PlayVocalForceWithForce(Phase4Sounds.instance.AnimalSounds[2]);
				break;
			case "Squirrel":
				SoundManager._Instance.PlayVocalForceWithForce(Phase4Sounds.instance.AnimalSounds[3]);
				break;
			case "Monkey":
				SoundManager._Instance.PlayVocalForceWithForce(Phase4Sounds.instance.AnimalSounds[4]);
				break;
		}
	}

    /// <summary>
    /// Input turns off at the end of the current frame and back on after t seconds, when the z push
    /// is undone and the child hidden during the drag is shown.
    /// </summary>
    IEnumerator InputOnOff(float t, Transform trans)
    {
        yield return new WaitForEndOfFrame();
        InputX.enabled = false;
        yield return new WaitForSeconds(t);
        InputX.enabled = true;
        trans.localPosition += new Vector3(0, 0, 3);
        if (trans.childCount > 0)
            trans.GetChild(0).gameObject.SetActive(true);
    }
    void PlayEventParticle(Vector3 particlePos)
    {
        // The burst is placed 3 units along negative z from the slot.
        particlePos.z -= 3;
        EventParticle.transform.position = particlePos;
        EventParticle.Play();
        SoundManager._Instance.Extra_AudioSource.PlayOneShot(SoundManager._Instance.particles[0]);
    }

    /// <summary>
    /// Input stays off throughout. The horn plays; 2 s later come the goodbye and star rating; 1.5
    /// s after that an appreciation clip plays and the train heads to x = 17 over 5 s; particles
    /// follow 4 s later and scene 9 loads 4 s after, about 11.5 s in all.
    /// </summary>
    IEnumerator TrainOut()
    {
        InputX.enabled = false;
        SoundManager._Instance.PlayingFxSoundsWithForce(Phase4Sounds.instance.TraiHornFx);
        MonkeyAnimationController.Instance.PlayHornExpression();
        yield return new WaitForSeconds(2);
        SoundManager._Instance.PlayVocalForceWithForce(Phase4Sounds.instance.byebyeClip);
        MonkeyAnimationController.Instance.PlayByeExpression();

        StarController.Instance.Rating("Phase4");

        yield return new WaitForSeconds(1.5f);
        SoundManager._Instance.PlayVocalForceWithForce(SoundManager._Instance.appreciationSounds[Random.Range(0, SoundManager._Instance.appreciationSounds.Length)]);

        WheelMove.instance.StartTrain();
        SoundManager._Instance.PlayingFxSoundsWithForce(Phase4Sounds.instance.TrainExitfx);
        train.DOMoveX(17, 5);

        yield return new WaitForSeconds(4);
        WheelMove.instance.StopTrain();
        ViewParticles.Play();
        UI.SetActive(false);
        SoundManager._Instance.PlayingFxSoundsWithForce(SoundManager._Instance.particles[1]);
        yield return new WaitForSeconds(4);
        LoadLevelManage.instance.LoadScene(9);
    }
}
