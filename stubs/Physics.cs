// Stand-in for the Unity engine's physics (Collider, Rigidbody, Physics.Raycast, trigger and
// collision messages): written for this project from how the game's scripts call it. Colliders
// are boxes (size set by the scene) around their transform; a non-kinematic rigidbody moves by its
// velocity and gravity; newly overlapping pairs send OnTriggerEnter or OnCollisionEnter (no collision
// response: a falling body passes through what it lands on).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>Host: the box in local units, around the object's origin.</summary>
		public Vector3 size = Vector3.one;

		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

		/// <summary>Distance along the ray to where it enters the box, or null.</summary>
		internal float? Enter (Ray ray)
		{
			Vector3 s = transform.lossyScale;
			Quaternion inv = Quaternion.Inverse (transform.rotation);
			Vector3 o = inv * (ray.origin - transform.position), d = inv * ray.direction;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float half = Math.Abs (Axis (Vector3.Scale (size, s), i)) / 2f;
				float oi = Axis (o, i), di = Axis (d, i);
				if (Math.Abs (di) < 1e-9f) {
					if (oi < -half || oi > half) return null;
					continue;
				}
				float t1 = (-half - oi) / di, t2 = (half - oi) / di;
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			return near <= far && near > 0 ? near : (float?)null;
		}

		internal static float Axis (Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

		/// <summary>The world box around the turned and scaled local box.</summary>
		internal void WorldBox (out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale, half = Vector3.Scale (size, s) / 2f;
			Vector3 c = transform.position;
			Quaternion r = transform.rotation;
			Vector3 e = Vector3.zero;
			foreach (Vector3 axis in new[] { r * new Vector3 (half.x, 0, 0), r * new Vector3 (0, half.y, 0), r * new Vector3 (0, 0, half.z) })
				e += new Vector3 (Math.Abs (axis.x), Math.Abs (axis.y), Math.Abs (axis.z));
			min = c - e;
			max = c + e;
		}
	}

	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { }
	public class CapsuleCollider : Collider { }
	public class MeshCollider : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		internal Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;

		public void AddForce (Vector3 force, ForceMode mode = ForceMode.Force)
		{
			velocity += mode == ForceMode.Force ? force * (Time.deltaTime / mass) : mode == ForceMode.Acceleration ? force * Time.deltaTime
				: mode == ForceMode.Impulse ? force / mass : force;
		}

		public void AddTorque (Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			angularVelocity += mode == ForceMode.Force ? torque * (Time.deltaTime / mass) : mode == ForceMode.Acceleration ? torque * Time.deltaTime
				: mode == ForceMode.Impulse ? torque / mass : torque;
		}

		public void AddTorque (float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque (new Vector3 (x, y, z), mode); }

		public void Sleep () { velocity = angularVelocity = Vector3.zero; }
	}

	public class Collision
	{
		public Collider collider;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		static readonly Vector3 gravity = new Vector3 (0, -9.81f, 0);
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>> ();

		static List<Collider> Colliders ()
		{
			return Engine.SceneObjects ().SelectMany (g => g.components.OfType<Collider> ()).Where (c => c.Live).ToList ();
		}

		/// <summary>The nearest live collider the ray enters.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit ();
			float best = float.PositiveInfinity;
			foreach (Collider c in Colliders ()) {
				float? d = c.Enter (ray);
				if (d != null && d.Value < best) {
					best = d.Value;
					hit = new RaycastHit { collider = c, point = ray.GetPoint (best) };
				}
			}
			return hit.collider != null;
		}

		/// <summary>Moves the bodies, then reports the pairs that began to overlap.</summary>
		internal static void Step ()
		{
			float dt = Time.deltaTime;
			foreach (Rigidbody b in Engine.SceneObjects ().Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<Rigidbody> ()).ToList ()) {
				if (b.isKinematic) continue;
				if (b.useGravity) b.velocity += gravity * dt;
				b.transform.position += b.velocity * dt;
				Vector3 w = b.angularVelocity * dt;
				if (w.magnitude > 0) b.transform.rotation = Quaternion.AngleAxis (w.magnitude * Mathf.Rad2Deg, w) * b.transform.rotation;
			}
			List<Collider> all = Colliders ();
			List<Vector3> mins = new List<Vector3> (), maxs = new List<Vector3> ();
			foreach (Collider c in all) {
				Vector3 min, max;
				c.WorldBox (out min, out max);
				mins.Add (min);
				maxs.Add (max);
			}
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>> ();
			List<Tuple<Collider, Collider>> began = new List<Tuple<Collider, Collider>> ();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					if (all [i].gameObject == all [j].gameObject) continue;
					bool overlap = true;
					for (int k = 0; k < 3 && overlap; k++)
						overlap = Collider.Axis (mins [i], k) <= Collider.Axis (maxs [j], k) && Collider.Axis (mins [j], k) <= Collider.Axis (maxs [i], k);
					if (!overlap) continue;
					Tuple<Collider, Collider> pair = Tuple.Create (all [i], all [j]);
					now.Add (pair);
					if (!touching.Contains (pair)) began.Add (pair);
				}
			touching = now;
			foreach (Tuple<Collider, Collider> p in began) {
				if (!p.Item1.Live || !p.Item2.Live) continue;
				if (p.Item1.isTrigger || p.Item2.isTrigger) {
					Engine.Send (p.Item1.gameObject, "OnTriggerEnter", p.Item2);
					Engine.Send (p.Item2.gameObject, "OnTriggerEnter", p.Item1);
				} else if (Dynamic (p.Item1) || Dynamic (p.Item2)) {
					Engine.Send (p.Item1.gameObject, "OnCollisionEnter", new Collision { collider = p.Item2 });
					Engine.Send (p.Item2.gameObject, "OnCollisionEnter", new Collision { collider = p.Item1 });
				}
			}
		}

		/// <summary>Whether the collider moves with a non-kinematic body: its own object's or, for a
		/// child collider, the nearest parent's (Unity's attachedRigidbody).</summary>
		static bool Dynamic (Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.parent) {
				Rigidbody b = t.GetComponent<Rigidbody> ();
				if (b != null) return !b.isKinematic;
			}
			return false;
		}
	}
}
