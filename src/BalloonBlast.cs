/*
 * Plays a two-frame blast each time the object is enabled, then hides it; disabling restores the
 * first texture so the next enable starts fresh.
 */
using UnityEngine;
using System.Collections;
using PRIDALIN;

public class BalloonBlast : MonoBehaviour 
{
	public Texture2D[] blastTexture ;
	private void OnEnable()
	{
		StartCoroutine(Blast());
	}

	private void OnDisable()
	{
		GetComponent<Renderer>().material.mainTexture = blastTexture[0];
	}
	IEnumerator Blast()
	{
		yield return new WaitForSeconds(0.2f);
		GetComponent<Renderer>().material.mainTexture = blastTexture[1];
		yield return new WaitForSeconds(0.2f);
		gameObject.SetActive(false);
	}
}
