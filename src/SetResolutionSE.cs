/*
 * After 0.1 s, sets the local position to the bottom-right viewport corner of the camera assigned
 * to cam.
 */
using UnityEngine;

public class SetResolutionSE : MonoBehaviour {

		public Camera cam;
		
		void OnEnable()
		{
				Invoke ("setPosition", 0.1f);
		}
		
		void setPosition()
		{
				transform.localPosition = cam.ViewportToWorldPoint (new Vector3 (1f, 0f, 0f));
		}
}
