// Stand-in for the Unity engine (a host program, not rebuilt): objects, components and the
// transform, only the members that the scripts call. The frame loop that runs them is Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		public static void Destroy(Object o) => Engine.Destroy(o, 0);
		public static void Destroy(Object o, float seconds) => Engine.Destroy(o, seconds);
		public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).keep = true;

		/// <summary>
		/// Clones the whole object with its components and children; the clone is active even
		/// when the original is a prefab. Returns the clone's counterpart of original.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (original as Component)?.gameObject ?? (GameObject)original;
			var clone = source.Clone(null);
			clone.name += "(Clone)";
			clone.active = true;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			if (original is Component c) return clone.components[source.components.IndexOf(c)];
			return clone;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		/// <summary>An inactive object is a prefab: not found and not run.</summary>
		public bool active = true;
		internal bool keep;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Animation animation => GetComponent<Animation>();
		public AudioSource audio => GetComponent<AudioSource>();
		internal bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// A name containing '/' is compared whole, unlike Unity, which reads it as a path down the
		/// hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		/// <summary>
		/// An undefined tag just gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

		/// <summary>
		/// Components of inactive children are included as well, unlike Unity's default, which
		/// skips inactive objects.
		/// </summary>
		public Component[] GetComponentsInChildren(Type type)
		{
			var found = components.Where(type.IsInstanceOfType).ToList();
			foreach (var child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren(type));
			return found.ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SendMessage(string methodName)
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) Engine.Send(b, methodName);
		}

		internal GameObject Clone(Transform parent)
		{
			var clone = new GameObject(name) { tag = tag, active = active };
			clone.components = components.Select(c => c.Clone(clone)).ToList();
			clone.transform.parent = parent;
			foreach (var child in transform.children) child.gameObject.Clone(clone.transform);
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Animation animation => gameObject.animation;
		public AudioSource audio => gameObject.audio;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public Component[] GetComponentsInChildren(Type type) => gameObject.GetComponentsInChildren(type);

		internal virtual Component Clone(GameObject owner)
		{
			// Makes a shallow copy: a field pointing at another object of the original still
			// points at that object in the clone, unlike Unity, which redirects such references to
			// their clones.
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public void StartCoroutine_Auto(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public void StartCoroutine(string methodName, object value) => StartCoroutine((IEnumerator)GetType().GetMethod(methodName).Invoke(this, new[] { value }));
	}

	public class Transform : Component
	{
		/// <summary>
		/// Holds world values that a parent never moves, unlike Unity, where moving a transform
		/// carries its children with it.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
		public Vector3 forward => rotation * Vector3.forward;

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			var turn = Quaternion.Euler(xAngle, yAngle, zAngle);
			rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
		}

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		internal override Component Clone(GameObject owner)
		{
			var t = (Transform)base.Clone(owner);
			t.children = new List<Transform>();
			t.parentTransform = null;
			return t;
		}
	}
}
