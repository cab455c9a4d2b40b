/*
 * Controls a group of four balloons: the parent tweens into or out of view, and each balloon is
 * either reset or animated toward local y zero, with colliders switched to match.
 */
using UnityEngine;
using PRIDALIN;
using DG.Tweening;

public class BalloonMove : MonoBehaviour 
{
	public Transform[] Ballons;
	public Transform BalloonParents;
	public GameObject[] Text;
	public PRIDALINAnimationCurve ac;
	public static BalloonMove instance;

	private Vector3 inipos;

	void Awake()
	{
		instance = this;
		// Balloons start stopped, at local y 1.5 with colliders off.
		StopAnimation();
	}

	public void BalloonIn()
	{
		BalloonParents.DOMove(Vector3.zero,2);
	}
	public void BalloonOut()
	{
		BalloonParents.DOMove(new Vector3(0,10,0),2);
	}
	public void DoAnimate()
	{
		// Only the first four Ballons entries are used, so the array needs at least four.
		for(int i=0;i<4;i++)
		{
			inipos = Ballons[i].localPosition;
			// Only y changes, to 0; the two random arguments vary each balloon's timing.
			Animation2D.DoAnimate(Ballons[i], new Vector3(inipos.x, 0, inipos.z), Animation2D.AnimationMode.LocalPosition, true, Random.Range(0.1f, 0.5f), ac, Random.Range(1f, 2f), Vector3.one );
		}
		BalloonColliderOn();
	}

	public void StopAnimation()
	{
		for(int i=0;i<4;i++)
		{
			inipos = Ballons[i].localPosition;
			Animation2D.StopAndRemoveAllAnimations(Ballons[i]);
			inipos.y = 1.5f;
			Ballons[i].localPosition = inipos;
		}
		BalloonColliderOff();
	}
	public void BalloonColliderOn()
	{
		for(int i=0;i<4;i++){
			Ballons[i].gameObject.GetComponent<BoxCollider>().enabled=true;
		}
	}
	public void BalloonColliderOff()
	{
		for(int i=0;i<4;i++){
			Ballons[i].gameObject.GetComponent<BoxCollider>().enabled=false;
		}
	}



}
