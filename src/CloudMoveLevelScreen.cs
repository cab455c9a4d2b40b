/*
 * Slides the object right by Speed every frame until x reaches XPosMax, then wraps it to XPosMin
 * at depth ZPos and a random y in the inclusive float range YPosMin to YPosMax.
 */
using UnityEngine;

public class CloudMoveLevelScreen : MonoBehaviour {
    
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
