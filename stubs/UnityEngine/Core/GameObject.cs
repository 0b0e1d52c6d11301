// Stand-in of the Unity engine: GameObject, an object of the scene (or of a loaded prefab) holding its components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Scene objects register with Engine when built, while asset objects skip registration and add
	/// notices. Components are made by NewComponent, which hands over the owner through
	/// Component.s_owner, and all of them, the Transform included, live in m_comps. AddComponent
	/// keeps the Transform first when it swaps it for another Transform type. Lookups pass over
	/// components marked destroyed.
	/// </summary>
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_comps = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true, m_asset, m_dontDestroy;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false, typeof(Transform)) { }
		public GameObject(string name, params Type[] components) : this(name) { foreach (Type t in components) AddComponent(t); }
		internal GameObject(string name, bool asset, Type transformType)
		{
			this.name = name;
			m_asset = asset;
			m_transform = (Transform)NewComponent(transformType);
			if (!asset) Engine.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_transform; } }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.m_parent)
					if (!t.m_go.m_activeSelf) return false;
				return true;
			}
		}
		public bool CompareTag(string t) { return tag == t; }

		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			bool was = activeInHierarchy;
			m_activeSelf = value;
			if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
		}

		internal Component NewComponent(Type t)
		{
			Component.s_owner = this;
			Component c;
			try { c = (Component)Activator.CreateInstance(t, true); }
			catch (System.Reflection.TargetInvocationException e) { throw e.InnerException; }
			finally { Component.s_owner = null; }
			c.m_go = this;
			m_comps.Add(c);
			return c;
		}

		public Component AddComponent(Type t)
		{
			if (typeof(Transform).IsAssignableFrom(t))
			{
				if (t.IsInstanceOfType(m_transform)) return m_transform;
				Transform old = m_transform;
				m_comps.Remove(old);
				m_transform = (Transform)NewComponent(t);
				m_comps.Remove(m_transform);
				m_comps.Insert(0, m_transform);
				m_transform.TakeOver(old);
				old.m_destroyed = true;
				return m_transform;
			}
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (need != null && GetComponent(need) == null) AddComponent(need);
			Component c = NewComponent(t);
			if (!m_asset) Engine.ComponentAdded(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_comps) if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in m_comps) if (!c.m_destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
			return null;
		}
		public T GetComponent<T>()
		{
			foreach (Component c in m_comps) if (!c.m_destroyed && c is T) return (T)(object)c;
			return default(T);
		}
		public T[] GetComponents<T>()
		{
			List<T> l = new List<T>();
			foreach (Component c in m_comps) if (!c.m_destroyed && c is T) l.Add((T)(object)c);
			return l.ToArray();
		}

		// depth first over this object and its children; objects that are not active are skipped unless asked for
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			foreach (GameObject go in Subtree(includeInactive))
			{
				T c = go.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> l = new List<T>();
			foreach (GameObject go in Subtree(includeInactive)) l.AddRange(go.GetComponents<T>());
			return l.ToArray();
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = m_transform; t != null; t = t.m_parent)
			{
				if (!t.m_go.activeInHierarchy) continue;
				T c = t.m_go.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		internal IEnumerable<GameObject> Subtree(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform c in m_transform.m_children.ToArray())
				if (!c.m_destroyed && (includeInactive || c.m_go.m_activeSelf))
					foreach (GameObject go in c.m_go.Subtree(includeInactive)) yield return go;
		}

		public static GameObject Find(string name) { return Engine.FindActive(name); }

		/// <summary>
		/// Unlike Unity, no MeshFilter is added, and every shape but Cube gets a MeshCollider,
		/// where Unity gives a Sphere a SphereCollider and a Capsule or Cylinder a CapsuleCollider.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			go.AddComponent(Prefab.FindType("MeshRenderer") ?? typeof(Renderer));
			go.AddComponent(Prefab.FindType(type == PrimitiveType.Cube ? "BoxCollider" : "MeshCollider") ?? typeof(Collider));
			return go;
		}
	}
}
