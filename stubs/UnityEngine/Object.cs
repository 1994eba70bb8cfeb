// Stand-in for the Unity engine: objects, components and the scripts' base classes.
// Plain: no physics, no rendering; a transform does not follow its parent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Only a null reference counts as false here; in Unity an object that has been destroyed
		/// also tests false.
		/// </summary>
		public static implicit operator bool (Object o)
		{
			return !ReferenceEquals (o, null);
		}

		/// <summary>
		/// The copied root keeps the source's name here, while Unity appends (Clone) to it.
		/// </summary>
		public static T Instantiate<T> (T original) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			var copies = new Dictionary<object, object> ();
			GameObject copy = copyTree (source, null, copies);
			foreach (var pair in copies)
				if (pair.Key is Component)
					remap ((Component)pair.Value, copies);
			Host.roots.Add (copy);
			Host.AwakeTree (copy);
			return (T)copies [original];
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Instantiate (original);
			Transform t = (copy as GameObject ?? (copy as Component).gameObject).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		static readonly MethodInfo clone = typeof(object).GetMethod ("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static GameObject copyTree (GameObject source, Transform parent, Dictionary<object, object> copies)
		{
			var copy = new GameObject (source.name, false) { tag = source.tag, active = source.active };
			copies [source] = copy;
			foreach (Component c in source.components) {
				var cc = (Component)clone.Invoke (c, null);
				cc.gameObject = copy;
				cc.awoken = cc.started = false;
				copy.components.Add (cc);
				copies [c] = cc;
				if (cc is Transform) {
					copy.transform = (Transform)cc;
					copy.transform.children = new List<Transform> ();
					copy.transform.parent = parent;
					if (parent != null)
						parent.children.Add (copy.transform);
				}
			}
			foreach (Transform child in source.transform.children)
				copyTree (child.gameObject, copy.transform, copies);
			return copy;
		}

		// References inside the copied tree point at the copies, and serialized plain classes are copied too.
		static void remap (Component c, Dictionary<object, object> copies)
		{
			for (Type t = c.GetType (); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue (c);
					if (v == null)
						continue;
					if (copies.TryGetValue (v, out object mapped))
						f.SetValue (c, mapped);
					else if (!(v is Object) && v.GetType ().IsDefined (typeof(SerializableAttribute), false) && v.GetType ().Assembly != typeof(object).Assembly)
						f.SetValue (c, clone.Invoke (v, null));
				}
		}

		public override string ToString ()
		{
			return name;
		}
	}

	public class GameObject : Object
	{
		public Transform transform;
		public string tag = "Untagged";
		internal bool active = true;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name) : this (name, true)
		{
		}

		internal GameObject (string name, bool root)
		{
			this.name = name;
			if (root) {
				transform = AddComponent<Transform> ();
				Host.roots.Add (this);
			}
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			active = value;
			if (value && !Host.loading && activeInHierarchy)
				Host.AwakeTree (this);
		}

		public T AddComponent<T> () where T : Component
		{
			var c = (T)Activator.CreateInstance (typeof(T));
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		public T GetComponentInChildren<T> ()
		{
			T[] all = GetComponentsInChildren<T> ();
			return all.Length > 0 ? all [0] : default(T);
		}

		public T[] GetComponentsInChildren<T> ()
		{
			var found = new List<T> ();
			collect (found);
			return found.ToArray ();
		}

		void collect<T> (List<T> found)
		{
			if (!active)
				return;
			foreach (Component c in components)
				if (c is T)
					found.Add ((T)(object)c);
			foreach (Transform child in transform.children)
				child.gameObject.collect (found);
		}

		public T GetComponentInParent<T> ()
		{
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T> ();
				if (c != null)
					return c;
			}
			return default(T);
		}

		public static GameObject FindWithTag (string tag)
		{
			foreach (GameObject go in Host.All ())
				if (go.tag == tag)
					return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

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
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke (string methodName, float time)
		{
			Host.timers.Add (new Host.Timer { owner = this, method = methodName, due = Time.time + time, repeat = -1 });
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Host.timers.Add (new Host.Timer { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke ()
		{
			Host.timers.RemoveAll (t => t.owner == this && t.routine == null);
		}

		public void StartCoroutine (string methodName)
		{
			var routine = (IEnumerator)Host.Call (this, methodName);
			if (routine != null)
				Host.Step (new Host.Timer { owner = this, routine = routine });
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class Transform : Component
	{
		public Transform parent;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		/// <summary>
		/// Local and world values share one field here, so they differ from Unity for any object
		/// whose parent is moved or rotated.
		/// </summary>
		public Vector3 localPosition { get { return position; } set { position = value; } }

		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value.x, value.y, value.z); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public int GetSiblingIndex ()
		{
			return parent == null ? Host.roots.IndexOf (gameObject) : parent.children.IndexOf (this);
		}

		/// <summary>
		/// A null parent throws at p.children here, while Unity's SetParent(null) moves the object
		/// back to the scene root.
		/// </summary>
		public void SetParent (Transform p)
		{
			if (parent != null)
				parent.children.Remove (this);
			else
				Host.roots.Remove (gameObject);
			parent = p;
			p.children.Add (this);
		}

		public void Rotate (float xAngle, float yAngle, float zAngle)
		{
			rotation = rotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}

		public Vector3 InverseTransformPoint (Vector3 point)
		{
			return Quaternion.Inverse (rotation) * (point - position);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 offsetMax;
		public Vector2 offsetMin;
	}
}
