// Stand-in for the Unity player's runtime: written for this project. It keeps the scene's objects,
// runs the frame loop (scene load, Awake, Start, Update, coroutines, physics, animation, OnGUI,
// end-of-frame destroys), delivers messages and loads the scenes that the host registers.
// The host (example/, tests/) calls Reset, RegisterScene, LoadFirstScene, Step and MakePrefab.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal const float FrameTime = 1f / 30f;

		static List<GameObject> objects = new List<GameObject> ();
		static List<Coroutine> coroutines = new List<Coroutine> ();
		static List<Object> toDestroy = new List<Object> ();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static Dictionary<string, Type> typesByName = new Dictionary<string, Type> ();
		static int building;
		internal static string pendingScene;

		/// <summary>Every line the game logs (Debug, errors, exceptions); the host prints them.</summary>
		public static event Action<string> Logged;
		/// <summary>Each scene load, after its objects are built.</summary>
		public static event Action<string> SceneLoaded;

		/// <summary>Answers of the stand-in services, each due at the end of a later frame.</summary>
		static readonly List<(int frame, Action answer)> answers = new List<(int, Action)> ();

		internal static void Later (int frames, Action answer) { answers.Add ((Time.frameCount + frames, answer)); }

		internal static void Log (string line)
		{
			if (Logged != null) Logged (line);
		}

		/// <summary>A fresh engine: no objects, scenes, time, input or recorded services.</summary>
		public static void Reset ()
		{
			objects.Clear ();
			coroutines.Clear ();
			toDestroy.Clear ();
			scenes.Clear ();
			pendingScene = null;
			Logged = null;
			SceneLoaded = null;
			answers.Clear ();
			Time.Reset ();
			Input.Reset ();
			GUI.Reset ();
			Application.Reset ();
			Resources.Reset ();
			Screen.width = 1136;
			Screen.height = 640;
			Services.Reset ();
		}

		public static void RegisterScene (string name, Action build) { scenes [name] = build; }

		/// <summary>Loads the first scene at once, as the player does at launch.</summary>
		public static void LoadFirstScene (string name)
		{
			pendingScene = name;
			LoadPendingScene ();
		}

		/// <summary>Takes an object and its children out of the scene: a prefab or asset that
		/// Instantiate copies and Resources.Load or a script's field hands on.</summary>
		public static GameObject MakePrefab (GameObject g)
		{
			g.isPrefab = true;
			return g;
		}

		static bool InScene (GameObject g) { return !g.destroyed && !g.transform.root.gameObject.isPrefab; }

		internal static IEnumerable<GameObject> SceneObjects () { return objects.Where (InScene).ToList (); }

		internal static void Register (GameObject g) { objects.Add (g); }
		internal static void Unregister (GameObject g) { objects.Remove (g); }

		/// <summary>One frame, in Unity's order.</summary>
		public static void Step ()
		{
			LoadPendingScene ();
			Time.Advance ();
			Input.BeginFrame ();
			List<MonoBehaviour> live = LiveBehaviours ();
			foreach (MonoBehaviour b in live)
				if (!b.started && Alive (b)) {
					b.started = true;
					Call (b, "Start", null);
				}
			foreach (MonoBehaviour b in live)
				if (b.started && Alive (b)) Call (b, "Update", null);
			RunCoroutines ();
			Physics.Step ();
			Animation.StepAll (SceneObjects ());
			GUI.BeginFrame ();
			foreach (MonoBehaviour b in LiveBehaviours ())
				if (Alive (b)) Call (b, "OnGUI", null);
			GUI.EndFrame ();
			foreach (Object o in toDestroy.ToList ()) Object.DestroyImmediate (o);
			toDestroy.Clear ();
			foreach (var a in answers.Where (a => Time.frameCount >= a.frame).ToList ()) {
				answers.Remove (a);
				a.answer ();
			}
		}

		static bool Alive (Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> LiveBehaviours ()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour> ();
			foreach (GameObject g in SceneObjects ())
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) live.Add ((MonoBehaviour)c);
			return live;
		}

		static void LoadPendingScene ()
		{
			if (pendingScene == null) return;
			string name = pendingScene;
			pendingScene = null;
			Action build;
			if (!scenes.TryGetValue (name, out build)) {
				Log ("Error: Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject g in objects.Where (o => o.transform.parent == null && !o.isPrefab).ToList ()) g.DestroyNow ();
			coroutines.Clear ();
			toDestroy.Clear ();
			Application.loadedLevelName = name;
			building++;
			try {
				build ();
			} finally {
				building--;
			}
			foreach (GameObject g in SceneObjects ().Where (o => o.transform.parent == null)) Awaken (g);
			if (SceneLoaded != null) SceneLoaded (name);
		}

		/// <summary>Awake for each behaviour of an active hierarchy that has not had it.</summary>
		internal static void Awaken (GameObject g)
		{
			if (building > 0 || !InScene (g) || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToList ()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.awoken) {
					b.awoken = true;
					Call (b, "Awake", null);
				}
			}
			foreach (Transform child in g.transform) Awaken (child.gameObject);
		}

		internal static void Added (Component c)
		{
			if (c is MonoBehaviour && !c.gameObject.destroyed) Awaken (c.gameObject);
		}

		internal static void QueueDestroy (Object o) { if (!toDestroy.Contains (o)) toDestroy.Add (o); }

		internal static void Forget (Component c)
		{
			if (c is MonoBehaviour) coroutines.RemoveAll (r => r.owner == c);
		}

		// ---- types, methods and messages ----

		internal static Type FindType (string name)
		{
			Type t;
			if (typesByName.TryGetValue (name, out t)) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies ()) {
				Type found = null;
				try {
					found = a.GetTypes ().FirstOrDefault (x => x.Name == name && typeof (Component).IsAssignableFrom (x));
				} catch (ReflectionTypeLoadException) { }
				if (found != null) return typesByName [name] = found;
			}
			return null;
		}

		internal static MethodInfo FindMethod (Type type, string name)
		{
			for (Type t = type; t != null && t != typeof (MonoBehaviour); t = t.BaseType) {
				MethodInfo m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length <= 1);
				if (m != null) return m;
			}
			return null;
		}

		/// <summary>Calls a method on a behaviour; an exception is logged and the frame goes on.</summary>
		internal static object Invoke (MonoBehaviour b, MethodInfo m, object value, bool hasValue)
		{
			try {
				object[] args = m.GetParameters ().Length == 0 ? new object[0] : new[] { Convert (value, m.GetParameters () [0].ParameterType) };
				return m.Invoke (b, args);
			} catch (TargetInvocationException e) {
				Log ("Exception in " + b.GetType ().Name + "." + m.Name + ": " + e.InnerException);
			} catch (ArgumentException e) {
				Log ("Error: " + b.GetType ().Name + "." + m.Name + " can't take " + value + ": " + e.Message);
			}
			return null;
		}

		static object Convert (object value, Type type)
		{
			if (value == null) return type.IsValueType ? Activator.CreateInstance (type) : null;
			if (type.IsInstanceOfType (value)) return value;
			return System.Convert.ChangeType (value, type);
		}

		/// <summary>Calls a method of that name; one returning IEnumerator starts as a coroutine.</summary>
		static bool Call (MonoBehaviour b, string method, object value)
		{
			MethodInfo m = FindMethod (b.GetType (), method);
			if (m == null) return false;
			object result = Invoke (b, m, value, value != null);
			if (result is IEnumerator) StartCoroutine (b, (IEnumerator)result, method);
			return true;
		}

		internal static bool Send (GameObject g, string method, object value)
		{
			if (!g.activeInHierarchy) return false;
			bool received = false;
			foreach (Component c in g.components.ToList ())
				if (c is MonoBehaviour && !c.destroyed) received |= Call ((MonoBehaviour)c, method, value);
			return received;
		}

		/// <summary>An animation event: its parameter goes to the receiver's parameter type.</summary>
		internal static void SendEvent (GameObject g, AnimationEvent e)
		{
			if (!g.activeInHierarchy) return;
			bool received = false;
			foreach (Component c in g.components.ToList ()) {
				MonoBehaviour b = c as MonoBehaviour;
				MethodInfo m = b == null || b.destroyed ? null : FindMethod (b.GetType (), e.functionName);
				if (m == null) continue;
				received = true;
				Type p = m.GetParameters ().Length == 0 ? null : m.GetParameters () [0].ParameterType;
				object arg = p == typeof (AnimationEvent) ? e : (object)e.intParameter;
				object result = Invoke (b, m, arg, p != null);
				if (result is IEnumerator) StartCoroutine (b, (IEnumerator)result, e.functionName);
			}
			if (!received) Log ("Error: AnimationEvent '" + e.functionName + "' on animation of " + g.name + " has no receiver!");
		}

		// ---- coroutines ----

		/// <summary>Runs the routine at once up to its first yield, as Unity does.</summary>
		internal static Coroutine StartCoroutine (MonoBehaviour b, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { owner = b, methodName = methodName };
			if (routine == null) return c;
			c.stack.Push (routine);
			coroutines.Add (c);
			Resume (c);
			return c;
		}

		internal static void StopCoroutines (MonoBehaviour b, string methodName)
		{
			foreach (Coroutine c in coroutines.Where (r => r.owner == b && (methodName == null || r.methodName == methodName)).ToList ()) {
				c.finished = true;
				coroutines.Remove (c);
			}
		}

		static void RunCoroutines ()
		{
			foreach (Coroutine c in coroutines.ToList ()) {
				if (c.finished || !coroutines.Contains (c)) continue;
				if (c.owner.destroyed || c.owner.gameObject.destroyed) {
					coroutines.Remove (c);
					continue;
				}
				if (c.yieldedFrame == Time.frameCount || Waiting (c)) continue;
				Resume (c);
			}
		}

		static bool Waiting (Coroutine c)
		{
			object w = c.waitingFor;
			if (w is WaitForSeconds) return Time.exact < c.resumeAt - 1e-6;
			if (w is Coroutine) return !((Coroutine)w).finished;
			if (w is WWW) ((WWW)w).Finish ();
			return false;
		}

		static void Resume (Coroutine c)
		{
			while (c.stack.Count > 0) {
				IEnumerator top = c.stack.Peek ();
				bool more;
				try {
					more = top.MoveNext ();
				} catch (Exception e) {
					Log ("Exception in coroutine of " + c.owner.GetType ().Name + ": " + e);
					more = false;
					c.stack.Clear ();
					break;
				}
				if (!more) {
					c.stack.Pop ();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) {
					c.stack.Push ((IEnumerator)y);
					continue;
				}
				c.waitingFor = y;
				c.yieldedFrame = Time.frameCount;
				if (y is WaitForSeconds) c.resumeAt = Time.exact + ((WaitForSeconds)y).seconds;
				return;
			}
			c.finished = true;
			coroutines.Remove (c);
		}
	}
}
