/*
 * Runs two coroutine chains on an Animator. RandomExpo plays a random clip every timeInterval
 * seconds while israndomplay is set. Expresiion counts ticks and, once timer reaches sadTime,
 * clears that flag and plays a random sad clip every tick. A mouse press (when enabled) restarts
 * both chains with the counter at zero. _instance holds the last controller to run Awake.
 */
using UnityEngine;
using System.Collections;
using PRIDALIN;

public class AnimationController : MonoBehaviour {

	private	int timer = 0;


	public Animator playerAnimator;
	public AnimationClip[] sadClip;
	public AnimationClip[] RandomClip;
	public AnimationClip[] ExtraClip;

	public int timeInterval;
	public int sadTime;
	private bool israndomplay = false;

	public bool isOnEnablePlay = false;
	public bool isOnMouseDownReset = false; 

	public static AnimationController _instance;
	// Use this for initialization
	
	 void Awake()
	{

		_instance = this;
	}

	 void OnEnable () {
		if(isOnEnablePlay)
		{
			RandomExpression();
		}
	}
	 void OnDisable()
	{

		StopAllCoroutines();

	}

	public void StartAnimation()
	{
		// Does not stop existing chains, so each extra call adds another tick counter.
		StartCoroutine(Expresiion());
	}

	public void RandomExpression()
	{
		StopAllCoroutines();
		timer = 0;
		israndomplay = true;
		StartCoroutine(RandomExpo());
		StartAnimation();
	}

	public void StopAnimation()
	{
		StopAllCoroutines();
	}
	
	public void ResetAnimation()
	{
		StopAllCoroutines();
		timer = 0;
		israndomplay = true;
		RandomExpression();
	}

	void Update()
	{

		// Pressing resets timer, so sad clips stop and random clips resume.
		if(InputX.GetMouseButtonDown(0) && isOnMouseDownReset)
		{
			ResetAnimation();
		}
	}

	public IEnumerator PlayExtraClip(int index)
	{   StopAllCoroutines();
		// Both chains are cleared here and only RandomExpo is restarted, so the sad-clip counter
		// does not resume afterwards.
		string exponame = ExtraClip[index].name;
		playerAnimator.CrossFade(exponame, 0);
		yield return new WaitForSeconds(timeInterval);
		israndomplay = true;
		StartCoroutine(RandomExpo());
	}
	IEnumerator Expresiion()
	{
		
			timer++;
			// With sadTime 3, ticks 1 and 2 do nothing, and from tick 3 on every tick plays a sad
			// clip.
			if(timer >= sadTime)
			{
			// RandomExpo checks this flag only when it starts, so it ends at its next restart.
			israndomplay = false;
			int rand = Random.Range(0, sadClip.Length);
			string exponame = sadClip[rand].name;
				
			playerAnimator.CrossFade(exponame, 0);
		}
			yield return new WaitForSeconds(timeInterval);

			StartCoroutine(Expresiion());
		
	}

	IEnumerator RandomExpo()
	{
		if(israndomplay)
		{
			int rand = Random.Range(0, RandomClip.Length);
			string exponame = RandomClip[rand].name;
			playerAnimator.CrossFade(exponame, 0);
			yield return new WaitForSeconds(timeInterval);
	
			StartCoroutine(RandomExpo());
		}
	}


}
