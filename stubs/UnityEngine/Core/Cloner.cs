// Stand-in of the Unity engine: Instantiate's deep copy, which serializes the original's fields into the copy as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Assembly s_engine = typeof(Object).Assembly;

		internal static Object Clone(Object original, Transform parent)
		{
			if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).m_go : null);
			if (src == null)
			{
				Object a = original.CloneAsset();
				a.name = original.name + "(Clone)";
				return a;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy;
			Engine.s_suspend++;
			try
			{
				copy = CopyTree(src, map);
				copy.name = src.name + "(Clone)";
				if (parent != null) copy.m_transform.SetParent(parent, false);
				foreach (KeyValuePair<Object, Object> kv in map)
					if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, kv.Key.GetType(), map, 0);
			}
			finally { Engine.s_suspend--; }
			if (copy.activeInHierarchy) Engine.Wake(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, false, src.m_transform.GetType());
			go.m_activeSelf = src.m_activeSelf;
			go.layer = src.layer;
			go.tag = src.tag;
			go.m_transform.CopyLocal(src.m_transform);
			map[src] = go;
			map[src.m_transform] = go.m_transform;
			foreach (Component c in src.m_comps)
				if (!(c is Transform) && !c.m_destroyed) map[c] = go.NewComponent(c.GetType());
			foreach (Transform ch in src.m_transform.m_children)
			{
				if (ch.m_destroyed) continue;
				GameObject cg = CopyTree(ch.m_go, map);
				cg.m_transform.m_parent = go.m_transform;
				go.m_transform.m_children.Add(cg.m_transform);
			}
			return go;
		}

		// engine classes copy all their state; scripts copy their public and [SerializeField] fields of a type Unity serializes
		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map, int depth)
		{
			if (from is Behaviour) ((Behaviour)to).m_enabled = ((Behaviour)from).m_enabled;
			for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				bool engine = t.Assembly == s_engine;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!engine && !((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, depth + 1));
				}
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			Object o = v as Object;
			if ((object)o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string) return v;
			// The copy gets a new empty event, so listeners set on the original don't carry over;
			// Unity's Instantiate copies an event's persistent listeners.
			if (IsUnityEvent(t)) return Activator.CreateInstance(t, true);
			if (depth > 10) return v;
			if (t.IsArray && t.GetArrayRank() == 1)
			{
				Array a = (Array)v, n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) n.Add(CopyValue(x, map, depth + 1));
				return n;
			}
			if (t.IsValueType && t.Assembly == s_engine) return v;
			if (!t.IsDefined(typeof(SerializableAttribute), false) || IsSystem(t)) return v;
			object copy = t.IsValueType ? Activator.CreateInstance(t) : New(t);
			CopyFields(v, copy, t, map, depth);
			return copy;
		}
		static object New(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
		}

		static bool IsSystem(Type t) { return t.Namespace != null && (t.Namespace == "System" || t.Namespace.StartsWith("System.")); }
		internal static bool IsUnityEvent(Type t)
		{
			for (; t != null; t = t.BaseType) if (t.FullName == "UnityEngine.Events.UnityEventBase") return true;
			return false;
		}
		// the field types that Unity's serializer writes
		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsUnityEvent(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			if (t.IsValueType && t.Assembly == s_engine) return true;
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !IsSystem(t) && !typeof(Delegate).IsAssignableFrom(t);
		}
	}
}
