// Stand-in for UnityEngine's GameObject, Component and Behaviour (Unity engine): components, activation
// with its Awake/OnEnable/OnDisable messages, component lookup in Unity's order and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		[ThreadStatic] internal static GameObject pendingOwner;
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset;
		readonly Transform ownTransform;

		/// <summary>
		/// This is a plain field, so any string is accepted, whereas Unity throws when a tag that
		/// is not defined in the project is assigned.
		/// </summary>
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; }

		/// <summary>
		/// The default name here is "GameObject", while Unity names an object made with the
		/// parameterless constructor "New Game Object".
		/// </summary>
		public GameObject() : this("GameObject") { }

		public GameObject(string name) : this(name, false)
		{
			EngineHost.roots.Add(this);
		}

		// An object outside the scene (a prefab asset, or a clone being built): no script runs on it.
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			activeSelf = true;
			ownTransform = (Transform)AddComponent(typeof(Transform));
		}

		public Transform transform { get { return ownTransform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public bool activeInHierarchy
		{
			get { return activeSelf && (ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy); }
		}

		internal bool IsLive { get { return !isAsset && !destroyed && activeInHierarchy; } }

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			Refresh();
		}

		// Sends Awake/OnEnable/OnDisable to this hierarchy's scripts whose state changed.
		internal void Refresh()
		{
			foreach (Component c in components.ToArray())
				if (c is Behaviour b) b.Refresh();
			foreach (Transform child in ownTransform.children.ToArray())
				child.gameObject.Refresh();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			GameObject saved = pendingOwner;
			pendingOwner = this;
			Component c;
			try { c = (Component)Activator.CreateInstance(type, true); }
			finally { pendingOwner = saved; }
			c.gameObject = this;
			components.Add(c);
			if (c is Behaviour b) b.Refresh();
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>() { return components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray(); }

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

		public Component GetComponentInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			Collect(type, false, found, true);
			return found.Count > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<Component> found = new List<Component>();
			Collect(typeof(T), false, found, false);
			return found.ConvertAll(c => (T)(object)c).ToArray();
		}

		// Self first, then the children depth-first; inactive objects are skipped unless asked for.
		void Collect(Type type, bool includeInactive, List<Component> found, bool firstOnly)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) { found.Add(c); if (firstOnly) return; }
			foreach (Transform child in ownTransform.children)
			{
				child.gameObject.Collect(type, includeInactive, found, firstOnly);
				if (firstOnly && found.Count > 0) return;
			}
		}

		public void SendMessage(string methodName) { Send(methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Send(methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, value, true, options); }

		void Send(string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			if (!activeInHierarchy || destroyed) return;
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					received |= EngineHost.Send(c, methodName, value, hasValue);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// By name among active objects, or by path from a root object ("a/b").
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject root in EngineHost.roots)
			{
				if (!root.activeSelf) continue;
				if (name.Contains("/"))
				{
					if (root.name != parts[0]) continue;
					Transform t = root.transform.Find(parts[1]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				else
				{
					GameObject found = FindActive(root, name);
					if (found != null) return found;
				}
			}
			return null;
		}

		static GameObject FindActive(GameObject go, string name)
		{
			if (!go.activeSelf) return null;
			if (go.name == name) return go;
			foreach (Transform child in go.transform.children)
			{
				GameObject found = FindActive(child.gameObject, name);
				if (found != null) return found;
			}
			return null;
		}
	}

	public class Component : Object
	{
		GameObject owner;

		protected Component() { owner = GameObject.pendingOwner; }

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner != null ? owner.name : base.name; } set { if (owner != null) owner.name = value; else base.name = value; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool enabledSelf = true, awoken, started, enabledSent;

		public bool enabled
		{
			get { return enabledSelf; }
			set { if (enabledSelf != value) { enabledSelf = value; Refresh(); } }
		}

		internal void Refresh()
		{
			bool live = !destroyed && gameObject.IsLive;
			if (live && !awoken)
			{
				awoken = true;
				EngineHost.Send(this, "Awake", null, false);
				live = !destroyed && gameObject.IsLive;
			}
			if (!live) EngineHost.StopCoroutines(this, null);
			bool on = live && enabledSelf;
			if (on == enabledSent) return;
			enabledSent = on;
			if (on && !started) EngineHost.pendingStarts.Add(this);
			EngineHost.Send(this, on ? "OnEnable" : "OnDisable", null, false);
		}
	}
}
