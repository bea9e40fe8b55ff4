// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour and the
// script attributes): no editor or serialisation, but the lifecycle that the game's scripts rely on, run by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static void Destroy (Object obj)
		{
			if (obj) Engine.destroyQueue.Add (obj);
		}

		public static Object Instantiate (Object original)
		{
			return Engine.Clone (original, null);
		}

		public static T Instantiate<T> (T original) where T : Object
		{
			return (T)Engine.Clone (original, null);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone (original, t => { t.position = position; t.rotation = rotation; });
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return FindObjectsOfType<T> ().FirstOrDefault ();
		}

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return Engine.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).Where (c => !c.destroyed).OfType<T> ().ToArray ();
		}

		static bool Alive (Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static bool operator == (Object a, Object b)
		{
			return Alive (a) && Alive (b) ? ReferenceEquals (a, b) : Alive (a) == Alive (b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool (Object o)
		{
			return Alive (o);
		}

		/// <summary>
		/// Only references are compared here, so a destroyed object is not Equal to null. Unity's
		/// Equals treats a destroyed object as equal to null, as its == operator does.
		/// </summary>
		public override bool Equals (object other)
		{
			return ReferenceEquals (this, other);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component> ();
		[NonSerialized] internal bool asset, active = true;
		public string tag = "Untagged";

		public Transform transform { get; private set; }

		public GameObject (string name = "GameObject")
		{
			this.name = name;
			transform = (Transform)Attach (typeof(Transform));
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) {
				Engine.Activation (this, !was);
			}
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes (typeof(RequireComponent), true)) {
				if (GetComponent (required.type) == null) {
					AddComponent (required.type);
				}
			}
			Component component = Attach (type);
			Engine.Added (component);
			return component;
		}

		internal Component Attach (Type type)
		{
			var component = (Component)Activator.CreateInstance (type, true);
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public Component GetComponent (Type type)
		{
			return components.FirstOrDefault (c => type.IsInstanceOfType (c) && !c.destroyed);
		}

		public T GetComponent<T> ()
		{
			return (T)(object)GetComponent (typeof(T));
		}

		public T GetComponentInChildren<T> ()
		{
			return GetComponentsInChildren<T> ().FirstOrDefault ();
		}

		public T[] GetComponentsInChildren<T> ()
		{
			return Tree (this, true).SelectMany (g => g.components).Where (c => !c.destroyed).OfType<T> ().ToArray ();
		}

		public T GetComponentInParent<T> ()
		{
			for (Transform t = transform; t != null; t = t.parent) {
				T found = t.gameObject.GetComponent<T> ();
				if (found != null) {
					return found;
				}
			}
			return default(T);
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.objects.FirstOrDefault (g => g.tag == tag && g.activeInHierarchy);
		}

		/// <summary>The object and its descendants, depth first; activeOnly skips inactive children.</summary>
		internal static IEnumerable<GameObject> Tree (GameObject root, bool activeOnly)
		{
			yield return root;
			foreach (Transform child in root.transform.children.ToList ()) {
				if (!activeOnly || child.gameObject.active) {
					foreach (GameObject g in Tree (child.gameObject, activeOnly)) {
						yield return g;
					}
				}
			}
		}
	}

	public class Component : Object
	{
		[field: NonSerialized]
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		/// <summary>
		/// Setting name on a component writes a field that this getter never reads, so the new name
		/// is lost. Unity renames the GameObject instead.
		/// </summary>
		public override string name { get { return gameObject.name; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> ()
		{
			return gameObject.GetComponentInChildren<T> ();
		}

		public T[] GetComponentsInChildren<T> ()
		{
			return gameObject.GetComponentsInChildren<T> ();
		}

		public T GetComponentInParent<T> ()
		{
			return gameObject.GetComponentInParent<T> ();
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled != value) {
					isEnabled = value;
					Engine.Enabled (this, value);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public void Invoke (string methodName, float time)
		{
			Engine.Invoke (this, methodName, time);
		}

		public void CancelInvoke (string methodName)
		{
			Engine.CancelInvoke (this, methodName);
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return Engine.StartRoutine (this, routine);
		}

		public Coroutine StartCoroutine (string methodName)
		{
			return Engine.StartRoutine (this, Engine.Send (this, methodName) as IEnumerator);
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal double until;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;

		public RequireComponent (Type type)
		{
			this.type = type;
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute (float min, float max)
		{
		}
	}
}
