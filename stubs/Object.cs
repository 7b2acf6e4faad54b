// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour): written for this project from how the game's scripts call it, with Unity's null
// rules, Instantiate, Destroy, tags, Find, components by type or name and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		/// <summary>A destroyed object compares equal to null, as in Unity.</summary>
		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return o != null; }
		public override bool Equals (object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode () { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this); }
		/// <summary>
		/// The type is written without its namespace, so a GameObject prints as "Name
		/// (GameObject)". For its own types, Unity writes the full type name, as in "Name
		/// (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString () { return name + " (" + GetType ().Name + ")"; }

		/// <summary>Assets (clips, materials) are copied by their own class.</summary>
		internal virtual Object CloneAsset () { return (Object)MemberwiseClone (); }

		public static Object Instantiate (Object original)
		{
			if (original == null) throw new ArgumentException ("The Object you want to instantiate is null.");
			GameObject source = original is GameObject ? (GameObject)original : original is Component ? ((Component)original).gameObject : null;
			if (source == null) {
				Object copy = original.CloneAsset ();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject root = source.CopyHierarchy (null, map);
			root.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToList ())
				if (pair.Value is Component) ((Component)pair.Value).CopyFieldsFrom ((Component)pair.Key, map);
			Engine.Awaken (root);
			return original is GameObject ? (Object)root : map [original];
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate (original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : copy is Component ? ((Component)copy).transform : null;
			if (t != null) {
				t.position = position;
				t.rotation = rotation;
			}
			return copy;
		}

		/// <summary>Destroys at the end of the frame.</summary>
		public static void Destroy (Object o)
		{
			if (o != null) Engine.QueueDestroy (o);
		}

		public static void DestroyImmediate (Object o)
		{
			if (o == null) return;
			// A Transform passed here is destroyed and removed from its object like any other
			// component. Unity refuses to destroy a Transform on its own: it logs an error and
			// leaves the Transform in place.
			if (o is GameObject) ((GameObject)o).DestroyNow ();
			else if (o is Component) ((Component)o).DestroyNow ();
			else o.destroyed = true;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } }

		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public Animation animation { get { return owner.animation; } }
		public AudioSource audio { get { return owner.audio; } }
		public ParticleSystem particleSystem { get { return owner.particleSystem; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }

		public T GetComponent<T> () where T : Component { return owner.GetComponent<T> (); }
		public Component GetComponent (Type type) { return owner.GetComponent (type); }
		public Component GetComponent (string type) { return owner.GetComponent (type); }

		/// <summary>Called on a fresh copy in Instantiate: engine components copy their state,
		/// scripts their public and serialized fields; references into the copied hierarchy are
		/// pointed at the copies.</summary>
		internal virtual void CopyFieldsFrom (Component source, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType (); t != typeof (Component) && t != null; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					bool engineType = t.Assembly == typeof (Component).Assembly;
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (!engineType && !((f.IsPublic || f.GetCustomAttribute<SerializeField> () != null) && Serialized (f.FieldType))) continue;
					f.SetValue (this, CopyValue (f.GetValue (source), map, !engineType));
				}
			}
		}

		/// <summary>The field types that Unity keeps in a scene or prefab, and so copies.</summary>
		static bool Serialized (Type t)
		{
			// This recursion accepts arrays and lists nested to any depth, such as int[][] or
			// List<int[]>. Unity does not serialize a field of such a nested type, so it would
			// neither copy nor fill that field.
			if (t.IsArray) return Serialized (t.GetElementType ());
			if (t.IsGenericType && t.GetGenericTypeDefinition () == typeof (List<>)) return Serialized (t.GetGenericArguments () [0]);
			return t.IsPrimitive || t.IsEnum || t == typeof (string) || typeof (Object).IsAssignableFrom (t)
				|| t.Namespace == "UnityEngine" || t.IsSerializable && !typeof (IEnumerable).IsAssignableFrom (t);
		}

		/// <summary>As Unity's serializer does for a script in a scene: a null string, array, list or
		/// serializable class field (a GUIStyle, say) gets an empty value; object references stay null.</summary>
		internal void FillSerializedFields ()
		{
			for (Type t = GetType (); t.Assembly != typeof (Component).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					Type ft = f.FieldType;
					if (f.GetValue (this) != null || f.IsNotSerialized || !(f.IsPublic || f.GetCustomAttribute<SerializeField> () != null)
						|| !Serialized (ft) || typeof (Object).IsAssignableFrom (ft) || ft.IsValueType) continue;
					if (ft == typeof (string)) f.SetValue (this, "");
					else if (ft.IsArray) f.SetValue (this, Array.CreateInstance (ft.GetElementType (), 0));
					else if (ft.GetConstructor (Type.EmptyTypes) != null) f.SetValue (this, Activator.CreateInstance (ft));
				}
		}

		internal static object CopyValue (object value, Dictionary<Object, Object> map, bool deep)
		{
			if (value is Object) {
				Object mapped;
				return map.TryGetValue ((Object)value, out mapped) ? mapped : value;
			}
			if (!deep || value == null) return value;
			if (value is Array) {
				Array source = (Array)value;
				Array copy = Array.CreateInstance (source.GetType ().GetElementType (), source.Length);
				for (int i = 0; i < source.Length; i++) copy.SetValue (CopyValue (source.GetValue (i), map, true), i);
				return copy;
			}
			if (value is IList && value.GetType ().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance (value.GetType ());
				foreach (object item in (IList)value) copy.Add (CopyValue (item, map, true));
				return copy;
			}
			return value;
		}

		internal virtual void OnRemoved () { }

		internal void DestroyNow ()
		{
			if (destroyed) return;
			destroyed = true;
			OnRemoved ();
			if (owner != null) owner.components.Remove (this);
			Engine.Forget (this);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		/// <summary>
		/// The setter only stores the flag. Unity also calls OnEnable or OnDisable on a script
		/// whose enabled state changes; this setter calls neither.
		/// </summary>
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
	}

	/// <summary>Returned by StartCoroutine; yielding it waits until that coroutine ends.</summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal object waitingFor;
		internal double resumeAt;
		internal int yieldedFrame;
		internal bool finished;
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine (this, routine, null); }

		public Coroutine StartCoroutine (string methodName, object value = null)
		{
			MethodInfo m = Engine.FindMethod (GetType (), methodName);
			if (m == null || !typeof (IEnumerator).IsAssignableFrom (m.ReturnType)) {
				Debug.LogError ("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Engine.StartCoroutine (this, (IEnumerator)Engine.Invoke (this, m, value, value != null), methodName);
		}

		/// <summary>Stops the coroutines of this behaviour that were started by that name.</summary>
		public void StopCoroutine (string methodName) { Engine.StopCoroutines (this, methodName); }
		public static void print (object message) { Debug.Log (message); }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SpaceAttribute : Attribute
	{
		public SpaceAttribute (float height) { }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool isPrefab;
		string tagName = "Untagged";
		Transform ownTransform;

		public GameObject () : this ("New Game Object") { }

		public GameObject (string name)
		{
			this.name = name;
			ownTransform = new Transform ();
			ownTransform.owner = this;
			components.Add (ownTransform);
			Engine.Register (this);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted here. Unity throws when the tag being set is not defined in its
		/// tag list.
		/// </summary>
		public string tag { get { return tagName; } set { tagName = value; } }
		public bool CompareTag (string t) { return tagName == t; }

		/// <summary>The game never deactivates an object, so every live one is active.</summary>
		internal bool activeInHierarchy { get { return !destroyed; } }

		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }

		public T GetComponent<T> () where T : Component { return (T)GetComponent (typeof (T)); }
		public Component GetComponent (Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType (c) && !c.destroyed) return c;
			return null;
		}
		public Component GetComponent (string type)
		{
			Type t = Engine.FindType (type);
			return t == null ? null : GetComponent (t);
		}

		public T[] GetComponents<T> () where T : Component { return components.OfType<T> ().ToArray (); }

		public T[] GetComponentsInChildren<T> () where T : Component
		{
			List<T> found = new List<T> ();
			CollectInChildren (found);
			return found.ToArray ();
		}
		void CollectInChildren<T> (List<T> found) where T : Component
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components) if (c is T) found.Add ((T)c);
			foreach (Transform child in transform) child.gameObject.CollectInChildren (found);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }
		public Component AddComponent (string type)
		{
			Type t = Engine.FindType (type);
			if (t == null) {
				Debug.LogError ("AddComponent: no component named " + type);
				return null;
			}
			return AddComponent (t);
		}
		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type, true);
			c.owner = this;
			if (c is MonoBehaviour) c.FillSerializedFields ();
			components.Add (c);
			Engine.Added (c);
			return c;
		}

		public void SendMessage (string method, object value = null)
		{
			if (!Engine.Send (this, method, value)) Debug.LogError ("SendMessage " + method + " has no receiver!");
		}

		public void BroadcastMessage (string method)
		{
			bool received = false;
			foreach (GameObject g in new[] { this }.Concat (transform.Descendants ().Select (t => t.gameObject)).ToList ())
				received |= Engine.Send (g, method, null);
			if (!received) Debug.LogError ("BroadcastMessage " + method + " has no receiver!");
		}

		/// <summary>An active object by name, or by path ("A/B"; a leading "/" means a root).</summary>
		public static GameObject Find (string name)
		{
			bool rooted = name.StartsWith ("/");
			string[] parts = name.TrimStart ('/').Split ('/');
			foreach (GameObject g in Engine.SceneObjects ()) {
				if (g.name != parts [parts.Length - 1] || !g.activeInHierarchy) continue;
				Transform t = g.transform;
				bool fits = true;
				for (int i = parts.Length - 2; i >= 0 && fits; i--) {
					t = t.parent;
					fits = t != null && t.name == parts [i];
				}
				if (fits && (!rooted || t.parent == null)) return g;
			}
			return null;
		}

		/// <summary>
		/// A tag that no object carries just gives an empty array here. Unity throws a
		/// UnityException when the tag is not defined, and returns an empty array only for a
		/// defined tag that no active object has.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.SceneObjects ().Where (g => g.tagName == tag && g.activeInHierarchy).ToArray ();
		}

		internal GameObject CopyHierarchy (Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject (name);
			map [this] = copy;
			copy.tagName = tagName;
			map [transform] = copy.transform;
			copy.transform.SetLocal (parent, transform);
			foreach (Component c in components) {
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance (c.GetType (), true);
				cc.owner = copy;
				copy.components.Add (cc);
				map [c] = cc;
			}
			foreach (Transform child in transform.Children ())
				child.gameObject.CopyHierarchy (copy.transform, map);
			return copy;
		}

		internal void DestroyNow ()
		{
			if (destroyed) return;
			foreach (Transform child in transform.Children ().ToList ()) child.gameObject.DestroyNow ();
			foreach (Component c in components.ToList ()) c.DestroyNow ();
			destroyed = true;
			transform.DetachFromParent ();
			Engine.Unregister (this);
		}
	}
}
