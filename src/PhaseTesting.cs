/*
 * On a click release, loads a scene chosen by this object's exact name. "Phase (1)" through "Phase
 * (8)" open Phase1 to Phase8, "Phase (9)" opens StickerViewNew, and any other name does nothing.
 */
using UnityEngine;

public class PhaseTesting : MonoBehaviour {

	void OnMouseUpAsButton () {
		// Equals is exact and case-sensitive, so the name must keep its space and parentheses, and
		// each target scene must be in the build.
		if(transform.name.Equals("Phase (1)"))
		{
			Application.LoadLevel("Phase1");
			
		}
		if(transform.name.Equals("Phase (2)"))
		{
			Application.LoadLevel("Phase2");
			
		}
		if(transform.name.Equals("Phase (3)"))
		{
			Application.LoadLevel("Phase3");
			
		}
		if(transform.name.Equals("Phase (4)"))
		{
			Application.LoadLevel("Phase4");
			
		}
		if(transform.name.Equals("Phase (5)"))
		{
			Application.LoadLevel("Phase5");
			
		}
		if(transform.name.Equals("Phase (6)"))
		{
			Application.LoadLevel("Phase6");
			
		}
		if(transform.name.Equals("Phase (7)"))
		{
			Application.LoadLevel("Phase7");
			
		}
		if(transform.name.Equals("Phase (8)"))
		{
			Application.LoadLevel("Phase8");
			
		}
		if(transform.name.Equals("Phase (9)"))
		{
			Application.LoadLevel("StickerViewNew");
			
		}
	}
	}
