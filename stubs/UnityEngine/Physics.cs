// Stand-in for Unity's physics: colliders are axis-aligned boxes (BoxCollider center and size, scaled; rotation is
// ignored). Raycast, OverlapSphere, and OnTriggerEnter for pairs that begin to overlap, one of them a trigger.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual void Box (out Vector3 min, out Vector3 max)
		{
			min = max = transform.position;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override void Box (out Vector3 min, out Vector3 max)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale (center, scale);
			Vector3 s = Vector3.Scale (size, scale);
			Vector3 half = new Vector3 (Math.Abs (s.x), Math.Abs (s.y), Math.Abs (s.z)) / 2;
			min = c - half;
			max = c + half;
		}
	}

	/// <summary>
	/// This is an empty marker that simulates nothing, unlike Unity's Rigidbody. Physics here only
	/// looks for it to route trigger messages.
	/// </summary>
	public class Rigidbody : Component
	{
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction / Vector3.Distance (direction, Vector3.zero);
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;

		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>> ();

		static List<Collider> Colliders ()
		{
			return Engine.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<Collider> ()
				.Where (c => c.enabled && !c.destroyed).ToList ();
		}

		/// <summary>The nearest collider the ray enters within the distance; a box the ray starts inside is not hit.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Colliders ()) {
				Vector3 min, max;
				c.Box (out min, out max);
				double near = double.MinValue, far = double.MaxValue;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				for (int i = 0; i < 3; i++) {
					if (d [i] == 0) {
						if (o [i] < lo [i] || o [i] > hi [i]) {
							far = -1;
						}
					} else {
						double t1 = (lo [i] - o [i]) / d [i], t2 = (hi [i] - o [i]) / d [i];
						near = Math.Max (near, Math.Min (t1, t2));
						far = Math.Min (far, Math.Max (t1, t2));
					}
				}
				if (near >= 0 && near <= far && near <= maxDistance && near < hit.distance) {
					hit = new RaycastHit { collider = c, distance = (float)near };
				}
			}
			return hit.collider != null;
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius)
		{
			return Colliders ().Where (c => {
				Vector3 min, max;
				c.Box (out min, out max);
				Vector3 nearest = new Vector3 (Math.Clamp (position.x, min.x, max.x), Math.Clamp (position.y, min.y, max.y), Math.Clamp (position.z, min.z, max.z));
				return Vector3.Distance (nearest, position) <= radius;
			}).ToArray ();
		}

		static bool Overlap (Collider a, Collider b)
		{
			Vector3 aMin, aMax, bMin, bMax;
			a.Box (out aMin, out aMax);
			b.Box (out bMin, out bMax);
			return aMin.x < bMax.x && aMax.x > bMin.x && aMin.y < bMax.y && aMax.y > bMin.y && aMin.z < bMax.z && aMax.z > bMin.z;
		}

		internal static void Triggers ()
		{
			List<Collider> colliders = Colliders ();
			var now = new HashSet<Tuple<Collider, Collider>> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders [i], b = colliders [j];
					// Unity raises trigger messages only when one of the two objects has a
					// Rigidbody. This stub pairs any trigger with any collider on another object,
					// with or without one.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap (a, b)) {
						now.Add (Tuple.Create (a, b));
					}
				}
			}
			foreach (var pair in now.Where (p => !touching.Contains (p)).ToList ()) {
				if (pair.Item1.enabled && pair.Item2.enabled) {
					Enter (pair.Item1, pair.Item2);
					Enter (pair.Item2, pair.Item1);
				}
			}
			touching = now;
		}

		/// <summary>Sends OnTriggerEnter to the scripts of the collider's object and of its nearest parent with a Rigidbody.</summary>
		static void Enter (Collider self, Collider other)
		{
			GameObject body = self.GetComponentInParent<Rigidbody> ()?.gameObject;
			foreach (GameObject g in new[] { self.gameObject, body }.Distinct ()) {
				if (g != null && !self.destroyed) {
					foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour> ().ToList ()) {
						Engine.Send (b, "OnTriggerEnter", other);
					}
				}
			}
		}
	}
}
