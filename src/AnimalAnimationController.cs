/*
 * Drives one Animator through chains of coroutines that restart themselves: an idle chain that
 * keeps cycling, and a tap chain that plays one clip and then hands back to the idle chain. Each
 * public play or stop method first stops all coroutines and resets the counters, so only one chain
 * runs per controller. Awake registers the controller in a static 19-slot table keyed by
 * GameObject name. SetInstanceAsPerAnimal later points the static Instance at one of those
 * entries, so callers that use Instance reach the chosen animal.
 */
using UnityEngine;
using System.Collections;

public class AnimalAnimationController : MonoBehaviour {

	public Animator AnimalAnimator;
	public AnimationClip[] idealClips;
	public AnimationClip[] TapAnimationClips;
	public float TimeInterval;
	public bool PlayOnEnable;
	int PlayTimer;
	int expNum;
	public static AnimalAnimationController Instance;
	/// <summary>
	/// Fixed at 19 slots. A name not in the switch leaves no entry, and a second object with the
	/// same name overwrites the first.
	/// </summary>
	public static AnimalAnimationController[] Instances = new AnimalAnimationController[19];



	void Awake () {
		// Instance keeps the first controller to wake until SetInstanceAsPerAnimal replaces it.
		if (Instance == null) {
						Instance = this;
				}
		AssignInstance(transform.name);
	}

	void OnEnable () {
		if(PlayOnEnable)
		{
			PlayIdealExpressions();
		}
	}


	public void PlayIdealExpressions()
	{
		StopAllCoroutines();
		PlayTimer = 0;
		expNum = 0;
		// Coroutines cannot start on an inactive object, so the chain is not started in that case.
		if(gameObject.activeSelf)StartCoroutine(IdealExpressions());
	}

	public void StopAllAnimation()
	{
		StopAllCoroutines();
		PlayTimer = 0;
		expNum = 0;
	}
	
	public void PlayTapExpression()
	{
		StopAllCoroutines();
		PlayTimer = 0;
		expNum = 0;
		if(gameObject.activeSelf)StartCoroutine(TapExpressions());
	}

	/// <summary>
	/// Plays clip 0, then clip 1, then a random clip from index 1 to Length-1 (the int Random.Range
	/// excludes its max), and repeats. With four clips the order is 0, 1, one of 1–3, then 0, 1,
	/// and so on. At least two clips are needed.
	/// </summary>
	IEnumerator IdealExpressions()
	{
		// If the animator's object is inactive, the chain ends and only a new PlayIdealExpressions
		// restarts it.
		if(AnimalAnimator.gameObject.activeSelf)
		{
			string expo_name = idealClips[expNum].name;
			AnimalAnimator.CrossFade(expo_name, 0f);
			// The wait is the clip's own length, so any value set for TimeInterval in the
			// inspector is overwritten here.
			TimeInterval = idealClips[expNum].length;
			yield return new WaitForSeconds(TimeInterval);
			expNum ++;
			if(expNum > 1)
			{
				int rand = Random.Range(1, idealClips.Length);
				expo_name = idealClips[rand].name ;
				AnimalAnimator.CrossFade(expo_name, 0f);
				TimeInterval = idealClips[rand].length;
				yield return new WaitForSeconds(TimeInterval);
				expNum = 0;
			}
			
			// Repeats by starting a fresh coroutine rather than looping, so StopAllCoroutines is
			// what ends the cycle.
			StartCoroutine(IdealExpressions());
		}
	}

	IEnumerator TapExpressions()
	{
		// Any tap clip can be chosen. After it, idle starts again from clip 0, because
		// PlayTapExpression reset expNum.
		int rand = Random.Range(0, TapAnimationClips.Length);
		string expo_name = TapAnimationClips[rand].name;
		AnimalAnimator.CrossFade(expo_name, 0f);
		TimeInterval = TapAnimationClips[rand].length;
		yield return new WaitForSeconds(TimeInterval);
		StartCoroutine(IdealExpressions());
	}

	/// <summary>
	/// Matching is exact and case-sensitive, so the GameObject name must be spelled as in these
	/// cases.
	/// </summary>
	void AssignInstance(string transName)
	{
		switch (transName) {
		case "Elephant":
			Instances[0] = this;
			break;		
		case "Girraf":	
			Instances[1] = this;
			break;		
		case "Mice":		
			Instances[2] = this;
			break;				
		case "Monkey":	
			Instances[3] = this;
			break;				
		case "Swan":	
			Instances[4] = this;
			break;				
		case "Bird":		
			Instances[5] = this;
			break;				
		case "crocodile":		
			Instances[6] = this;
			break;				
		case "Ant":		
			Instances[7] = this;
			break;				
		case "Cat":				
			Instances[8] = this;
			break;				
		case "Deer":			
			Instances[9] = this;
			break;				
		case "Mouse":		
			Instances[10] = this;
			break;				
		case "Ostrich":		
			Instances[11] = this;
			break;				
		case "rat":			
			Instances[12] = this;
			break;				
		case "Snake":		
			Instances[13] = this;
			break;				
		case "Spider":			
			Instances[14] = this;
			break;			
		case "Squirrel":			
			Instances[15] = this;
			break;			
		case "Tiger":		
			Instances[16] = this;
			break;			
		case "Turtle":		
			Instances[17] = this;
			break;				
		case "Aeroplane":			
			Instances[18] = this;
			break;				
		default:
			break;

		}

	}

	/// <summary>
	/// An unmatched name leaves Instance unchanged. A matched slot is null if that animal's
	/// controller never ran Awake.
	/// </summary>
	public void SetInstanceAsPerAnimal(Transform animalTrans)
	{
		switch (animalTrans.name) {
		case "Elephant":
			Instance = 	Instances[0];
			break;		
		case "Girraf":		
			Instance = 	Instances[1];
			break;		
		case "Mice":		
			Instance = 	Instances[2];
			break;				
		case "Monkey":		
			Instance = 	Instances[3];
			break;				
		case "Swan":		
			Instance = 	Instances[4];
			break;				
		case "Bird":		
			Instance = 	Instances[5];
			break;				
		case "crocodile":		
			Instance = 	Instances[6];
			break;				
		case "Ant":		
			Instance =	Instances[7];
			break;				
		case "Cat":		
			Instance = 	Instances[8];
			break;				
		case "Deer":	
			Instance = 	Instances[9];
			break;				
		case "Mouse":	
			Instance = 	Instances[10];
			break;				
		case "Ostrich":	
			Instance = 	Instances[11];
			break;				
		case "rat":	
			Instance = 	Instances[12];
			break;				
		case "Snake":	
			Instance = 	Instances[13];
			break;				
		case "Spider":	
			Instance = 	Instances[14];
			break;			
		case "Squirrel":	
			Instance = 	Instances[15];
			break;			
		case "Tiger":	
			Instance = 	Instances[16];
			break;			
		case "Turtle":	
			Instance = 	Instances[17];
			break;				
		case "Aeroplane":	
			Instance = 	Instances[18];
			break;				
		default:
			break;
			
		}

	}

}
