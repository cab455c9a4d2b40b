using UnityEngine;

namespace PRIDALIN
{
	/// <summary>
	/// The language menu. It closes itself as it wakes, so the scene's menu sets Instance even if it
	/// is laid out open; with none in the scene, one is created on first use. Show opens it.
	/// </summary>
	public class PRIDALINMultiLanguageMenu : MonoBehaviour
	{
		private static PRIDALINMultiLanguageMenu instance;
		public static PRIDALINMultiLanguageMenu Instance
		{
			get
			{
				if (instance == null)
					new GameObject("PRIDALINMultiLanguageMenu").AddComponent<PRIDALINMultiLanguageMenu>();
				return instance;
			}
		}

		void Awake()
		{
			instance = this;
			gameObject.SetActive(false);
		}

		public void Show()
		{
			gameObject.SetActive(true);
		}
	}
}
