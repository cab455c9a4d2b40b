using UnityEngine;
using BRARORIA.BhagBhura1_0_1; 
using PRIDALIN;

/// <summary>
/// Sends this object along the waypoints over 5 seconds; a left click halts it.
/// </summary>
public class TestAlvivio : MonoBehaviour {

		public Transform[] waypoint;
		// Use this for initialization
		void Start () {
		
		   transform.MoveInPath(waypoint,0,5,false,false).SetAction(()=>{
					print("asdkfjklasdjfkl;j");
				});
		
		
		 	}
	
	
	// Update is called once per frame
	void Update () {
		if (InputX.GetMouseButtonDown(0))
		{
		   // The one-argument StopMove passes false to the extension's StopMove.
		   transform.StopMove();
		}
	}
}
