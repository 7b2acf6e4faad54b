// Stand-in for the Unity engine's Transform: written for this project from how the game's scripts
// call it. A hierarchy with local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		List<Transform> children = new List<Transform> ();
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		internal Transform () { }

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				DetachFromParent ();
				parentTransform = value;
				if (value != null) value.children.Add (this);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScl = new Vector3 (Div (s.x, ps.x), Div (s.y, ps.y), Div (s.z, ps.z));
			}
		}

		static float Div (float a, float b) { return b == 0 ? 0 : a / b; }

		internal void DetachFromParent ()
		{
			if (parentTransform != null) parentTransform.children.Remove (this);
			parentTransform = null;
		}

		/// <summary>Copying a hierarchy: the copy takes the source's local pose under its new parent.</summary>
		internal void SetLocal (Transform newParent, Transform source)
		{
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add (this);
			localPos = source.localPos;
			localRot = source.localRot;
			localScl = source.localScl;
		}

		/// <summary>Instantiate: the copy keeps its own children and the pose SetLocal gave it.</summary>
		internal override void CopyFieldsFrom (Component source, Dictionary<Object, Object> map) { }

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }
		internal List<Transform> Children () { return children; }
		internal IEnumerable<Transform> Descendants ()
		{
			foreach (Transform c in children.ToList ()) {
				yield return c;
				foreach (Transform d in c.Descendants ()) yield return d;
			}
		}

		/// <summary>A child by relative path ("A/B"), active or not.</summary>
		public Transform Find (string path)
		{
			Transform t = this;
			foreach (string part in path.Split ('/')) {
				t = t.children.FirstOrDefault (c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild (string path) { return Find (path); }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		public Vector3 position {
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint (localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint (value); }
		}
		public Quaternion rotation {
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}
		/// <summary>
		/// Only a getter here, unlike Unity, where setting eulerAngles also sets the rotation.
		/// </summary>
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		/// <summary>
		/// Internal here, so game scripts can't read it, unlike Unity, where lossyScale is a public
		/// read-only property.
		/// </summary>
		internal Vector3 lossyScale { get { return parentTransform == null ? localScl : Vector3.Scale (parentTransform.lossyScale, localScl); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		internal Vector3 TransformPoint (Vector3 p) { return position + rotation * Vector3.Scale (lossyScale, p); }
		internal Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 s = lossyScale, l = Quaternion.Inverse (rotation) * (p - position);
			return new Vector3 (Div (l.x, s.x), Div (l.y, s.y), Div (l.z, s.z));
		}

		public void Rotate (Vector3 eulers, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.Euler (eulers);
			if (relativeTo == Space.Self) localRot = localRot * q;
			else rotation = q * rotation;
		}
		public void Rotate (float x, float y, float z, Space relativeTo = Space.Self) { Rotate (new Vector3 (x, y, z), relativeTo); }

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt (Vector3 target) { rotation = Quaternion.LookRotation (target - position, Vector3.up); }
	}
}
