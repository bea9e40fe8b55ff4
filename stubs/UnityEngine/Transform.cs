// Stand-in for Unity's Transform: position, rotation (kept as Euler angles) and scale in a parent chain. A parent's
// rotation is not applied to its children.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform> ();
		Vector3 local, euler, scale = Vector3.one;

		public Vector3 localPosition { get { return local; } set { local = value; } }

		public Vector3 localScale { get { return scale; } set { scale = value; } }

		public Vector3 lossyScale {
			get { return parent == null ? scale : Vector3.Scale (parent.lossyScale, scale); }
		}

		public Vector3 position {
			get { return parent == null ? local : parent.position + Vector3.Scale (local, parent.lossyScale); }
			set {
				if (parent == null) {
					local = value;
				} else {
					Vector3 s = parent.lossyScale, d = value - parent.position;
					local = new Vector3 (d.x / s.x, d.y / s.y, d.z / s.z);
				}
			}
		}

		public Vector3 eulerAngles { get { return euler; } set { euler = value; } }

		public Quaternion rotation { set { euler = value.eulerAngles; } }

		public Transform parent { get { return parentTransform; } }

		public void SetParent (Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parentTransform != null) {
				parentTransform.children.Remove (this);
			}
			parentTransform = newParent;
			if (newParent != null) {
				newParent.children.Add (this);
			}
			if (worldPositionStays) {
				position = world;
			}
		}

		public Transform FindChild (string childName)
		{
			return children.Find (c => c.name == childName);
		}

		public void LookAt (Vector3 target)
		{
			Vector3 d = target - position;
			// Only the yaw changes here. Unity's LookAt also pitches the transform toward a target
			// that lies above or below it.
			euler = new Vector3 (euler.x, (float)(Math.Atan2 (d.x, d.z) * 180 / Math.PI), euler.z);
		}

		public IEnumerator GetEnumerator ()
		{
			return children.ToArray ().GetEnumerator ();
		}
	}
}
