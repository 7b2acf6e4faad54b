// Helpers for the scene builders: objects, components with their field values, colliders, clips
// and placeholder assets, as a scene file and its prefabs would hold them.
using System;
using UnityEngine;

public static class Build
{
	/// <summary>An object under a parent, at a local position.</summary>
	public static GameObject Obj (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject (name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3 (x, y, z);
		return g;
	}

	/// <summary>A component with the values the scene gives its fields.</summary>
	public static T Add<T> (this GameObject g, Action<T> set = null) where T : Component
	{
		T c = g.AddComponent<T> ();
		if (set != null) set (c);
		return c;
	}

	public static GameObject Tagged (this GameObject g, string tag)
	{
		g.tag = tag;
		return g;
	}

	/// <summary>A box collider of that size around the object.</summary>
	public static BoxCollider Box (this GameObject g, float sx, float sy, float sz, bool trigger = false)
	{
		return g.Add<BoxCollider> (c => { c.size = new Vector3 (sx, sy, sz); c.isTrigger = trigger; });
	}

	/// <summary>An Animation holding clips of those names and lengths; the first is its default clip.</summary>
	public static Animation Anim (this GameObject g, float seconds, params string[] clips)
	{
		Animation a = g.GetComponent<Animation> () ?? g.AddComponent<Animation> ();
		foreach (string name in clips) {
			AnimationClip clip = new AnimationClip (name, seconds);
			a.AddClip (clip, name);
			if (a.clip == null) a.clip = clip;
		}
		return a;
	}

	public static Texture2D Tex (string name) { return new Texture2D (1, 1) { name = name }; }
	public static Material Mat (string name) { return new Material ((Shader)null) { name = name }; }
	public static AudioClip Sound (string name) { return new AudioClip { name = name }; }
	public static Sprite Sprite (string name) { return new Sprite { name = name }; }

	public static GUIStyle Style (string background = null)
	{
		GUIStyle s = new GUIStyle ();
		if (background != null) s.normal.background = Tex (background);
		return s;
	}

	/// <summary>A renderer showing a material.</summary>
	public static MeshRenderer Shows (this GameObject g, string material, bool enabled = true)
	{
		return g.Add<MeshRenderer> (r => { r.material = Mat (material); r.enabled = enabled; });
	}
}
