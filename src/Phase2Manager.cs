/*
 * Runs a four-round balloon game. Each round picks an animal and shows four balloons carrying the
 * four text textures in shuffled order, and the player taps the balloon whose texture name matches
 * the animal's index. A correct tap reveals that animal's balloon, which flies into the next train
 * bogie; a wrong tap pops the balloon and plays the monkey's sad expression. Update turns taps
 * into BalloonBlast, which starts AnimalAnimation, and AnimalAnimation advances TotalAnimalCounter
 * and either prepares the next round through GenerateRandomNum or plays the exit and loads scene
 * 9. InputOnOff coroutines lock input around these animations.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using PRIDALIN;

public class Phase2Manager : MonoBehaviour
{
    /// <summary>
    /// Texts and Balloons are indexed by balloon slot 0 to 3 (blue, green, red, yellow);
    /// AnimalBalloons, TextTexture and AnimalTexture by animal index 0 to 3; AnimalBogies by round.
    /// </summary>
    public GameObject[] Texts, Balloons, AnimalBogies, AnimalBalloons;
    public Texture2D[] TextTexture, AnimalTexture;

    /// <summary>
    /// randAnimal is this round's animal, and TotalAnimalCounter is the number of animals loaded so
    /// far, which is also the next bogie index.
    /// </summary>
    int randAnimal, randAnimalCounter, Randtext, TotalAnimalCounter;
    Ray ray;
    RaycastHit hit;
    /// <summary>
    /// Handle of the latest blast's one-second input lock, kept so a correct tap can stop it.
    /// </summary>
    Coroutine blastLock;
    string HitObjName;

    /// <summary>
    /// AssignedAnimal holds this round's shuffle, slot by slot; CompletedAnimal holds every animal
    /// chosen so far, including the current one.
    /// </summary>
    public List<int> AssignedAnimal = new List<int>(), CompletedAnimal = new List<int>();

    public Transform trainParent;
    public ParticleSystem TreeParticles, eventParticles, ViewComplitionParticles;
    public GameObject BalloonBlastParticles;
    public GameObject ui;
    public Camera mainCam;


    /// <summary>
    /// The first round is prepared before the train arrives. InputOnOff locks input for 8 s, but
    /// the 6 s callback turns it on once the train, which moves from 1 s to 6 s, has stopped. The
    /// repeating animal sound starts only after the start vocal's length.
    /// </summary>
    void Start()
    {
        randAnimal = Randtext = -1;
        TotalAnimalCounter = randAnimalCounter = 0;
        GenerateRandomNum();
        WheelMove.instance.StartTrain();

        CallBackDelay.Instance.WaitAndCall(1f, () =>
        {
            trainParent.DOMoveX(0, 5);
            SoundManager._Instance.PlayingFxSoundsWithForce(SoundRef.instance.TrainEnterFx);
        });

        StartCoroutine(InputOnOff(8));

        CallBackDelay.Instance.WaitAndCall(6f, () =>
        {
            SoundManager._Instance.Fx_AudioSource.Stop();
            WheelMove.instance.StopTrain();

            InputX.enabled = true;
            BalloonMove.instance.BalloonIn();

            SoundManager._Instance.PlayVocalForceWithForce(SoundRef.instance.ViewStartVocal);

            CallBackDelay.Instance.WaitAndCall(SoundRef.instance.ViewStartVocal.length, () =>
            {
                StartCoroutine(AnimalContinueSound());
            });
        });
    }

    void Update()
    {
        if (InputX.GetKeyUp(KeyCode.Escape) && InputX.enabled)
		{
            SoundManager._Instance.TapAnimal();
            InputX.enabled = false;
            LoadLevelManage.instance.LoadScene(10);
		}
        // Taps are ignored while a lock is on; the raycast reaches 100 units, and the hit
        // collider's name picks the action.
        if (InputX.GetMouseButtonDown(0) && InputX.enabled)
        {
            ray = mainCam.ScreenPointToRay(InputX.mousePosition);

            if (Physics.Raycast(ray, out hit, 100))
            {
                HitObjName = hit.collider.name;

                if(HitObjName.Equals("BalloonBlue") || HitObjName.Equals("BalloonGreen") || HitObjName.Equals("BalloonRed") || HitObjName.Equals("BalloonYellow"))
                {
                    StartCoroutine(BalloonBlast(HitObjName));
                }
				else if(HitObjName.Equals("Tree"))
				{
                    TreeParticles.Play();
				}
                else if (HitObjName.Equals("VocalButton"))
				{
                    SoundManager._Instance.Button_AudioSource.Play();
                    ButtonEffect.inst.Effect(hit.transform, 1.15f, 0.1f, () =>
                    {
                        ResoundBtnPlay();
                    });
                }
            }
        }
    }
    /// <summary>
    /// Random.Range(0, 4) gives 0 to 3, and retries skip animals already chosen. The loop ends
    /// because later calls come only while TotalAnimalCounter is below 4, so at most three are
    /// taken; for example, after 2, 0 and 3 only 1 can come out.
    /// </summary>
    void GenerateRandomNum()
    {
        do
        {
            randAnimal = Random.Range(0, 4);
        }
        while (TotalAnimalCounter > 0 && CompletedAnimal.Contains(randAnimal));

        Debug.Log("Rand Animal " + randAnimal);

        CompletedAnimal.Add(randAnimal);

        AssignTextToBalloons();
        
    }
    /// <summary>
    /// Builds a permutation of 0 to 3 over the balloon slots: slot i shows TextTexture[p], and
    /// animal balloon p, hidden, is parked there. For example, the shuffle 2, 0, 3, 1 puts
    /// TextTexture[2] on blue. All balloons are reactivated first, restoring any popped last round.
    /// </summary>
    private void AssignTextToBalloons()
    {
        int i;
        AssignedAnimal.Clear();

        i = 0;
        for (int j = 0; j < 4; j++)
        {
            Balloons[j].SetActive(true);
            AnimalBalloons[j].SetActive(false);
        }
        while (i < 4)
        {
            do
            {
                Randtext = Random.Range(0, 4);
            }
            while (i > 0 && AssignedAnimal.Contains(Randtext));
            AssignedAnimal.Add(Randtext);


            Texts[i].GetComponent<Renderer>().material.mainTexture = TextTexture[Randtext];
            AnimalBalloons[Randtext].transform.position = Texts[i].transform.position;
            i++;
        }
        BalloonMove.instance.DoAnimate();
    }
    /// <summary>
    /// Everything before the final yield runs inside the StartCoroutine call, so blastLock is set
    /// before AnimalAnimation, started from the switch, stops it. The particles go to the tap
    /// point, 20 units along negative z.
    /// </summary>
    IEnumerator BalloonBlast(string BalloonName)
    {
        SoundManager._Instance.Extra_AudioSource.PlayOneShot(SoundRef.instance.BalloonBlastfx);
        blastLock = StartCoroutine(InputOnOff());
        Debug.Log(hit.point);
        BalloonBlastParticles.transform.position = hit.point;
        BalloonBlastParticles.transform.position -= new Vector3(0, 0, 20);
        BalloonBlastParticles.SetActive(true);

        // A popped balloon stays hidden until the next shuffle. A match needs the slot's texture
        // name to equal randAnimal as a decimal string, so randAnimal 2 matches only a texture
        // named "2".
        switch (BalloonName)
        {
            case "BalloonBlue":
                Balloons[0].SetActive(false);

                if (randAnimal.ToString() == Texts[0].GetComponent<Renderer>().material.mainTexture.name)
                {                    
                    StartCoroutine(AnimalAnimation());
                }
                else
                {
                    Debug.Log("Spine Wronge Balloon Tap Animation And Sound");
                    MonkeyAnimationController.Instance.PlaySadExpression();
                }
                break;
            case "BalloonGreen":
                Balloons[1].SetActive(false);

                if (randAnimal.ToString() == Texts[1].GetComponent<Renderer>().material.mainTexture.name)
                {                   
                    StartCoroutine(AnimalAnimation());
                }
                else
                {
                    Debug.Log("Spine Wronge Balloon Tap Animation And Sound");
                    MonkeyAnimationController.Instance.PlaySadExpression();
                }
                break;
            case "BalloonRed":
                Balloons[2].SetActive(false);

                if (randAnimal.ToString() == Texts[2].GetComponent<Renderer>().material.mainTexture.name)
                {
                    StartCoroutine(AnimalAnimation());
                }
                else
                {
                    Debug.Log("Spine Wronge Balloon Tap Animation And Sound");
                    MonkeyAnimationController.Instance.PlaySadExpression();
                }
                break;
            case "BalloonYellow":
                Balloons[3].SetActive(false);

                if (randAnimal.ToString() == Texts[3].GetComponent<Renderer>().material.mainTexture.name)
                {
                    StartCoroutine(AnimalAnimation());
                }
                else
                {
                    Debug.Log("Spine Wronge Balloon Tap Animation And Sound");
                    MonkeyAnimationController.Instance.PlaySadExpression();
                }
                break;

        }

        yield return new WaitForSeconds(0);
    }

    /// <summary>
    /// Flies the revealed animal balloon into bogie TotalAnimalCounter; the four branches differ
    /// only in that index.
    /// </summary>
    IEnumerator AnimalAnimation()
    {
        // hit still holds the last raycast hit, which is the balloon just tapped.
        AnimalBalloons[randAnimal].transform.position = hit.point;
        AnimalBalloons[randAnimal].SetActive(true);
        // The five-second lock covers the flight, the horn and the 1 s pause before the next
        // round. It replaces the blast's one-second lock, which would turn input on mid-flight.
        StopCoroutine(blastLock);
        StartCoroutine(InputOnOff(5));

        // The balloon animation stops during the flight, and the animal sound plays now and again
        // 0.5 s later, while the balloon spins once around z.
        BalloonMove.instance.StopAnimation();
        SoundManager._Instance.PlayingFxSoundsWithForce(SoundRef.instance.AnimalSound[randAnimal]);

        yield return new WaitForSeconds(0.5f);

        SoundManager._Instance.PlayingFxSoundsWithForce(SoundRef.instance.AnimalSound[randAnimal]);
        AnimalBalloons[randAnimal].transform.DORotate(new Vector3(0, 0, 360), 1, RotateMode.WorldAxisAdd);

        // The 1 s wait matches the 1 s DOMove, so the particles, bogie texture and hiding of the
        // balloon happen on arrival.
        if (TotalAnimalCounter == 0)
        {
            AnimalBalloons[randAnimal].transform.DOMove(AnimalBogies[0].transform.position, 1);
            yield return new WaitForSeconds(1);

            SoundManager._Instance.PlayVocalForceWithForce(SoundRef.instance.AnimalVocal[randAnimal]);

            PlayEventParticle(AnimalBogies[0].transform.position);

            AnimalBalloons[randAnimal].SetActive(false);
            AnimalBogies[0].GetComponent<Renderer>().material.mainTexture = AnimalTexture[randAnimal];
            AnimalBogies[0].SetActive(true);

            
        }
        else if (TotalAnimalCounter == 1)
        {
            AnimalBalloons[randAnimal].transform.DOMove(AnimalBogies[1].transform.position, 1);
            yield return new WaitForSeconds(1);
            SoundManager._Instance.PlayVocalForceWithForce(SoundRef.instance.AnimalVocal[randAnimal]);

            PlayEventParticle(AnimalBogies[1].transform.position);

            AnimalBalloons[randAnimal].SetActive(false);
            AnimalBogies[1].GetComponent<Renderer>().material.mainTexture = AnimalTexture[randAnimal];
            AnimalBogies[1].SetActive(true);
        }
        else if (TotalAnimalCounter == 2)
        {
            AnimalBalloons[randAnimal].transform.DOMove(AnimalBogies[2].transform.position, 1);
            yield return new WaitForSeconds(1);
            SoundManager._Instance.PlayVocalForceWithForce(SoundRef.instance.AnimalVocal[randAnimal]);

            PlayEventParticle(AnimalBogies[2].transform.position);

            AnimalBalloons[randAnimal].SetActive(false);
            AnimalBogies[2].GetComponent<Renderer>().material.mainTexture = AnimalTexture[randAnimal];
            AnimalBogies[2].SetActive(true);
        }
        else if (TotalAnimalCounter == 3)
        {
            AnimalBalloons[randAnimal].transform.DOMove(AnimalBogies[3].transform.position, 1);
            yield return new WaitForSeconds(1);
            SoundManager._Instance.PlayVocalForceWithForce(SoundRef.instance.AnimalVocal[randAnimal]);

            PlayEventParticle(AnimalBogies[3].transform.position);

            AnimalBalloons[randAnimal].SetActive(false);
            AnimalBogies[3].GetComponent<Renderer>().material.mainTexture = AnimalTexture[randAnimal];
            AnimalBogies[3].SetActive(true);
        }

        yield return new WaitForSeconds(0.5f);
        SoundManager._Instance.Extra_AudioSource.PlayOneShot(SoundRef.instance.TrainHornfx);
        MonkeyAnimationController.Instance.PlayHornExpression();

		// Reaching 4 ends AnimalContinueSound's loop at its next check and blocks ResoundBtnPlay.
		TotalAnimalCounter++;
        if (TotalAnimalCounter < 4)
        {
            // After a 1 s pause the next animal is chosen and the balloons are reshuffled.
            yield return new WaitForSeconds(1);
            GenerateRandomNum();
        }
        else
        {
            // Balloons leave, then come the goodbye and rating; 2 s later the train heads to x =
            // 17 over 4 s with input locked, the completion particles play, and scene 9 loads 4 s
            // after.
            yield return new WaitForSeconds(2);
            BalloonMove.instance.BalloonOut();
            SoundManager._Instance.PlayVocalForceWithForce(SoundRef.instance.Byebye);
            MonkeyAnimationController.Instance.PlayByeExpression();

            StarController.Instance.Rating("Phase2");
            yield return new WaitForSeconds(2);
            Debug.Log("View Complition Particles");

            WheelMove.instance.StartTrain();
            SoundManager._Instance.PlayingFxSoundsWithForce(SoundRef.instance.TrainExitFx);
            trainParent.DOMoveX(17, 4);
            StartCoroutine(InputOnOff(4));
            yield return new WaitForSeconds(4);
            InputX.enabled = false;
            ViewComplitionParticles.Play();
            ui.SetActive(false);
            SoundManager._Instance.PlayingFxSoundsWithForce(SoundManager._Instance.particles[1]);
            WheelMove.instance.StopTrain();
            yield return new WaitForSeconds(4);
            
            LoadLevelManage.instance.LoadScene(9);
        }
    }
    /// <summary>
    /// Defaults to one second. Overlapping locks are not counted: the first to finish turns input
    /// back on.
    /// </summary>
    IEnumerator InputOnOff(float t=1)
    {
        InputX.enabled = false;
        yield return new WaitForSeconds(t);
        InputX.enabled = true;
    }

    /// <summary>
    /// z is forced to 10 and the result is applied as the particle's local position, keeping the
    /// bogie's x and y.
    /// </summary>
    void PlayEventParticle(Vector3 pos)
	{
        pos.z = 10;
        eventParticles.transform.localPosition = pos;
        eventParticles.Play();
        SoundManager._Instance.Fx_AudioSource.PlayOneShot(SoundManager._Instance.particles[0]);
    }

    /// <summary>
    /// Replays the current animal's sound every 20 s without force. randAnimal is read on each
    /// pass, so the sound follows the round, and TotalAnimalCounter is rechecked only after each
    /// wait.
    /// </summary>
    IEnumerator AnimalContinueSound()
    {
        while (TotalAnimalCounter < 4)
        {
            SoundManager._Instance.PlayingFxSoundsWithoutForce(SoundRef.instance.AnimalSound[randAnimal]);            
            yield return new WaitForSeconds(20);
        }
    }

    /// <summary>
    /// The VocalButton replay is dropped after the last animal and while input is locked.
    /// </summary>
    void ResoundBtnPlay()
    {
        if (TotalAnimalCounter < 4 && InputX.enabled)
        {
            SoundManager._Instance.PlayingFxSoundsWithForce(SoundRef.instance.AnimalSound[randAnimal]);
        }
    }
}
