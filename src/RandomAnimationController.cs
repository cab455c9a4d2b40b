using UnityEngine;
using System.Collections;
using PRIDALIN;

/// <summary>
/// Plays expression clips on an Animator through coroutines that restart themselves.
/// RandomExpression plays RandomClip entries 0, 1 and 2 in order, then a random entry 3 or 4, and
/// starts over. SadExpressions runs the same cycle over SadClip once its call counter passes
/// SadTime, and clears IsPlayRandom so the random loop ends after its current clip. The extra and
/// drinking sequences stop everything, play ExtraClip entries, then restart through
/// ResetAndPlayRandomExpressions. Awake stores the instance in one of four static fields, chosen by
/// the object's name.
/// </summary>
public class RandomAnimationController : MonoBehaviour {

	public Animator Character_Animator;
	public AnimationClip[] SadClip;
	public AnimationClip[] RandomClip;
	public AnimationClip[] ExtraClip;

	public float	TimeInterval = 0;
	public int		SadTime; 

	public bool PlayOnEnable;
	bool 		IsPlayRandom = false;
	public bool ResetOnMouseDown = false; 

	public static RandomAnimationController Instance;
	public static RandomAnimationController Instance0;
	public static RandomAnimationController Instance1;
	public static RandomAnimationController Instance2;
	public static RandomAnimationController Instance3;

	void Awake()
	{

		// An object with any other name sets none of these fields, and Instance is not assigned
		// here.
		switch (transform.name) {
		
		case "Boy_Ch_1": 
						Instance0 = this;
						break;
		
		case "Boy_Ch_2": 
						Instance1 = this;
						break;
		
		case "Girl_1": 
						Instance2 = this;
						break;
		
		case "Girl_2": 
						Instance3 = this;
						break;

		}

	}

	void OnEnable()
	{
		if (PlayOnEnable) 
			PlayRandomExpressions ();
	}

	void Update()
	{
		if (InputX.GetMouseButtonDown (0) && ResetOnMouseDown)
			ResetAndPlayRandomExpressions();
	}

	public void ResetAndPlayRandomExpressions()
	{
		// The loops restart themselves, so without stopping them first a second chain would run
		// alongside the first.
		StopAllCoroutines ();
		PlayTimer = 0;
		expNum = 0;
		IsPlayRandom = true;
		StartCoroutine (RandomExpression ());
		// After the reset PlayTimer becomes 1 here; with SadTime 0 the sad loop starts at once and
		// overrides the random clip, while with SadTime 1 or more this call ends at once.
		PlaySadExpressions ();
	}

	void PlayRandomExpressions()
	{
		StopAllCoroutines ();
		PlayTimer = 0;
		expNum = 0;
		IsPlayRandom = true;
		StartCoroutine(RandomExpression());
		PlaySadExpressions ();
	}

	public void PlaySadExpressions()
	{
		StartCoroutine(SadExpressions());
	}

	public void PlayExtraExpressions(int index)
	{
		StopAllCoroutines ();
		StartCoroutine(ExtraExpressions(index));
	}

	public void PlayDrinkingExpressions()
	{
		StopAllCoroutines ();
		StartCoroutine(DrinkJuice());
	}

	int PlayTimer= 0; 
	/// <summary>
	/// expNum is shared by the random and sad loops, and each loop resets it to 0 after passing 2.
	/// </summary>
	int expNum = 0;

	IEnumerator RandomExpression()
	{
		if(IsPlayRandom)
		{
			string expo_name = RandomClip[expNum].name;
			Character_Animator.CrossFade(expo_name,0);
			TimeInterval = RandomClip[expNum].length;
			yield return new WaitForSeconds(TimeInterval);
			expNum++;
			if(expNum > 2)
			{
				// The integer Random.Range excludes its upper bound, so rand is 3 or 4 and the
				// clip array needs at least five entries.
				int rand  =  Random.Range(3,5);
				expo_name = RandomClip[rand].name;
				Character_Animator.CrossFade(expo_name,0);
				TimeInterval = RandomClip[rand].length;
				yield return new WaitForSeconds(TimeInterval);
				expNum = 0;
			}
			// The next cycle ends at once if IsPlayRandom was cleared while this clip was playing.
			StartCoroutine(RandomExpression());
		}
	}

	IEnumerator SadExpressions()
	{
		PlayTimer +=1;
		
		// With SadTime 2, only the third call since the last reset enters this branch.
		if(PlayTimer  > SadTime)
		{
			IsPlayRandom = false;
			string expo_name = SadClip[expNum].name;
			Character_Animator.CrossFade(expo_name,0);
			TimeInterval = SadClip[expNum].length;
			yield return new WaitForSeconds(TimeInterval);
			expNum++;
			if(expNum > 2)
			{
				int rand  =  Random.Range(3,5);
				expo_name = SadClip[rand].name;
				Character_Animator.CrossFade(expo_name,0);
				TimeInterval = SadClip[rand].length;
				yield return new WaitForSeconds(TimeInterval);
				expNum = 0;
			}
			StartCoroutine(SadExpressions());
		}
	}

	IEnumerator ExtraExpressions(int index)
	{
		IsPlayRandom = false;
		string expo_name = ExtraClip[index].name;
		Character_Animator.CrossFade(expo_name,0);
		TimeInterval = ExtraClip[index].length;
		yield return new WaitForSeconds(TimeInterval);
		StartCoroutine(RandomExpression());
		// This stops every coroutine, including the one started just above, and then restarts the
		// random and sad loops from their first clip.
		ResetAndPlayRandomExpressions ();
	}

	IEnumerator DrinkJuice()
	{
		IsPlayRandom = false;
		// Plays ExtraClip 1 and then 2, so ExtraClip needs at least three entries.
		string expo_name = ExtraClip[1].name;
		Character_Animator.CrossFade(expo_name,0);
		yield return new WaitForSeconds(ExtraClip[1].length);
		expo_name = ExtraClip[2].name;
		Character_Animator.CrossFade(expo_name,0);
		yield return new WaitForSeconds(ExtraClip[2].length);
		StartCoroutine(RandomExpression());
		ResetAndPlayRandomExpressions ();
	}


}
