/*
 * Runs a pairs-matching round: four pieces and their four copies are shuffled into eight flip
 * slots, the player taps two slots to turn them over, and each matched pair sends a matching
 * object onto a train. Start shuffles and parents the pieces, Update turns a tapped slot name into
 * an OpenButton coroutine, and OpenButton compares the two opened slots through GetIntValue, which
 * traces the piece under each slot back to its array index. OpenButtonCounter, OpenedObjects,
 * isAllowToOpen and TrainCounter carry the round's state between taps. TrainIn and TrainOut move
 * trainParent in and out with DOTween, and the fourth match ends the round and loads scene 9.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PRIDALIN;
using DG.Tweening;
using UnityEngine.SceneManagement;
public class JigshawController : MonoBehaviour {
    Ray ray;
    RaycastHit hit;
    public Camera cam;
    string hittedObject;
    /// <summary>
    /// Eight slot roots, indexed 0 to 7 by the colour names handled in Update. In each one,
    /// GetChild(0) is the side shown when opened, GetChild(1) is the side hidden when opened, and
    /// GetChild(0).GetChild(0) is the anchor where MakeChildofObject parents a piece.
    /// </summary>
    public GameObject[] RotationParent;
    /// <summary>
    /// Entry i of behindObjectCopy pairs with entry i of this array, and only indices 0 to 3 are
    /// placed on the board.
    /// </summary>
    public GameObject[] behindObject;
    public GameObject[] behindObjectCopy;
    /// <summary>
    /// A permutation of 0..3 built in Start; it only sets the order in which pieces and copies are
    /// added to the filtered lists.
    /// </summary>
    List<int> random_index;
    List<GameObject> filteredObject = new List<GameObject>();
    List<GameObject> filteredObjectCopy = new List<GameObject>();
    /// <summary>
    /// Maps each piece and each copy to its array index, so a piece and its copy give GetIntValue
    /// the same number, and that shared number decides a match.
    /// </summary>
    Dictionary<GameObject, int> behindObjectIds = new Dictionary<GameObject, int>();
    Dictionary<GameObject, int> behindObjectCopyIds = new Dictionary<GameObject, int>();
    /// <summary>
    /// The two slots opened this turn, filled at index OpenButtonCounter: 0 for the first tap, 1
    /// for the second.
    /// </summary>
    GameObject[] OpenedObjects = new GameObject[2];
    int OpenButtonCounter;
    /// <summary>
    /// Pair ids of the two opened slots, read once both are open.
    /// </summary>
    int[] OpenObjectChecker = new int[2];
    /// <summary>
    /// Cleared while a pair is being resolved, so OpenButton ignores taps until the result has
    /// played out.
    /// </summary>
    bool isAllowToOpen;
    /// <summary>
    /// Indexed by pair id 0..3; the object for the matched id is moved onto the train.
    /// </summary>
    public GameObject[] onTrainObjects;
    /// <summary>
    /// Children 0 to 3 give the seat positions on the train, taken in TrainCounter order.
    /// </summary>
    public Transform onTrainPos;
    /// <summary>
    /// Number of matched pairs so far; reaching 4 ends the round.
    /// </summary>
    int TrainCounter;
    public Transform trainParent;
    public ParticleSystem smallEventParticle;
    public ParticleSystem smallEventParticleCopy;
    public ParticleSystem treeParticle;
    public ParticleSystem smalltreeParticle;
    public ParticleSystem viewComplitionParticle;
    public GameObject ui;
    // Use this for initialization
    void Start () {
        isAllowToOpen = true;
        OpenButtonCounter = 0;
        TrainCounter = 0;
        // TrainIn clears InputX.enabled until the intro finishes. The lines after this call still
        // run in the same frame, because the coroutine pauses only at its first wait.
        StartCoroutine(TrainIn());
        // Gives a permutation of 0..3 such as [2,0,3,1]; the upper bound 4 is exclusive for
        // integer Random.Range.
        random_index = GetRandomAsList(0, 4, 4);
        AddParamToGameObject();
       
        // With [2,0,3,1], filteredObject holds pieces 2,0,3,1 and filteredObjectCopy holds copies
        // 2,0,3,1. Both lists must be filled before MakeChildofObject places them.
        foreach (int i in random_index)
        {           
            filteredObject.Add(behindObject[i]);
            filteredObjectCopy.Add(behindObjectCopy[i]);
        }
        MakeChildofObject();

    }
   
    // Update is called once per frame
    void Update() {
       
        // Escape leaves for scene 10. InputX.enabled is cleared first, so a second press in a
        // later frame fails this same test.
        if (InputX.GetKeyUp(KeyCode.Escape) && InputX.enabled)
        {
            SoundManager._Instance.TapAnimal();
            InputX.enabled = false;
            LoadLevelManage.instance.LoadScene(10);
        }
        if (InputX.GetMouseButtonDown(0))
        {
            // The tapped name is stored on press and acted on at release. A press that hits no
            // collider leaves hittedObject unchanged.
            ray = cam.ScreenPointToRay(InputX.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                hittedObject = hit.transform.name;
                if (hit.collider.tag.Equals("Button"))
                {
                    SoundManager._Instance.Extra_AudioSource.PlayOneShot(SoundReferances.Inastance.TapButton);
                }
            }
        }


            if (InputX.GetMouseButtonUp(0))
        {
            
            // Each colour name maps to one slot, Red 0 through Yellow 7, and the tree names only
            // play particles. Handled names clear hittedObject so one release is acted on once;
            // any other name is left in place.
            switch (hittedObject)
            {
                case "Red":
                    StartCoroutine(OpenButton(RotationParent[0].transform));
                    hittedObject = null;
                    break;
                case "Pink":
                    StartCoroutine(OpenButton(RotationParent[1].transform));
                    hittedObject = null;
                    break;
                case "Purple":
                    StartCoroutine(OpenButton(RotationParent[2].transform));
                    hittedObject = null;
                    break;
                case "Green":
                    StartCoroutine(OpenButton(RotationParent[3].transform));
                    hittedObject = null;
                    break;
                case "Brown":
                    StartCoroutine(OpenButton(RotationParent[4].transform));
                    hittedObject = null;
                    break;
                case "Blue":
                    StartCoroutine(OpenButton(RotationParent[5].transform));
                    hittedObject = null;
                    break;
                case "Sky":
                    StartCoroutine(OpenButton(RotationParent[6].transform));
                    hittedObject = null;
                    break;
                case "Yellow":
                    StartCoroutine(OpenButton(RotationParent[7].transform));
                    hittedObject = null;
                    break;
                case "tree":
                    treeParticle.Play();
                    hittedObject = null;
                    break;
                case "tree_Small":
                    smalltreeParticle.Play();
                    hittedObject = null;
                    break;
                default:
                    break;
            }
        }
    }

    IEnumerator OpenButton(Transform Parent)
    {
        // Taps that arrive while a pair is being resolved fall through to the else branch and do
        // nothing.
        if (isAllowToOpen)
        {
            // OpenButtonCounter is 0 for the first slot and 1 for the second. It is raised only
            // after the sound wait below.
            OpenedObjects[OpenButtonCounter] = Parent.gameObject;
            Parent.GetChild(0).gameObject.SetActive(true); //ShowObject
            InputX.enabled = false;
            // DOTween turns the slot to 180 degrees around y over half a second while the clip
            // plays.
            Parent.DORotate(new Vector3(0, 180, 0), .5f);
            // Pair ids 0 to 3 each select one clip, and the coroutine waits for that clip's
            // length. An id of -1, meaning no known piece sits under the slot, plays nothing and
            // does not wait.
            switch (GetIntValue(Parent.gameObject))
            {
                case 0:
                    SoundManager._Instance.PlayingFxSoundsWithoutForce(SoundReferances.Inastance.a);
                    yield return new WaitForSeconds(SoundReferances.Inastance.a.length);
                    
                    break;
                case 1:
                    SoundManager._Instance.PlayingFxSoundsWithoutForce(SoundReferances.Inastance.m);
                    yield return new WaitForSeconds(SoundReferances.Inastance.m.length);
                    
                    break;
                case 2:
                    SoundManager._Instance.PlayingFxSoundsWithoutForce(SoundReferances.Inastance.s);
                    yield return new WaitForSeconds(SoundReferances.Inastance.s.length);
                    break;
                case 3:
                    SoundManager._Instance.PlayingFxSoundsWithoutForce(SoundReferances.Inastance.t);
                    yield return new WaitForSeconds(SoundReferances.Inastance.t.length);
                    break;
                default:
                    break;
            }
            OpenButtonCounter++;
            Parent.GetChild(1).gameObject.SetActive(false); //closeOject
            InputX.enabled = true;




            // Once the second slot is open, input stays blocked and isAllowToOpen stays false
            // until the pair is resolved.
            if (OpenButtonCounter == 2)
            {
                isAllowToOpen = false;
                InputX.enabled = false;
                OpenObjectChecker[0] = GetIntValue(OpenedObjects[0]);
                OpenObjectChecker[1] = GetIntValue(OpenedObjects[1]);
                // Equal ids mean one slot holds a piece and the other holds its copy, because
                // GetIntValue returns the same index for both.
                if (OpenObjectChecker[0] == OpenObjectChecker[1])
                {
                    
                    // Each particle is moved to its slot's local x and y with z set to 10 before
                    // it plays.
                    Vector3 pos = OpenedObjects[0].transform.localPosition;
                    pos.z = 10;
                    smallEventParticle.transform.localPosition = pos;

                    Vector3 pos2 = OpenedObjects[1].transform.localPosition;
                    pos2.z = 10;
                    smallEventParticleCopy.transform.localPosition = pos2;
                    smallEventParticle.Play();
                    smallEventParticleCopy.Play();
                    SoundManager._Instance.Extra_AudioSource.PlayOneShot(SoundReferances.Inastance.sparkle);
                    SoundManager._Instance.PlayVocalForceWithoutForce(SoundManager._Instance.appreciationSounds[Random.Range(0, SoundManager._Instance.appreciationSounds.Length)]);
                    yield return new WaitForSeconds(1.1f);
                    OpenedObjects[0].SetActive(false);
                    OpenedObjects[1].SetActive(false);
                    // The train object for the matched id takes seat TrainCounter and is parented
                    // to trainParent, so it travels with the train in TrainOut.
                    onTrainObjects[OpenObjectChecker[0]].transform.localPosition =  onTrainPos.GetChild(TrainCounter).localPosition;
                    onTrainObjects[OpenObjectChecker[0]].transform.parent = trainParent;


                    pos = onTrainPos.GetChild(TrainCounter).localPosition;
                    pos.z = 10;
                    smallEventParticle.transform.localPosition = pos;
                    smallEventParticle.Play();
                    SoundManager._Instance.Extra_AudioSource.PlayOneShot(SoundReferances.Inastance.sparkle);
                    yield return new WaitForSeconds(SoundReferances.Inastance.sparkle.length);
                    SoundManager._Instance.PlayingFxSoundsWithForce(SoundReferances.Inastance.trainHorn);
                    MonkeyAnimationController.Instance.PlayHornExpression();
                    yield return new WaitForSeconds(SoundReferances.Inastance.trainHorn.length);
                    // Input and opening are allowed again only after the horn clip ends.
                    InputX.enabled = true;
                    TrainCounter++;
                    isAllowToOpen = true;
                    // On the fourth match this coroutine waits 5 s after starting TrainOut, which
                    // itself waits 2 s and then moves for 5 s. It then plays the completion
                    // particle, hides ui, and waits 4 s more before loading scene 9.
                    if(TrainCounter == 4)
                    {
                        StarController.Instance.Rating("Phase3");
                        MonkeyAnimationController.Instance.PlayByeExpression();
                        SoundManager._Instance.PlayVocalForceWithoutForce(SoundReferances.Inastance.Byebye);
                        StartCoroutine(TrainOut());
                        yield return new WaitForSeconds(5);
                        viewComplitionParticle.Play();
                        ui.SetActive(false);
                        SoundManager._Instance.Extra_AudioSource.PlayOneShot(SoundManager._Instance.particles[1]);
                        yield return new WaitForSeconds(4f);
                        LoadLevelManage.instance.LoadScene(9);
                    }
                }
                else
                {
                    // On a mismatch both slots close together after half a second. isAllowToOpen
                    // returns half a second later, and each CloseButton sets InputX.enabled back
                    // on its own.
                    yield return new WaitForSeconds(.5f);
                    StartCoroutine(CloseButton(OpenedObjects[0].transform));
                    StartCoroutine(CloseButton(OpenedObjects[1].transform));
                    MonkeyAnimationController.Instance.PlaySadExpression();
                    
                    SoundManager._Instance.PlayVocalForceWithoutForce(SoundManager._Instance.wrongAppriciationSounds[Random.Range(0, SoundManager._Instance.wrongAppriciationSounds.Length)]);
                    yield return new WaitForSeconds(.5f);
                    isAllowToOpen = true;
                }
                // Reset for either outcome, so the next tap fills OpenedObjects[0] again.
                OpenButtonCounter = 0;
            }     
        }
        else
        {
			yield return new WaitForSeconds(0f);
        }
        
        
        
    }
    /// <summary>
    /// Reverses OpenButton. Child 1 is shown before the half-second turn back to 0 degrees, and
    /// child 0 is hidden only after that half second has passed.
    /// </summary>
    IEnumerator CloseButton(Transform Parent)
    {
        
        
        Parent.GetChild(1).gameObject.SetActive(true); //ShowObject
        InputX.enabled = false;
        Parent.DORotate(new Vector3(0, 0, 0), .5f);

        yield return new WaitForSeconds(.5f);
        
        Parent.GetChild(0).gameObject.SetActive(false); //closeOject
        
        InputX.enabled = true;
        
    }
    
    /// <summary>
    /// Returns no_of_element distinct integers from [start, end) in random order. Each draw is
    /// retried until it is absent from condition, a string such as "-2-0-" where the dashes on both
    /// sides keep 1 from matching inside 10. For (0,4,4): draw 2 gives "-2-", a second 2 is
    /// rejected, draw 0 gives "-2-0-", and so on. no_of_element must not exceed end - start, or the
    /// retry loop can never finish.
    /// </summary>
    List<int> GetRandomAsList(int start, int end, int no_of_element)
    {
        List<int> list = new List<int>(no_of_element);
        string condition = "-";
        for (int i = 0; i < no_of_element; i++)
        {
            int num = Random.Range(start, end);
            while( condition.Contains("-"+num.ToString()+"-"))
            {
                num = Random.Range(start, end);
            }
            condition = condition + num.ToString() + "-";
            list.Add(num);
        }
        return list;
    }

    /// <summary>
    /// Records each object's array index. Dictionary.Add throws on a duplicate key, so one object
    /// cannot appear twice in the same array.
    /// </summary>
    void AddParamToGameObject()
    {
        int i = 0;
        foreach (GameObject g in behindObject)
        {
            behindObjectIds.Add(g, i);
            i++;
        }
        i = 0;
        foreach (GameObject g in behindObjectCopy)
        {
            behindObjectCopyIds.Add(g, i);
            i++;
        }
    }
    /// <summary>
    /// Places the four pieces and four copies into eight distinct slots using a permutation of
    /// 0..7, pieces first. With slotOrder [5,1,7,0,3,6,2,4], the pieces go to slots 5,1,7,0 and the
    /// copies to 3,6,2,4. RotationParent needs at least eight entries, and each object is set to
    /// the anchor's local origin.
    /// </summary>
    void MakeChildofObject()
    {
        
        List<int> slotOrder = GetRandomAsList(0, 8, 8);
        int counter = 0;
        
        foreach (GameObject g in filteredObject)
        {
            g.transform.parent = RotationParent[slotOrder[counter]].transform.GetChild(0).GetChild(0);
            g.transform.localPosition = Vector3.zero;
            counter++;
        }
        foreach (GameObject g in filteredObjectCopy)
        {
            g.transform.parent = RotationParent[slotOrder[counter]].transform.GetChild(0).GetChild(0);
            g.transform.localPosition = Vector3.zero;
            counter++;
        }
    }
    /// <summary>
    /// Reads the first child of the slot's anchor, which is the object MakeChildofObject placed
    /// there. It returns that object's index from either map, or -1 if the object is in neither.
    /// </summary>
    int GetIntValue(GameObject openedObject)
    {
        int value;
        if (behindObjectIds.ContainsKey(openedObject.transform.GetChild(0).GetChild(0).GetChild(0).gameObject))
        {
             value = behindObjectIds[openedObject.transform.GetChild(0).GetChild(0).GetChild(0).gameObject];
        }else if (behindObjectCopyIds.ContainsKey(openedObject.transform.GetChild(0).GetChild(0).GetChild(0).gameObject))
        {
            value = behindObjectCopyIds[openedObject.transform.GetChild(0).GetChild(0).GetChild(0).gameObject];
        }else
        {
            value = -1; 
        }
        return value;
    }
   
    /// <summary>
    /// The intro blocks input through a 1 s wait, a 5 s DOTween move of trainParent to x 0.15, and
    /// a randomly chosen pairThem clip. The Fx source and the wheels are stopped when the move
    /// ends.
    /// </summary>
    IEnumerator TrainIn()
    {
        InputX.enabled = false;
        yield return new WaitForSeconds(1);
        WheelMove.instance.StartTrain();
        trainParent.DOMoveX(.15f, 5f);
        SoundManager._Instance.PlayingFxSoundsWithForce(SoundReferances.Inastance.trainEntrySound);
        yield return new WaitForSeconds(5);
        SoundManager._Instance.Fx_AudioSource.Stop();
        WheelMove.instance.StopTrain();
        AudioClip startvocal = SoundReferances.Inastance.pairThem[Random.Range(0, SoundReferances.Inastance.pairThem.Length)];
        SoundManager._Instance.PlayVocalForceWithoutForce(startvocal);
        yield return new WaitForSeconds(startvocal.length);
        InputX.enabled = true;
    }
    /// <summary>
    /// After 2 s, blocks input and moves the train to x 17 over 5 s, then stops the wheels and the
    /// Fx source. It does not load a scene itself.
    /// </summary>
    IEnumerator TrainOut()
    {
        yield return new WaitForSeconds(2);
        InputX.enabled = false;
        WheelMove.instance.StartTrain();
        trainParent.DOMoveX(17, 5f);
        SoundManager._Instance.PlayingFxSoundsWithForce(SoundReferances.Inastance.trainExitSound);
        yield return new WaitForSeconds(5);
        SoundManager._Instance.Fx_AudioSource.Stop();
        WheelMove.instance.StopTrain();
    }

    void PlayLetterVocal(GameObject foundedObject )
    {
    }

  

}
