// Stand-in for the Unity engine: objects, components, scripts and their coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>Clones the whole hierarchy into the scene and returns the clone of what was passed.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var clone = Clone(source);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.Wake();
			return original is Component component ? clone.components[source.components.IndexOf(component)] : clone;
		}

		static GameObject Clone(GameObject source)
		{
			var clone = new GameObject(source.name) { tag = source.tag };
			clone.SetActive(source.activeSelf);
			clone.components.Clear();
			foreach (var component in source.components)
			{
				var copy = (Component)component.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			clone.transform = (Transform)clone.components[0];
			clone.transform._parent = null;
			clone.transform.children = new List<Transform>();
			foreach (var child in source.transform.children)
			{
				var copy = Clone(child.gameObject).transform;
				copy._parent = clone.transform;
				clone.transform.children.Add(copy);
			}
			return clone;
		}

		/// <summary>At the end of the frame, children too.</summary>
		public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);

		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
	}

	public class GameObject : Object
	{
		public Transform transform;
		public string tag = "Untagged";
		/// <summary>host: marks a prefab's root; it and its children get no message, only their clones do.</summary>
		public bool prefab;
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, destroyed;

		/// <summary>host: a new object in the scene.</summary>
		public GameObject(string name)
		{
			this.name = name;
			components.Add(transform = new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal GameObject root => transform.parent == null ? this : transform.parent.gameObject.root;
		internal bool live => !destroyed && activeInHierarchy && !root.prefab;
		internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(child => child.gameObject.Tree()).Prepend(this);

		public void SetActive(bool value) => activeSelf = value;

		/// <summary>host. A Transform replaces the object's own, and a Graphic brings a RectTransform:
		/// add these before parenting the object.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			if (component is Transform transform) components[0] = this.transform = transform;
			else components.Add(component);
			if (component is UI.Graphic && !(this.transform is RectTransform)) AddComponent<RectTransform>();
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => Tree().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();

		public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(o => o.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
	}

	/// <summary>A script: its messages (Awake, OnEnable, Start, Update, OnDisable, OnTriggerEnter) are
	/// found by name, private or public.</summary>
	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		internal object Send(string message, params object[] args) =>
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

		public void StartCoroutine(string methodName) => Engine.Run(this, (IEnumerator)Send(methodName), methodName);
		public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine, null);

		public void StopCoroutine(string methodName)
		{
			foreach (var routine in Engine.routines.Where(r => r.owner == this && r.name == methodName)) routine.done = true;
		}

		public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, time));

		IEnumerator Later(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Send(methodName);
		}

		public static void print(object message) => Debug.Log(message);
	}

	/// <summary>Resumes the coroutine once this much scaled time has passed.</summary>
	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class HideInInspector : Attribute { }
}
