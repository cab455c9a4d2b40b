// Stand-in for Unity (not the engine): PlayerPrefs in a file, Resources from a folder, scene loads.
using System.Collections.Generic;
using System.IO;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>Kept in PlayerPrefs.txt in the working folder, one "key=value" a line.</summary>
	public static class PlayerPrefs
	{
		const string File = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values { get { if (values == null) Load(); return values; } }

		internal static void Load()
		{
			values = new Dictionary<string, int>();
			if (!System.IO.File.Exists(File)) return;
			foreach (string line in System.IO.File.ReadAllLines(File))
			{
				int eq = line.LastIndexOf('=');
				int v;
				if (eq > 0 && int.TryParse(line.Substring(eq + 1), out v)) values[line.Substring(0, eq)] = v;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { int v; Values.TryGetValue(key, out v); return v; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> kv in Values) lines.Add(kv.Key + "=" + kv.Value);
			System.IO.File.WriteAllLines(File, lines);
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	/// <summary>Reads Resources/&lt;name&gt;.txt from the working folder.</summary>
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine("Resources", path + ".txt");
			// Any type other than TextAsset gives null here, where Unity would also load other
			// kinds of asset.
			if (typeof(T) != typeof(TextAsset) || !File.Exists(file)) return null;
			return new TextAsset { name = path, text = File.ReadAllText(file) } as T;
		}
		/// <summary>
		/// Does nothing in this stub, whereas Unity unloads the asset from memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }
	}

	public static class Application
	{
		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.EventSystems
{
	// Only the namespace is used by the scripts.
	internal static class Namespace { }
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public int buildIndex { get; internal set; }
		public string name { get; internal set; }
	}

	/// <summary>A load happens at the end of the frame. There are no scene files: the host builds a scene's objects on sceneLoaded.</summary>
	public static class SceneManager
	{
		static Scene active;
		static Scene? pending;
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return active; }
		public static void LoadScene(int sceneBuildIndex)
		{
			string name = sceneBuildIndex >= 0 && sceneBuildIndex < Host.Scenes.Length ? Host.Scenes[sceneBuildIndex] : null;
			pending = new Scene { buildIndex = sceneBuildIndex, name = name };
		}
		public static void LoadScene(string sceneName)
		{
			// Here a name that is not in Host.Scenes still loads, with build index -1. Unity logs
			// an error and loads nothing.
			pending = new Scene { buildIndex = System.Array.IndexOf(Host.Scenes, sceneName), name = sceneName };
		}

		internal static void LoadPending()
		{
			if (pending == null) return;
			active = pending.Value;
			pending = null;
			Host.UnloadScene();
			if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single);
		}

		internal static void Reset()
		{
			active = new Scene { buildIndex = 0, name = Host.Scenes.Length > 0 ? Host.Scenes[0] : null };
			pending = null;
			sceneLoaded = null;
		}
	}
}
