/*
 * Each frame while input is enabled, switches this object between a full state (collider on,
 * opaque, larger) and a dimmed state (collider off, half alpha, smaller), depending on
 * DragChecking.IsReach against the world origin with a 5.0 threshold.
 */
using UnityEngine;

public class AlphaIncreaseDecrease : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// While input is disabled, the object keeps whichever state it last had.
		if(PRIDALIN.InputX.enabled)
		{  
		if(DragChecking.IsReach(transform.position, Vector3.zero, 5.0f))
		{
			transform.GetComponent<BoxCollider>().enabled = true;
			transform.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 1.0f);
			transform.localScale = new Vector3(9.114583f, 5, 1);
		}
		else
		{
				transform.GetComponent<BoxCollider>().enabled = false;
				transform.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
				transform.localScale = new Vector3(5.46875f, 3, 1);
		}
		}
		}
	}
