using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene changes and the settings buttons. Created on first use and kept across scene loads.
/// Scenes 1–8 are the phases, 9 the view after a phase, 10 the level screen, 11 the home screen.
/// </summary>
public class LoadLevelManage : MonoBehaviour
{
	private static LoadLevelManage _instance;
	public static LoadLevelManage instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("LoadLevelManage").AddComponent<LoadLevelManage>();
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}

	/// <summary>
	/// The last phase scene loaded, so Prev and Next also work from scene 9. 0 until one loads.
	/// </summary>
	private int lastPhase = 0;

	void Awake()
	{
		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	void OnDestroy()
	{
		SceneManager.sceneLoaded -= OnSceneLoaded;
	}

	/// <summary>
	/// Callers switch input off before a load; every scene starts with it on again.
	/// </summary>
	void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		if (IsPhase(scene.buildIndex))
			lastPhase = scene.buildIndex;
		PRIDALIN.InputX.enabled = true;
	}

	public void LoadScene(int index)
	{
		SceneManager.LoadScene(index);
	}

	public void vocalBtnPress()
	{
		MainScreen.isVocalOn = !MainScreen.isVocalOn;
		SoundManager._Instance.Vocal_AudioSource.mute = !MainScreen.isVocalOn;
	}

	public void MusicbtnPress()
	{
		SoundManager._Instance.Action_Sound_btn();
	}

	/// <summary>
	/// With no phase known yet, Prev gives phase 8 and Next phase 1.
	/// </summary>
	public void CallPrevLevel()
	{
		int phase = CurrentPhase();
		LoadScene(phase <= 1 ? 8 : phase - 1);
	}

	public void CallNextLevel()
	{
		int phase = CurrentPhase();
		LoadScene(phase >= 8 ? 1 : phase + 1);
	}

	int CurrentPhase()
	{
		int active = SceneManager.GetActiveScene().buildIndex;
		return IsPhase(active) ? active : lastPhase;
	}

	static bool IsPhase(int index)
	{
		return index >= 1 && index <= 8;
	}
}
