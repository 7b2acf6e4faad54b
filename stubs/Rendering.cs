// Stand-in for the Unity engine's rendering types (Renderer, Material, Texture, Sprite, TextAsset,
// Camera): written for this project from how the game's scripts call them. Nothing is drawn; the
// state is kept so it can be read back. The camera projects for real (perspective from its
// transform, fieldOfView and aspect).
using System;

namespace UnityEngine
{
	public class Shader : Object { }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public int width, height;
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public float pixelsPerUnit = 100f;
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { pixelsPerUnit = pixelsPerUnit, name = texture == null ? null : texture.name };
		}
	}

	public class TextAsset : Object
	{
		readonly string content;
		public TextAsset (string text) { content = text; }
		public string text { get { return content; } }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Material (Shader shader) { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>The enabled camera tagged MainCamera on an active object.</summary>
		public static Camera main {
			get {
				foreach (GameObject g in Engine.SceneObjects ()) {
					if (!g.activeInHierarchy || !g.CompareTag ("MainCamera")) continue;
					Camera c = g.GetComponent<Camera> ();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float HalfHeight (float distance) { return (float)Math.Tan (fieldOfView * Math.PI / 360.0) * distance; }

		/// <summary>A screen point (pixels, y from the bottom) at z world units in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			return ViewportToWorldPoint (new Vector3 (p.x / Screen.width, p.y / Screen.height, p.z));
		}

		public Vector3 ViewportToWorldPoint (Vector3 p)
		{
			float h = HalfHeight (p.z), w = h * aspect;
			Transform t = transform;
			return t.position + t.forward * p.z + t.right * ((p.x * 2f - 1f) * w) + t.up * ((p.y * 2f - 1f) * h);
		}

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 local = Quaternion.Inverse (transform.rotation) * (p - transform.position);
			float h = HalfHeight (local.z), w = h * aspect;
			if (Math.Abs (local.z) < 1e-6f) return new Vector3 (0, 0, local.z);
			return new Vector3 ((local.x / w + 1f) / 2f * Screen.width, (local.y / h + 1f) / 2f * Screen.height, local.z);
		}

		public Ray ScreenPointToRay (Vector3 p)
		{
			return new Ray (transform.position, ScreenToWorldPoint (new Vector3 (p.x, p.y, 1f)) - transform.position);
		}
	}
}
