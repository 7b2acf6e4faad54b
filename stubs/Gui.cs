// Stand-in for the Unity engine's immediate GUI (GUI, GUIStyle): written for this project from how
// the game's scripts call it. Each frame's labels, buttons and textures are recorded for the host
// to show; a button returns true, as in Unity, when a touch that began on it ends on it, or when
// the host clicks in its rect. As in Unity, a GUI call outside OnGUI throws.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class Font : Object { }

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState ();
		public GUIStyleState active = new GUIStyleState ();
		public int fontSize;
		public TextAnchor alignment;
		public Font font;
		public bool wordWrap;

		public GUIStyle () { }
		public GUIStyle (GUIStyle other)
		{
			normal = new GUIStyleState { background = other.normal.background };
			active = new GUIStyleState { background = other.active.background };
			fontSize = other.fontSize;
			alignment = other.alignment;
			font = other.font;
			wordWrap = other.wordWrap;
		}
	}

	/// <summary>What OnGUI drew: a label, button or texture with its rect and content.</summary>
	public class GUIEntry
	{
		public string kind;
		public Rect rect;
		public string text;
		public string texture;
		public string background;
		public float alpha;
		public override string ToString ()
		{
			string s = kind + " " + rect;
			if (text != null) s += " \"" + text + "\"";
			if (texture != null) s += " [" + texture + "]";
			if (background != null) s += " bg=" + background;
			if (alpha < 1f) s += " alpha=" + alpha.ToString ("F2");
			return s;
		}
	}

	public static class GUI
	{
		public static Color backgroundColor = Color.white;
		public static Color contentColor = Color.white;
		internal static Vector2? click, press, release;
		static Rect? hot;
		static bool inOnGUI;
		static List<GUIEntry> drawing = new List<GUIEntry> ();
		/// <summary>What the last frame drew, in order.</summary>
		public static List<GUIEntry> drawn = new List<GUIEntry> ();

		internal static void Reset ()
		{
			backgroundColor = contentColor = Color.white;
			click = press = release = null;
			hot = null;
			drawing.Clear ();
			drawn = new List<GUIEntry> ();
		}

		internal static void BeginFrame ()
		{
			inOnGUI = true;
			drawing = new List<GUIEntry> ();
			backgroundColor = contentColor = Color.white;
		}

		internal static void EndFrame ()
		{
			inOnGUI = false;
			drawn = drawing;
			if (release != null) hot = null;
		}

		/// <summary>Host: a click at a GUI point (y from the top) in the next frame.</summary>
		public static void Click (Vector2 point) { Input.clickNext = point; }

		static GUIEntry Record (string kind, Rect rect, string text, Texture texture, GUIStyle style)
		{
			if (!inOnGUI) throw new System.ArgumentException ("You can only call GUI functions from inside OnGUI.");
			Texture2D bg = style == null ? null : style.normal.background;
			GUIEntry e = new GUIEntry {
				kind = kind, rect = rect, text = text,
				texture = texture == null ? null : texture.name,
				background = bg == null ? null : bg.name,
				alpha = texture != null || text != null ? contentColor.a : backgroundColor.a
			};
			drawing.Add (e);
			return e;
		}

		public static void Label (Rect rect, string text, GUIStyle style = null) { Record ("label", rect, text, null, style); }
		public static void Label (Rect rect, Texture image, GUIStyle style = null) { Record ("label", rect, null, image, style); }
		public static void DrawTexture (Rect rect, Texture image, ScaleMode mode, bool alphaBlend) { Record ("texture", rect, null, image, null); }

		static bool Pressed (Rect rect)
		{
			if (click != null && rect.Contains (click.Value)) {
				click = null;
				return true;
			}
			if (press != null && hot == null && rect.Contains (press.Value)) hot = rect;
			if (release == null || !rect.Equals (hot) || !rect.Contains (release.Value)) return false;
			release = null;
			return true;
		}

		public static bool Button (Rect rect, string text, GUIStyle style = null) { Record ("button", rect, text, null, style); return Pressed (rect); }
		public static bool Button (Rect rect, Texture image, GUIStyle style = null) { Record ("button", rect, null, image, style); return Pressed (rect); }
	}
}
