using UnityEngine;
using System.Collections;

/// <summary>
/// The train driver's expressions, on AnimationController's clips. ExtraClip[0] is the horn and
/// ExtraClip[1] the bye. Each clip plays for timeInterval seconds, then idle resumes.
/// </summary>
public class MonkeyAnimationController : AnimationController
{
	public static MonkeyAnimationController Instance;

	// Unity calls only this Awake, not the base one, so it also does the base's work.
	void Awake()
	{
		_instance = this;
		Instance = this;
	}

	public void PlaySadExpression()
	{
		StopAnimation();
		StartCoroutine(PlaySad());
	}

	public void PlayHornExpression()
	{
		StartCoroutine(PlayExtraClip(0));
	}

	public void PlayByeExpression()
	{
		StartCoroutine(PlayExtraClip(1));
	}

	IEnumerator PlaySad()
	{
		playerAnimator.CrossFade(sadClip[Random.Range(0, sadClip.Length)].name, 0);
		yield return new WaitForSeconds(timeInterval);
		RandomExpression();
	}
}
