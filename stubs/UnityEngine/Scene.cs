// Stand-in for the Unity engine: scene objects, components and their life cycle, as src/ calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static void Destroy(Object obj)
		{
			if (obj != null)
				Engine.destroyQueue.Add(obj);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.assets.OfType<T>().ToArray();
		}

		/// <summary>
		/// Gives only the name; Unity's Object.ToString also appends the type in parentheses.
		/// </summary>
		public override string ToString()
		{
			return name;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool prefab;
		internal bool destroyed;
		// Whether OnEnable was last sent for this object's behaviours (active in the loaded scene).
		internal bool notified;

		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, false)
		{
		}

		internal GameObject(string name, bool prefab)
		{
			this.name = name;
			this.prefab = prefab;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (!prefab)
			{
				Engine.roots.Add(this);
				Engine.Refresh(this);
			}
		}

		public bool activeSelf
		{
			get { return activeSelfValue; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!activeSelfValue || destroyed)
					return false;
				Transform parent = transform.parent;
				return parent == null ? !prefab : parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value)
				return;
			activeSelfValue = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (!components.Any(c => require.type.IsInstanceOfType(c)))
					AddComponent(require.type);
			}
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			if (notified)
				Engine.Activate(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found)
		{
			if (!go.activeSelfValue)
				return;
			found.AddRange(go.components.OfType<T>());
			foreach (Transform child in go.transform.children.ToList())
				Collect(child.gameObject, found);
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(behaviour, methodName, value);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split('/');
				GameObject go = Engine.roots.FirstOrDefault(r => r.name == parts[0]);
				for (int i = 1; go != null && i < parts.Length; i++)
				{
					Transform child = go.transform.FindChild(parts[i]);
					go = child == null ? null : child.gameObject;
				}
				return go != null && go.activeInHierarchy ? go : null;
			}
			return Engine.SceneObjects().FirstOrDefault(go => go.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentValue;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent
		{
			get { return parentValue; }
			// Reparenting here leaves localPosition and localScale untouched, while Unity's parent
			// setter keeps the world position by changing them.
			set
			{
				if (parentValue != null)
					parentValue.children.Remove(this);
				else
					Engine.roots.Remove(gameObject);
				parentValue = value;
				if (value != null)
					value.children.Add(this);
				else if (!gameObject.prefab)
					Engine.roots.Add(gameObject);
				Engine.Refresh(gameObject);
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>
		/// Matches direct children by name only; Unity's Transform.Find also follows a path such as
		/// "a/b".
		/// </summary>
		public Transform FindChild(string name)
		{
			return children.FirstOrDefault(c => c.name == name);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value)
					return;
				enabledValue = value;
				MonoBehaviour behaviour = this as MonoBehaviour;
				if (behaviour != null && gameObject.notified)
				{
					if (value)
						Engine.Activate(behaviour);
					else
						Engine.Disable(behaviour);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started, enableSent;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this);
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent(Type type)
		{
			this.type = type;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}
