// Stand-in for the Unity engine: box colliders, rigid bodies that move by their velocity, trigger
// contacts and raycasts. Boxes are axis-aligned; rotation is ignored.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force,
		Impulse,
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center = Vector3.zero;

		internal Vector3 Min() { return transform.TransformPoint(center) - Extents(); }

		internal Vector3 Max() { return transform.TransformPoint(center) + Extents(); }

		Vector3 Extents()
		{
			Vector3 s = Vector3.Scale(transform.lossyScale, size) * 0.5f;
			return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
		}

		internal bool Overlaps(BoxCollider other)
		{
			Vector3 a0 = Min(), a1 = Max(), b0 = other.Min(), b1 = other.Max();
			return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
		}
	}

	// A body of mass 1.
	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += mode == ForceMode.Impulse ? force : force * Time.deltaTime;
		}
	}

	public static class Physics
	{
		static readonly HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();

		internal static List<BoxCollider> EnabledColliders()
		{
			List<BoxCollider> found = new List<BoxCollider>();
			foreach (GameObject go in EngineHost.Objects()) {
				BoxCollider c = go.GetComponent<BoxCollider>();
				if (c != null && c.enabled && go.activeInHierarchy) {
					found.Add(c);
				}
			}
			return found;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float nearest = distance;
			bool any = false;
			foreach (BoxCollider c in EnabledColliders()) {
				float t;
				// A ray whose origin lies inside a box hits it at distance 0, unlike Unity, which
				// ignores colliders the ray starts inside.
				if (Intersect(ray, c.Min(), c.Max(), out t) && t <= nearest) {
					nearest = t;
					any = true;
					hitInfo = new RaycastHit { transform = c.transform, collider = c, point = ray.GetPoint(t), distance = t };
				}
			}
			return any;
		}

		static bool Intersect(Ray ray, Vector3 min, Vector3 max, out float t)
		{
			float near = 0, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z };
			float[] hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-6f) {
					if (o[i] < lo[i] || o[i] > hi[i]) {
						t = 0;
						return false;
					}
				} else {
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
			}
			t = near;
			return near <= far;
		}

		// Moves every body by its velocity, then sends OnTriggerEnter to both sides of each new
		// contact between a body's collider and another enabled collider outside its own tree.
		internal static void Step(float deltaTime)
		{
			List<BoxCollider> colliders = EnabledColliders();
			HashSet<(BoxCollider, BoxCollider)> current = new HashSet<(BoxCollider, BoxCollider)>();
			foreach (Rigidbody body in Object.FindObjectsOfType(typeof(Rigidbody))) {
				body.transform.position += body.velocity * deltaTime;
				BoxCollider own = body.GetComponent<BoxCollider>();
				if (own == null || !own.enabled) {
					continue;
				}
				foreach (BoxCollider other in colliders) {
					// Any overlap counts as a trigger contact because there is no isTrigger flag,
					// whereas Unity sends OnTriggerEnter only when one of the two colliders is a
					// trigger.
					if (other.transform.root != body.transform.root && own.Overlaps(other)) {
						current.Add((own, other));
						if (!contacts.Contains((own, other))) {
							EngineHost.SendToObject(body.gameObject, "OnTriggerEnter", other);
							EngineHost.SendToObject(other.gameObject, "OnTriggerEnter", own);
						}
					}
				}
			}
			contacts.Clear();
			contacts.UnionWith(current);
		}

		internal static void Reset() { contacts.Clear(); }
	}
}
