// Stand-in for UnityEngine's scene objects (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour): what the game's scripts call, run by Engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// As in Unity, a destroyed object equals null.
		public static bool operator == (Object a, Object b)
		{
			bool aGone = (object)a == null || a.destroyed, bGone = (object)b == null || b.destroyed;
			return aGone || bGone ? aGone && bGone : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object other) { return other is Object o && this == o; }
		public override int GetHashCode () { return base.GetHashCode (); }

		public static Object Instantiate (Object original)
		{
			// Casts to GameObject, so a component throws InvalidCastException here; Unity copies
			// the component's whole GameObject and returns the matching component.
			return Engine.Copy ((GameObject)original);
		}

		// Removed at the end of the frame.
		public static void Destroy (Object obj)
		{
			if (obj != null) {
				Engine.destroying.Add (obj);
			}
		}

		public static T[] FindObjectsOfType<T> () where T : Component
		{
			return Engine.Live<T> ().ToArray ();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool isAsset;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get; internal set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Renderer renderer { get { return GetComponent<Renderer> (); } }

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy) {
				Engine.Activate (this);
			}
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			// Only creates and attaches the component, whereas Unity runs Awake at once on an
			// active object.
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components) {
				if (c is T found) {
					return found;
				}
			}
			return default (T);
		}

		public void SendMessage (string methodName, object value = null)
		{
			Engine.Send (this, methodName, value);
		}

		public static GameObject Find (string name)
		{
			// Matches whole names only; Unity also reads a name containing '/' as a path.
			return Engine.objects.Find (o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindWithTag (string tag)
		{
			// A tag that is not defined gives null here, unlike Unity, which throws.
			return Engine.objects.Find (o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D> (); } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	/// <summary>
	/// Position, rotation and scale are composed through the parents.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// localScale is left as it was, whereas Unity also adjusts it to keep the world
				// scale.
				Vector3 world = position;
				Quaternion turn = rotation;
				if (parentTransform != null) {
					parentTransform.children.Remove (this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add (this);
				}
				position = world;
				rotation = turn;
			}
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint (localPosition); }
			set
			{
				if (parentTransform == null) {
					localPosition = value;
				} else {
					Vector3 local = Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position);
					Vector3 scale = parentTransform.lossyScale;
					localPosition = new Vector3 (local.x / scale.x, local.y / scale.y, local.z / scale.z);
				}
			}
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale); }
		}

		public Vector3 TransformPoint (Vector3 point)
		{
			return position + rotation * Vector3.Scale (lossyScale, point);
		}

		public Transform FindChild (string name)
		{
			return children.Find (child => child.name == name);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	/// <summary>
	/// Coroutines and Invoke find their method by name and end with their object.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public void StartCoroutine (string methodName, object value = null)
		{
			Engine.Begin (this, methodName, Engine.Call (this, methodName, value));
		}

		public void StopCoroutine (string methodName)
		{
			Engine.Stop (this, methodName);
		}

		public void StopAllCoroutines ()
		{
			Engine.Stop (this, null);
		}

		public void Invoke (string methodName, float time)
		{
			Engine.Later (this, methodName, Time.time + time);
		}
	}
}
