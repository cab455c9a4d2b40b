using UnityEngine;

/// <summary>
/// Hands this object's Renderer to the shared MoreButtonManager at start.
/// </summary>
public class TestMore : MonoBehaviour {

		// Use this for initialization
		void Start () 
		{
				MoreButtonManager.instance.SetMoreButton(GetComponent<Renderer>());
		}
		
		// Update is called once per frame
		void Update () 
		{

		}
}
