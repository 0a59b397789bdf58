// Stand-in for the Unity engine's player loop (Unity engine). Not Unity API: this is the host API that
// the console player and the tests use to run frames, and the scene's bookkeeping.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal class PendingInvoke { public MonoBehaviour target; public string method; public object value; public float due; }

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Object> pendingDestroys = new List<Object>();
		internal static readonly List<Behaviour> pendingStarts = new List<Behaviour>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static int frameCount, requestsInFlight;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string dataPath;

		public static string PersistentDataPath
		{
			get
			{
				return dataPath ?? Environment.GetEnvironmentVariable("QUATELIO_DATA_PATH")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Quatelio");
			}
			set { dataPath = value; }
		}

		public static string ResourcesPath { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static TextWriter Out { get; set; } = Console.Out;
		public static List<string> Exceptions { get; } = new List<string>();
		/// <summary>
		/// Every frame advances Time.time by this fixed 1/30 second, whatever the wall clock does,
		/// unlike Unity, where frame time follows real time.
		/// </summary>
		public static float DeltaTime { get; } = 1f / 30f;
		public static IEnumerable<GameObject> RootObjects { get { return roots.ToArray(); } }

		// Device, ad and URL output: one line each.
		public static void Print(string line) { Out.WriteLine(line); }

		// What the touch screen would report: the pointer's screen position and whether it is pressed.
		public static void SetMouse(Vector3 position, bool down)
		{
			Input.mousePosition = position;
			Input.pressed = down;
		}

		// What the device does when the app goes to the background and back: OnApplicationPause to every script.
		public static void ApplicationPause(bool paused)
		{
			foreach (Behaviour b in LiveBehaviours(false))
				Send(b, "OnApplicationPause", paused, true);
		}

		/// <summary>
		/// One call is one frame: pending Starts, exactly one FixedUpdate pass, fixed-phase
		/// coroutines, Starts again, Update, due Invokes, the other coroutines, then deferred
		/// destroys. Unity instead runs FixedUpdate zero or more times per frame on its own fixed
		/// timestep and also sends LateUpdate, which this loop never sends.
		/// </summary>
		public static void Frame()
		{
			frameCount++;
			Time.time += DeltaTime;
			Input.BeginFrame();
			RunStarts();
			foreach (Behaviour b in LiveBehaviours(true)) Send(b, "FixedUpdate", null, false);
			StepCoroutines(true);
			RunStarts();
			foreach (Behaviour b in LiveBehaviours(true)) Send(b, "Update", null, false);
			foreach (PendingInvoke call in invokes.ToArray())
			{
				if (call.due > Time.time) continue;
				invokes.Remove(call);
				if (call.target && !Send(call.target, call.method, call.value, call.value != null))
					Debug.LogError("Trying to Invoke method: " + call.target.GetType().Name + "." + call.method + " couldn't be called.");
			}
			StepCoroutines(false);
			while (pendingDestroys.Count > 0)
			{
				Object o = pendingDestroys[0];
				pendingDestroys.RemoveAt(0);
				DestroyNow(o);
			}
		}

		public static void RunFor(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += DeltaTime) Frame();
		}

		// Frames until no request is in flight and nothing waits to start, be destroyed or be invoked soon.
		public static void RunUntilIdle(float maxSeconds = 10)
		{
			float end = Time.time + maxSeconds;
			do Frame();
			while (Time.time < end && (requestsInFlight > 0 || pendingStarts.Count > 0 || pendingDestroys.Count > 0
				|| coroutines.Any(c => !c.done && c.waitFor is WWW) || invokes.Any(i => i.due <= Time.time + 0.1f)));
		}

		public static void Reset()
		{
			foreach (GameObject root in roots.ToArray()) DestroyNow(root);
			roots.Clear();
			pendingDestroys.Clear();
			pendingStarts.Clear();
			invokes.Clear();
			coroutines.Clear();
			frameCount = 0;
			Time.time = 0;
			Input.pressed = false;
			Input.BeginFrame();
			PlayerPrefs.Reload();
			Exceptions.Clear();
		}

		internal static void LogException(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Console.Error.WriteLine(e.ToString());
			Exceptions.Add(e.ToString());
		}

		static void RunStarts()
		{
			while (pendingStarts.Count > 0)
			{
				Behaviour[] batch = pendingStarts.ToArray();
				pendingStarts.Clear();
				foreach (Behaviour b in batch)
				{
					if (b.started || !b.enabledSent || b.destroyed) continue;
					b.started = true;
					Send(b, "Start", null, false);
				}
			}
		}

		internal static List<Behaviour> LiveBehaviours(bool startedOnly)
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject root in roots.ToArray()) CollectLive(root, list, startedOnly);
			return list;
		}

		static void CollectLive(GameObject go, List<Behaviour> list, bool startedOnly)
		{
			if (!go.activeSelf || go.destroyed) return;
			foreach (Component c in go.components)
				if (c is MonoBehaviour b && b.enabledSent && (b.started || !startedOnly)) list.Add(b);
			foreach (Transform child in go.transform.children) CollectLive(child.gameObject, list, startedOnly);
		}

		static void StepCoroutines(bool fixedPhase)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.done && (!c.owner || !c.owner.gameObject.activeInHierarchy)) c.done = true;
				if (!c.done && c.Ready(fixedPhase)) c.Step();
				if (c.done) coroutines.Remove(c);
			}
		}

		internal static void StopCoroutines(Behaviour owner, string methodName)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == owner && (methodName == null || c.methodName == methodName)) c.done = true;
		}

		// The most derived declaration of a message, public or not; with a value, one taking it is preferred.
		internal static MethodInfo FindMethod(Type type, string name, bool hasValue)
		{
			string key = type.FullName + ":" + name + ":" + hasValue;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int count = m.GetParameters().Length;
					if (m.Name != name || count > 1 || (count == 1 && !hasValue)) continue;
					if (found == null || count == 1) found = m;
				}
			methods[key] = found;
			return found;
		}

		// Calls a script's message; a returned IEnumerator runs as a coroutine, an exception is logged.
		internal static bool Send(Component target, string name, object value, bool hasValue)
		{
			MethodInfo m = FindMethod(target.GetType(), name, hasValue);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
				if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
			}
			catch (Exception e) { LogException(e); }
			return true;
		}

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
				return;
			}
			if (o is GameObject go)
			{
				go.transform.SetParentRaw(null);
				roots.Remove(go);
				DestroyHierarchy(go);
			}
			else if (o is Component c)
			{
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void DestroyHierarchy(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) DestroyComponent(c);
			foreach (Transform child in go.transform.children.ToArray()) DestroyHierarchy(child.gameObject);
			go.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is Behaviour b)
			{
				if (b.enabledSent) { b.enabledSent = false; Send(b, "OnDisable", null, false); }
				if (b.awoken) Send(b, "OnDestroy", null, false);
			}
			c.destroyed = true;
		}
	}
}
