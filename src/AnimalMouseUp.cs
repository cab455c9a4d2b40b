/*
 * When a click is released on this object while input is on and no drag is flagged, it shifts the
 * object by -3 on local z, hides its first child, makes it hop, and plays its sound and then its
 * name a second later. Input stays blocked for one second.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class AnimalMouseUp : MonoBehaviour {

	public AudioClip CharClip;
	public AudioClip AnimalName;
	public static bool isDrag = false;

	void Start () {
		isDrag = false;
	}

	void OnMouseUpAsButton()
	{
		if(PRIDALIN.InputX.enabled && !isDrag)
		{
			// InputOnOff undoes this shift and the child hide after its wait, so the two must stay
			// paired.
			transform.localPosition -= new Vector3(0,0,3);
			if(transform.childCount > 0)transform.GetChild(0).gameObject.SetActive(false);
			StartCoroutine(InputOnOff(1f));



			transform.DOLocalJump(transform.localPosition, Random.Range(1f, 1.7f), 2, 1.0f, false);
			SoundManager._Instance.PlayVocalForceWithForce(CharClip);
			CallBackDelay.Instance.WaitAndCall(1f, delegate {
				SoundManager._Instance.PlayVocalForceWithForce(AnimalName);
			});
		}
	}

	IEnumerator InputOnOff(float t = 1)
	{   yield return new WaitForEndOfFrame();
		PRIDALIN.InputX.enabled = false;
		yield return new WaitForSeconds(t);
		PRIDALIN.InputX.enabled = true;
		transform.localPosition += new Vector3(0,0,3);
		if(transform.childCount > 0)transform.GetChild(0).gameObject.SetActive(true);

	}


}
