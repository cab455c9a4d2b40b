using UnityEngine;

/// <summary>
/// The home screen. isVocalOn is whether spoken vocals play; LoadLevelManage.vocalBtnPress flips
/// it.
/// </summary>
public class MainScreen : MonoBehaviour
{
	public static bool isVocalOn = true;
}
