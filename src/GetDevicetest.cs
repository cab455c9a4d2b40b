using UnityEngine;

/// <summary>
/// Holds an Inspector array. Start does nothing.
/// </summary>
public class GetDevicetest : MonoBehaviour {

    public Transform[] iphone6oposite;
    // Use this for initialization
    void Start() {

    }

}
