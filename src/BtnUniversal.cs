/*
 * A press-and-release button. A press records the object's name, shrinks it to 90% and plays a
 * click unless it is the vocal button with vocals on. A release over the same object runs an
 * action chosen by GameObject name.
 */
using UnityEngine;
using PRIDALIN.Ads;
public class BtnUniversal : MonoBehaviour {

	Vector3 iniscale;
	string btnDownName;
	string btnUpName;
	public AudioClip otherbtnfx;
	
	// Use this for initialization
	void Start () {
		iniscale = transform.localScale;
		// A space acts as the no-press marker, so no switch case matches until a real press.
		btnUpName = " ";
		btnDownName = " ";
	}
	
	
	void OnMouseDown()
	{
		if(PRIDALIN.InputX.enabled)
		{
			
			
			btnDownName = transform.name;
			// Scales the current size. iniscale, taken in Start, is what restores it.
			transform.localScale = new Vector3(transform.localScale.x * 0.9f, transform.localScale.y * 0.9f, transform.localScale.z * 0.9f);
			
			if(btnDownName == "VocalBtn" && MainScreen.isVocalOn == true)
			{
				Debug.Log("soundchk");
			}
			else
			{
				SoundManager._Instance.Button_AudioSource.PlayOneShot(otherbtnfx);
			}
			
		}
	}
	
	/// <summary>
	/// Not gated by InputX.enabled, but btnDownName is set only when input was enabled at press
	/// time.
	/// </summary>
	void OnMouseUp()
	{
		
		{
			transform.localScale = iniscale;
			
			btnUpName = transform.name;
			
			
			
			
			
			// Unity sends OnMouseUp to the pressed object even when the release happens elsewhere.
			// OnMouseExit clears the names, so dragging off the button cancels the action.
			if(btnDownName == btnUpName)
			{
				
				switch(btnUpName)
				{
					
				case "VocalBtn":
					LoadLevelManage.instance.vocalBtnPress();
					break;
				case "MusicBtn":
					LoadLevelManage .instance.MusicbtnPress();
					break;
				case "HomeBtn":
					
					PRIDALINAdmanager.Instance.LevelScreenWillClose ();
					LoadLevelManage.instance.LoadScene(11);
					break;
				case "LevelBtn":
					LoadLevelManage.instance.LoadScene(10);
					break;
				case "PrevBtn":
					LoadLevelManage.instance.CallPrevLevel();
					
					break;
				case "NextBtn":
					LoadLevelManage.instance.CallNextLevel();
					
					break;
				case "LocalisationBtn":
					PRIDALIN.PRIDALINMultiLanguageMenu.Instance.Show ();
					break;
				}
			}
			btnUpName = " ";
			btnDownName = " ";
			
		}
		
	}
	
	
	void OnMouseExit()
	{
		{
			transform.localScale = iniscale;
			btnUpName = " ";
			btnDownName = " ";
		}
		
		
	}
	
}
