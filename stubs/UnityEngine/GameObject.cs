// Stand-in for the Unity engine's GameObject: name, tag, layer, activation, components (their
// serializable class fields made, as Unity's serializer does), Find (active objects only),
// FindGameObjectsWithTag and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public Transform transform { get; }
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool active)
		{
			this.name = name;
			this.active = active;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal void SetActiveQuietly(bool value) { active = value; }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.RefreshTree(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found && !c.destroyed) return found;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(transform, found, includeInactive);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found, bool includeInactive)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy) return;
			foreach (Component c in t.gameObject.components)
				if (c is T item) found.Add(item);
			for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), found, includeInactive);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = Attach(type);
			if (c is MonoBehaviour mb) Engine.Refresh(mb);
			return c;
		}

		internal Component Attach(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(required.type) == null) AddComponent(required.type);
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			// Unity's serializer leaves no serializable class field (a UnityEvent, say) null.
			foreach (FieldInfo f in SerializedFields(type))
				if (f.GetValue(c) == null && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && f.FieldType.Assembly != typeof(object).Assembly
					&& !typeof(Object).IsAssignableFrom(f.FieldType) && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
					f.SetValue(c, Activator.CreateInstance(f.FieldType));
			components.Add(c);
			if (c is MonoBehaviour mb) Engine.behaviours.Add(mb);
			return c;
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
				{
					if (!(c is MonoBehaviour)) continue;
					MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					if (m == null) continue;
					received = true;
					Engine.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
				}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Names are matched whole against each object, so a path such as "Parent/Child" finds
		/// nothing in this stub, whereas Unity's GameObject.Find follows such paths down the
		/// hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		/// <summary>
		/// A tag that was never defined gives an empty array in this stub, unlike Unity, which
		/// throws a UnityException for an undefined tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var found = new List<GameObject>();
			foreach (GameObject go in Engine.objects)
				if (go.tag == tag && go.activeInHierarchy) found.Add(go);
			return found.ToArray();
		}
	}
}
