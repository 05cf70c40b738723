// Plain stand-in of the UnityEngine object model the scripts call: Object, GameObject, Component,
// Behaviour, MonoBehaviour and Transform. Host.cs runs their messages.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int count;
		internal readonly int id = ++count;
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull (Object o)
		{
			return (object)o == null || o.destroyed;
		}

		public static implicit operator bool (Object o)
		{
			return !IsNull (o);
		}

		public static bool operator == (Object a, Object b)
		{
			if (IsNull (a) || IsNull (b)) {
				return IsNull (a) && IsNull (b);
			}
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Reference comparison only, unlike Unity, whose Equals treats a destroyed object as equal
		/// to null just as its == does.
		/// </summary>
		public override bool Equals (object other)
		{
			return ReferenceEquals (this, other);
		}

		public override int GetHashCode ()
		{
			return id;
		}

		public static Object Instantiate (Object original)
		{
			return Host.Clone (original, null, null);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Clone (original, position, rotation);
		}

		public static T Instantiate<T> (T original) where T : Object
		{
			return (T)Host.Clone (original, null, null);
		}

		public static void Destroy (Object obj)
		{
			Host.Destroy (obj);
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			foreach (GameObject go in Host.SceneObjects ()) {
				T found = go.GetComponent<T> ();
				if (found != null) {
					return found;
				}
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool isAsset, active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			Host.Register (this);
		}

		public Transform transform { get; private set; }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (active != value) {
				active = value;
				Host.RefreshTree (this);
			}
		}

		public T AddComponent<T> () where T : Component
		{
			T component = (T)Activator.CreateInstance (typeof(T), true);
			component.gameObject = this;
			components.Add (component);
			if (component is Behaviour) {
				Host.Refresh (component as Behaviour);
			}
			return component;
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components) {
				if (c is T && !c.destroyed) {
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public void SendMessage (string methodName)
		{
			Host.Send (this, methodName, null, false);
		}

		/// <summary>
		/// A name containing '/' is matched whole here, unlike Unity, which reads it as a path down
		/// the hierarchy.
		/// </summary>
		public static GameObject Find (string name)
		{
			foreach (GameObject go in Host.SceneObjects ()) {
				if (go.name == name) {
					return go;
				}
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag)
		{
			foreach (GameObject go in Host.SceneObjects ()) {
				if (go.tag == tag) {
					return go;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		internal bool awoken, started, isOn;

		public bool enabled {
			get { return m_Enabled; }
			set {
				if (m_Enabled != value) {
					m_Enabled = value;
					Host.Refresh (this);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke (string methodName, float time)
		{
			Host.AddInvoke (this, methodName, time, -1f);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Host.AddInvoke (this, methodName, time, repeatRate);
		}

		public void CancelInvoke ()
		{
			Host.CancelInvoke (this, null);
		}

		public void CancelInvoke (string methodName)
		{
			Host.CancelInvoke (this, methodName);
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return Host.StartCoroutine (this, routine);
		}
	}

	public class ScriptableObject : Object
	{
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localSc = Vector3.one;
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform> ();

		public Transform parent { get { return parentT; } set { SetParent (value, true); } }

		public void SetParent (Transform newParent, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parentT != null) {
				parentT.children.Remove (this);
			}
			parentT = newParent;
			if (newParent != null) {
				newParent.children.Add (this);
			}
			// Only world position and rotation are kept, unlike Unity, which with
			// worldPositionStays also adjusts localScale to keep the world scale.
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
			Host.RefreshTree (gameObject);
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

		public Quaternion localRotation { get { return localRot; } set { localRot = Normalize (value); } }

		public Vector3 localScale { get { return localSc; } set { localSc = value; } }

		public Vector3 lossyScale { get { return parentT == null ? localSc : Vector3.Scale (parentT.lossyScale, localSc); } }

		public Vector3 position {
			get { return parentT == null ? localPos : parentT.TransformPoint (localPos); }
			set { localPos = parentT == null ? value : parentT.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? Normalize (value) : Quaternion.Inverse (parentT.rotation) * Normalize (value); }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }

		public Vector3 TransformPoint (Vector3 point)
		{
			return position + rotation * Vector3.Scale (lossyScale, point);
		}

		public Vector3 InverseTransformPoint (Vector3 point)
		{
			Vector3 v = Quaternion.Inverse (rotation) * (point - position);
			Vector3 s = lossyScale;
			return new Vector3 (s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}

		/// <summary>Moves in local space, like Unity's Space.Self.</summary>
		public void Translate (Vector3 translation)
		{
			position += rotation * translation;
		}

		public void Rotate (Vector3 eulers)
		{
			localRotation = localRot * Quaternion.Euler (eulers);
		}

		public void RotateAroundLocal (Vector3 axis, float angle)
		{
			localRotation = localRot * Quaternion.AngleAxis (angle * Mathf.Rad2Deg, axis);
		}

		/// <summary>
		/// Looks only at direct children by exact name, unlike Unity, where a name with '/' walks a
		/// path of descendants.
		/// </summary>
		public Transform Find (string name)
		{
			foreach (Transform child in children) {
				if (child.name == name) {
					return child;
				}
			}
			return null;
		}

		public Transform FindChild (string name)
		{
			return Find (name);
		}

		public IEnumerator GetEnumerator ()
		{
			return new List<Transform> (children).GetEnumerator ();
		}

		static Quaternion Normalize (Quaternion q)
		{
			float m = Mathf.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return m == 0 ? Quaternion.identity : new Quaternion (q.x / m, q.y / m, q.z / m, q.w / m);
		}
	}
}
