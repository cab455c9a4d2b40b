/*
 * After a 0.1 s delay, sets the local position to the main camera's top-right viewport corner at
 * depth 1.
 */
using UnityEngine;

public class SetResolutionNE : MonoBehaviour {

		public Camera cam;

		void OnEnable()
		{
				Invoke ("setPosition", 0.1f);
				cam = Camera.main;
		}

		void setPosition()
		{
				transform.localPosition = cam.ViewportToWorldPoint (new Vector3 (1f, 1f, 1f));

		}
}
