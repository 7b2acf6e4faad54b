// Stand-in for the Unity engine's legacy animation (Animation, AnimationState, AnimationClip,
// AnimationCurve, AnimationEvent): written for this project from how the game's scripts call it.
// A playing state's time moves by deltaTime * speed and the state stops when it leaves its clip;
// clip curves on localPosition drive the transform and clip events are sent as messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time, value;
		public Keyframe (float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve
	{
		readonly Keyframe[] keys;

		/// <summary>Host: a curve through keys in time order.</summary>
		public AnimationCurve (params Keyframe[] keys) { this.keys = keys; }

		public static AnimationCurve EaseInOut (float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve (new Keyframe (timeStart, valueStart), new Keyframe (timeEnd, valueEnd));
		}

		/// <summary>Flat tangents at every key: a smooth step between neighbours, held outside.</summary>
		public float Evaluate (float time)
		{
			if (time <= keys [0].time) return keys [0].value;
			for (int i = 1; i < keys.Length; i++) {
				Keyframe a = keys [i - 1], b = keys [i];
				if (time > b.time) continue;
				float s = b.time <= a.time ? 1f : (time - a.time) / (b.time - a.time);
				return a.value + (b.value - a.value) * s * s * (3f - 2f * s);
			}
			return keys [keys.Length - 1].value;
		}
	}

	/// <summary>A reference into an engine object that converts to false once it is gone.</summary>
	public class TrackedReference
	{
		public static implicit operator bool (TrackedReference r) { return (object)r != null; }
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public int intParameter;
	}

	public class AnimationClip : Object
	{
		public float length;
		public float frameRate = 30f;
		internal List<AnimationEvent> events = new List<AnimationEvent> ();
		internal Dictionary<string, AnimationCurve> curves = new Dictionary<string, AnimationCurve> ();

		public AnimationClip () { }
		/// <summary>Host: a clip of that length, at that frame rate.</summary>
		public AnimationClip (string name, float length, float frameRate = 30f) { this.name = name; this.length = length; this.frameRate = frameRate; }

		public void AddEvent (AnimationEvent e) { events.Add (e); }

		/// <summary>Only the transform's own localPosition.x/y/z ("" path) is driven.</summary>
		public void SetCurve (string relativePath, Type type, string propertyName, AnimationCurve curve) { curves [propertyName] = curve; }
		public void ClearCurves () { curves.Clear (); }

		internal override Object CloneAsset ()
		{
			AnimationClip c = (AnimationClip)base.CloneAsset ();
			c.events = new List<AnimationEvent> (events);
			c.curves = new Dictionary<string, AnimationCurve> (curves);
			return c;
		}
	}

	public class AnimationState : TrackedReference
	{
		public string name;
		public AnimationClip clip;
		public float time;
		public float speed = 1f;
		public bool enabled;
		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour, System.Collections.IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		List<AnimationState> states = new List<AnimationState> ();
		bool autoPlayed;

		public AnimationState this [string name] {
			get { return states.FirstOrDefault (s => s.name == name); }
		}

		public void AddClip (AnimationClip newClip, string newName)
		{
			states.RemoveAll (s => s.name == newName);
			states.Add (new AnimationState { name = newName, clip = newClip });
		}

		public System.Collections.IEnumerator GetEnumerator () { return states.ToList ().GetEnumerator (); }

		public bool isPlaying { get { return states.Any (s => s.enabled); } }

		/// <summary>Starts the state (from where its time stands) and stops the others.</summary>
		public bool Play (string name)
		{
			AnimationState state = this [name];
			if (state == null) {
				Debug.LogError ("The animation state " + name + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in states) if (s != state) Stop (s);
			state.enabled = true;
			autoPlayed = true;
			return true;
		}

		public bool Play () { return clip != null && Play (DefaultState ()); }
		public void CrossFade (string name) { Play (name); }

		string DefaultState ()
		{
			AnimationState s = states.FirstOrDefault (x => x.clip == clip);
			return s == null ? clip.name : s.name;
		}

		/// <summary>Unity's automatic play starts at load, before any Start, so a Stop there ends it.</summary>
		public void Stop ()
		{
			autoPlayed = true;
			foreach (AnimationState s in states) Stop (s);
		}

		static void Stop (AnimationState s)
		{
			s.enabled = false;
			s.time = 0;
		}

		internal override void CopyFieldsFrom (Component source, Dictionary<Object, Object> map)
		{
			Animation a = (Animation)source;
			enabled = a.enabled;
			clip = a.clip;
			playAutomatically = a.playAutomatically;
			states = a.states.Select (s => new AnimationState { name = s.name, clip = s.clip, time = s.time, speed = s.speed, enabled = s.enabled }).ToList ();
		}

		internal static void StepAll (IEnumerable<GameObject> scene)
		{
			foreach (GameObject g in scene)
				if (g.activeInHierarchy)
					foreach (Animation a in g.components.OfType<Animation> ().ToList ())
						if (a.enabled) a.Step ();
		}

		void Step ()
		{
			if (playAutomatically && !autoPlayed && clip != null) Play ();
			autoPlayed = true;
			foreach (AnimationState s in states.ToList ()) {
				if (!s.enabled) continue;
				float from = s.time, to = s.time + Time.deltaTime * s.speed;
				bool ended = to > s.length || to < 0;
				to = Mathf.Clamp (to, 0, s.length);
				s.time = to;
				foreach (KeyValuePair<string, AnimationCurve> c in s.clip.curves) Drive (c.Key, c.Value.Evaluate (to));
				foreach (AnimationEvent e in s.clip.events.ToList ())
					if (from < to ? e.time > from && e.time <= to : to < from && e.time < from && e.time >= to)
						Engine.SendEvent (gameObject, e);
				if (ended) Stop (s);
			}
		}

		void Drive (string property, float value)
		{
			Vector3 p = transform.localPosition;
			if (property == "localPosition.x") p.x = value;
			else if (property == "localPosition.y") p.y = value;
			else if (property == "localPosition.z") p.z = value;
			transform.localPosition = p;
		}
	}
}
