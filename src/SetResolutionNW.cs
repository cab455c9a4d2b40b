/*
 * After a 0.1 s delay, sets the local position to the main camera's top-left viewport corner at
 * depth 0.
 */
using UnityEngine;

public class SetResolutionNW : MonoBehaviour {

		public Camera cam;
		
		void OnEnable()
		{
				Invoke ("setPosition", 0.1f);
				cam = Camera.main;
		}
		
		void setPosition()
		{
				transform.localPosition = cam.ViewportToWorldPoint (new Vector3 (0f, 1f, 0f));
				
		}
}
