// Stand-in for Unity (not the engine): objects, the hierarchy and the life-cycle messages, run headless.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static T Instantiate<T>(T original) where T : Object
		{
			// Only a GameObject or a Component can be copied in this stub, since any other object
			// leaves source null; Unity's Instantiate also copies other objects, such as a
			// Material.
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			GameObject copy = source.Clone(null);
			copy.name = source.name + "(Clone)";
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			copy.Refresh();
			if (original is GameObject) return copy as T;
			return copy.components[source.components.IndexOf(original as Component)] as T;
		}

		/// <summary>Takes effect at the end of the frame, as in Unity.</summary>
		public static void Destroy(Object obj)
		{
			if (obj) Host.pendingDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component).gameObject;
			// The root of the hierarchy is kept here even when obj sits below it; Unity keeps only
			// root objects, and for a child it gives a warning and keeps nothing.
			go.transform.root.gameObject.keptOnLoad = true;
		}

		internal virtual void DestroyNow() { destroyed = true; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		readonly Transform own;
		internal bool keptOnLoad;
		bool active = true;
		public string tag = "Untagged";

		public GameObject(string name) : this(name, true) { }
		public GameObject() : this("New Game Object") { }
		GameObject(string name, bool register)
		{
			this.name = name;
			own = new Transform { gameObject = this };
			components.Add(own);
			if (register) Host.objects.Add(this);
		}

		public Transform transform { get { return own; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Refresh();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Refresh();
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (c is T && !c.destroyed) return c as T;
			return null;
		}

		/// <summary>Active objects only.</summary>
		public static GameObject Find(string name)
		{
			// Names are compared whole here, so a name holding '/' matches only an object with
			// that exact name; Unity reads such a name as a path down the hierarchy.
			foreach (GameObject go in Host.objects.ToArray())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		/// <summary>Runs Awake, OnEnable and OnDisable, and stops coroutines, wherever activity changed below this object.</summary>
		internal void Refresh()
		{
			bool on = activeInHierarchy;
			foreach (Component c in components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null) b.Refresh(on);
			}
			for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).gameObject.Refresh();
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject copy = new GameObject(name, true) { tag = tag, active = active };
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			copy.transform.SetParentRaw(parent);
			for (int i = 1; i < components.Count; i++) copy.components.Add(components[i].CloneFor(copy));
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Clone(copy.transform);
			return copy;
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
			foreach (Component c in components.ToArray()) c.DestroyNow();
			transform.SetParentRaw(null);
			Host.objects.Remove(this);
			destroyed = true;
		}
	}

	public class Component : Object
	{
		GameObject owner;
		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }

		internal virtual Component CloneFor(GameObject go)
		{
			Component c = (Component)MemberwiseClone();
			c.owner = go;
			return c;
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			owner.components.Remove(this);
			destroyed = true;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, enabledNow, started;

		public bool enabled
		{
			get { return isEnabled; }
			set { if (isEnabled == value) return; isEnabled = value; Refresh(gameObject.activeInHierarchy); }
		}

		internal void Refresh(bool activeInHierarchy)
		{
			if (destroyed) return;
			if (activeInHierarchy && !awoken)
			{
				awoken = true;
				Host.Send(this, "Awake");
			}
			if (!activeInHierarchy) Host.StopCoroutines(this, null);
			bool on = activeInHierarchy && isEnabled;
			if (on == enabledNow || destroyed) return;
			enabledNow = on;
			Host.Send(this, on ? "OnEnable" : "OnDisable");
		}

		internal override Component CloneFor(GameObject go)
		{
			Behaviour b = (Behaviour)base.CloneFor(go);
			b.awoken = b.enabledNow = b.started = false;
			return b;
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			Host.StopCoroutines(this, null);
			Host.invokes.RemoveAll(i => i.owner == this);
			if (enabledNow) { enabledNow = false; Host.Send(this, "OnDisable"); }
			if (awoken) Host.Send(this, "OnDestroy");
			base.DestroyNow();
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.Start(this, routine); }
		public void StopCoroutine(IEnumerator routine) { Host.StopCoroutines(this, c => c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { Host.StopCoroutines(this, c => c == routine); }
		public void StopAllCoroutines() { Host.StopCoroutines(this, null); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, due = Host.time + time, rate = repeatRate });
		}

		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>A running coroutine; yielding it waits for its end.</summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int afterFrame;
		internal double due;
		internal bool endOfFrame;
		internal Coroutine waitFor;
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// Keeps the world position, rotation and scale, as in Unity.
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParentRaw(value);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
				gameObject.Refresh();
			}
		}
		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		internal void SetParentRaw(Transform value)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localRotation * Vector3.Scale(localScale, p) + localPosition;
			return parentTransform == null ? v : parentTransform.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentTransform != null) p = parentTransform.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

		internal override Component CloneFor(GameObject go) { throw new InvalidOperationException("a Transform is cloned with its GameObject"); }
	}
}
