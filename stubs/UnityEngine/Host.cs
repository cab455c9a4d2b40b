// Stand-in for Unity (not the engine): the frame loop, time, input and scene loads. Host is the
// stand-in's own class (not a Unity API): a program or a test drives the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation { internal MonoBehaviour owner; internal string method; internal double due; internal float rate; }

		const double Epsilon = 1e-6;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		internal static double time;
		internal static int frame;
		static bool pendingDown, pendingUp;
		static KeyCode pendingKey;
		static GameObject mouseDownTarget, hoverTarget;

		/// <summary>The length of one frame in seconds.</summary>
		public static float FrameTime = 0.02f;
		/// <summary>The scene names of the build, by index; SceneManager and Application.LoadLevel use them.</summary>
		public static string[] Scenes = new string[0];
		/// <summary>Whether Debug.Log writes to the console.</summary>
		public static bool ShowLogs = true;
		/// <summary>Exceptions thrown by the scripts: logged and passed over, as Unity does.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		/// <summary>Starts afresh: every object destroyed, time at 0, input released, PlayerPrefs read again from its file.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) go.DestroyNow();
			objects.Clear();
			pendingDestroy.Clear();
			invokes.Clear();
			coroutines.Clear();
			Errors.Clear();
			time = 0;
			frame = 0;
			pendingDown = pendingUp = false;
			pendingKey = KeyCode.None;
			mouseDownTarget = hoverTarget = null;
			Input.Clear();
			AudioListener.volume = 1;
			SceneManager.Reset();
			PlayerPrefs.Load();
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		/// <summary>Moves the pointer to a screen point and presses the button, in one frame.</summary>
		public static void Press(Vector3 screenPoint) { Input.mouse = screenPoint; pendingDown = true; Step(); }
		/// <summary>Moves the pointer to a screen point, in one frame.</summary>
		public static void Move(Vector3 screenPoint) { Input.mouse = screenPoint; Step(); }
		/// <summary>Releases the button where the pointer is, in one frame.</summary>
		public static void Release() { pendingUp = true; Step(); }
		/// <summary>Releases a key (GetKeyUp is true for it), in one frame.</summary>
		public static void ReleaseKey(KeyCode key) { pendingKey = key; Step(); }

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
			for (int i = 0; i < frames; i++) Step();
		}

		public static void Step()
		{
			frame++;
			time += FrameTime;
			Input.Begin(pendingDown, pendingUp, pendingKey);
			pendingDown = pendingUp = false;
			pendingKey = KeyCode.None;

			SendMouseEvents();
			List<Behaviour> live = LiveBehaviours();
			foreach (Behaviour b in live)
				if (b.enabledNow && !b.started) { b.started = true; Send(b, "Start"); }
			foreach (Behaviour b in live)
				if (b.enabledNow && b.started) Send(b, "Update");

			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && !c.endOfFrame && frame > c.afterFrame && (c.waitFor == null || c.waitFor.done) && time + Epsilon >= c.due)
					Advance(c);
			foreach (Invocation i in invokes.ToArray())
			{
				if (time + Epsilon < i.due || !invokes.Contains(i)) continue;
				if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
				MethodInfo m = Find(i.owner.GetType(), i.method);
				if (m != null) Call(i.owner, m);
			}

			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.endOfFrame) Advance(c);
			foreach (Object o in pendingDestroy.ToArray()) o.DestroyNow();
			pendingDestroy.Clear();
			SceneManager.LoadPending();
		}

		static List<Behaviour> LiveBehaviours()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is Behaviour) list.Add((Behaviour)c);
			return list;
		}

		static void SendMouseEvents()
		{
			GameObject hit = null;
			Camera cam = Camera.main;
			RaycastHit info;
			if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out info))
				hit = info.collider.gameObject;
			if (Input.GetMouseButtonDown(0))
			{
				mouseDownTarget = hit;
				SendAll(hit, "OnMouseDown");
			}
			else if (Input.GetMouseButtonUp(0))
			{
				GameObject target = mouseDownTarget;
				mouseDownTarget = null;
				SendAll(target, "OnMouseUp");
				if (target != null && target == hit) SendAll(target, "OnMouseUpAsButton");
			}
			if (hit != hoverTarget)
			{
				GameObject left = hoverTarget;
				hoverTarget = hit;
				SendAll(left, "OnMouseExit");
			}
		}

		static void SendAll(GameObject go, string message)
		{
			if (go == null) return;
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour && ((Behaviour)c).enabledNow) Send((Behaviour)c, message);
		}

		/// <summary>Calls a message found by name, public or private, the most derived declaration only.</summary>
		internal static void Send(Behaviour b, string message)
		{
			MethodInfo m = Find(b.GetType(), message);
			if (m == null) return;
			IEnumerator routine = Call(b, m) as IEnumerator;
			if (routine != null && b is MonoBehaviour) ((MonoBehaviour)b).StartCoroutine(routine);
		}

		static MethodInfo Find(Type type, string name)
		{
			Dictionary<string, MethodInfo> byName;
			if (!messages.TryGetValue(type, out byName)) messages[type] = byName = new Dictionary<string, MethodInfo>();
			MethodInfo found;
			if (byName.TryGetValue(name, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			return byName[name] = found;
		}

		static object Call(object target, MethodInfo m)
		{
			try { return m.Invoke(target, null); }
			catch (TargetInvocationException e) { Fail(e.InnerException); return null; }
		}

		static void Fail(Exception e)
		{
			Errors.Add(e);
			Console.Error.WriteLine(e);
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			// As in Unity, the first step runs before the coroutine is registered, so a
			// StopAllCoroutines inside it does not stop the coroutine being started.
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			Advance(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		/// <summary>Runs a coroutine up to its next yield and reads what it waits for.</summary>
		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Fail(e); more = false; }
			if (c.done) return;
			if (!more)
			{
				c.done = true;
				coroutines.Remove(c);
				return;
			}
			object y = c.routine.Current;
			c.afterFrame = frame;
			c.due = 0;
			c.endOfFrame = y is WaitForEndOfFrame;
			c.waitFor = y as Coroutine;
			if (y is WaitForSeconds) c.due = time + ((WaitForSeconds)y).seconds;
			else if (y is IEnumerator) c.waitFor = Start(c.owner, (IEnumerator)y);
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner == (object)owner && (which == null || which(c)))
				{
					c.done = true;
					coroutines.Remove(c);
				}
		}

		internal static void StopCoroutines(Behaviour owner, Predicate<Coroutine> which)
		{
			if (owner is MonoBehaviour) StopCoroutines((MonoBehaviour)owner, which);
		}

		/// <summary>Destroys every root object that was not kept by DontDestroyOnLoad.</summary>
		internal static void UnloadScene()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keptOnLoad) go.DestroyNow();
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return Host.FrameTime; } }
		public static float time { get { return (float)Host.time; } }
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	public enum KeyCode { None, Escape, Space, Return }

	public static class Input
	{
		internal static Vector3 mouse;
		static bool down, up, held;
		static KeyCode keyUp;

		internal static void Begin(bool pressed, bool released, KeyCode key)
		{
			down = pressed;
			up = released;
			held = (held || pressed) && !released;
			keyUp = key;
		}
		internal static void Clear() { Begin(false, true, KeyCode.None); up = false; mouse = Vector3.zero; }

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetKeyUp(KeyCode key) { return key != KeyCode.None && key == keyUp; }
	}

	public static class Debug
	{
		public static void Log(object message) { if (Host.ShowLogs) Console.WriteLine(message); }
	}
}
