/*
 * Moves the object right by Speed each frame (tied to frame rate) until x reaches XPosMax, then
 * jumps to XPosMin at a random height between YPosMin and YPosMax, at depth ZPos.
 */
using UnityEngine;

public class CloudMove : MonoBehaviour {

    public float Speed;
    public float XPosMin;
    public float XPosMax;
    public float YPosMin;
    public float YPosMax;
    public float ZPos;
	
	// Update is called once per frame
	void Update () {
        if (transform.position.x < XPosMax)
            transform.position += new Vector3(Speed, 0, 0);

        else
            transform.position = new Vector3(XPosMin, Random.Range(YPosMin, YPosMax), ZPos);
	}
}
