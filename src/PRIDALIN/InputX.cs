using UnityEngine;

namespace PRIDALIN
{
	/// <summary>
	/// The game's input switch over UnityEngine.Input. While enabled is false the button and key
	/// calls answer false, so the scripts' input locks hold; mousePosition always answers.
	/// </summary>
	public static class InputX
	{
		public static bool enabled = true;

		public static Vector3 mousePosition
		{
			get { return Input.mousePosition; }
		}

		public static bool GetMouseButtonDown(int button)
		{
			return enabled && Input.GetMouseButtonDown(button);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return enabled && Input.GetMouseButtonUp(button);
		}

		public static bool GetMouseButton(int button)
		{
			return enabled && Input.GetMouseButton(button);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return enabled && Input.GetKeyUp(key);
		}
	}
}
