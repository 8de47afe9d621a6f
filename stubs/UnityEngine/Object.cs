// Stand-in for the game engine's object model: objects, game objects, components and the transform tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// No equality operator is defined, so a destroyed object is still not null, unlike Unity,
	/// where it compares equal to null.
	/// </summary>
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static void Destroy(Object obj) { EngineHost.QueueDestroy(obj); }

		public static T FindObjectOfType<T>() where T : Object
		{
			return EngineHost.objects.Where(o => o.activeInHierarchy)
				.SelectMany(o => o.components).OfType<T>().FirstOrDefault();
		}

		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			EngineHost.objects.Add(this);
			AddComponent<Transform>();
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			transform.HierarchyChanged(was);
		}

		public T AddComponent<T>() where T : Component
		{
			var component = (T)Activator.CreateInstance(typeof(T), true);
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			if (activeInHierarchy && component is MonoBehaviour behaviour)
				EngineHost.Activate(behaviour);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			if (includeInactive || activeInHierarchy)
			{
				found.AddRange(components.OfType<T>());
				foreach (Transform child in transform.children)
					found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
			}
			return found.ToArray();
		}

		/// <summary>Calls the named method, private too, on every behaviour of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A name nothing answers to passes silently, unlike Unity, which by default logs an
			// error.
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				EngineHost.Call(behaviour, methodName, value, true);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 position
		{
			// Parent position plus local position, without the rotation and scale Unity applies.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }

		/// <summary>
		/// The local position stays, so the world position moves, unlike Unity's default, which
		/// keeps the world position.
		/// </summary>
		public void SetParent(Transform newParent)
		{
			bool was = gameObject.activeInHierarchy;
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add(this);
			HierarchyChanged(was);
		}

		internal void HierarchyChanged(bool wasActive)
		{
			bool isActive = gameObject.activeInHierarchy;
			if (wasActive == isActive)
				return;
			foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
			{
				if (isActive)
					EngineHost.Activate(behaviour);
				else
					EngineHost.Deactivate(behaviour);
			}
			foreach (Transform child in children.ToList())
				if (child.gameObject.activeSelf)
					child.HierarchyChanged(wasActive);
		}
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (this is MonoBehaviour behaviour && behaviour.awoken && gameObject.activeInHierarchy)
					EngineHost.Call(behaviour, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
