// Stand-in of the Unity engine: the player loop's machinery (objects of the scene, messages, coroutines, Invoke, Destroy, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		internal static int s_suspend;
		internal static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		internal static string s_pendingScene, s_sceneName = "";
		internal static readonly Stopwatch s_clock = Stopwatch.StartNew();
		internal static float s_offset, s_time, s_deltaTime;
		internal static int s_frame, s_tick;
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
		sealed class Invocation { public MonoBehaviour owner; public string method; public float time; }
		static readonly List<Invocation> s_invokes = new List<Invocation>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		internal static float Now() { return (float)s_clock.Elapsed.TotalSeconds + s_offset; }
		internal static void Register(GameObject go) { s_objects.Add(go); }

		internal static List<GameObject> Roots()
		{
			List<GameObject> l = new List<GameObject>();
			foreach (GameObject go in s_objects) if (go.m_transform.m_parent == null) l.Add(go);
			return l;
		}
		internal static int RootIndex(Transform t) { return Roots().IndexOf(t.m_go); }

		// ---- messages, called by name whatever their access, as Unity does
		internal static MethodInfo Method(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo m;
			if (s_methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			s_methods[key] = m;
			return m;
		}
		internal static void Send(MonoBehaviour mb, string msg)
		{
			MethodInfo m = Method(mb.GetType(), msg);
			if (m == null) return;
			try
			{
				IEnumerator e = m.Invoke(mb, null) as IEnumerator;
				if (e != null) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); }
		}
		internal static void LogException(Exception e)
		{
			EngineHost.Exceptions.Add(e);
			Debug.LogException(e);
		}

		// ---- activation: Awake and OnEnable when an object becomes active in the scene, OnDisable when it stops being
		internal static void ActiveChanged(GameObject go, bool active)
		{
			if (go.m_asset) return;
			if (active)   // shown again: the clips start over (Animator.m_ClipEvent)
				foreach (GameObject o in go.Subtree(false))
					foreach (Component c in o.m_comps) if (c is Animator) ((Animator)c).m_ClipStart = -1f;
			if (active) Wake(go); else Sleep(go);
		}
		internal static void Wake(GameObject go)
		{
			if (s_suspend > 0 || go.m_asset || go.m_destroyed) return;
			foreach (GameObject o in new List<GameObject>(go.Subtree(false)))
				foreach (Component c in o.m_comps.ToArray())
					if (c is MonoBehaviour) WakeOne((MonoBehaviour)c);
		}
		static void WakeOne(MonoBehaviour mb)
		{
			if (mb.m_destroyed || !mb.m_go.activeInHierarchy) return;
			if (!mb.m_awoken) { mb.m_awoken = true; Send(mb, "Awake"); }
			if (!mb.m_destroyed && mb.m_enabled && !mb.m_onEnabled && mb.m_go.activeInHierarchy) { mb.m_onEnabled = true; Send(mb, "OnEnable"); }
		}
		static void Sleep(GameObject go)
		{
			foreach (GameObject o in new List<GameObject>(go.Subtree(true)))
				foreach (Component c in o.m_comps.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null) continue;
					StopCoroutines(mb);
					if (mb.m_onEnabled) { mb.m_onEnabled = false; Send(mb, "OnDisable"); }
				}
		}
		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour && s_suspend == 0) WakeOne((MonoBehaviour)c);
		}
		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.m_go == null || mb.m_go.m_asset) return;
			if (mb.m_enabled) { if (s_suspend == 0) WakeOne(mb); }
			else if (mb.m_onEnabled) { mb.m_onEnabled = false; Send(mb, "OnDisable"); }
		}

		// the behaviours that the frame calls, in the order of the hierarchy
		internal static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> l = new List<MonoBehaviour>();
			foreach (GameObject root in Roots())
				foreach (GameObject go in root.Subtree(false))
					foreach (Component c in go.m_comps)
						if (c is MonoBehaviour && !c.m_destroyed) l.Add((MonoBehaviour)c);
			return l;
		}
		internal static bool Callable(MonoBehaviour mb) { return !mb.m_destroyed && mb.m_enabled && mb.m_awoken && mb.m_go.activeInHierarchy; }

		// ---- destruction
		internal static void QueueDestroy(Object o, float t) { s_destroys.Add(new KeyValuePair<Object, float>(o, s_time + t)); }
		internal static void ProcessDestroys()
		{
			for (int i = 0; i < s_destroys.Count; i++)
			{
				if (s_destroys[i].Value > s_time) continue;
				Object o = s_destroys[i].Key;
				s_destroys.RemoveAt(i--);
				DestroyNow(o);
			}
		}
		internal static void DestroyNow(Object o)
		{
			if (!Object.Alive(o)) return;
			GameObject go = o as GameObject;
			if (o is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
			if (go == null && o is Component)
			{
				Component c = (Component)o;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !c.m_go.m_asset)
				{
					StopCoroutines(mb);
					if (mb.m_onEnabled) { mb.m_onEnabled = false; Send(mb, "OnDisable"); }
					if (mb.m_awoken) Send(mb, "OnDestroy");
				}
				c.m_destroyed = true;
				c.m_go.m_comps.Remove(c);
				return;
			}
			if (go == null) { o.m_destroyed = true; return; }
			List<GameObject> all = new List<GameObject>(go.Subtree(true));
			if (!go.m_asset)
			{
				Sleep(go);
				foreach (GameObject g in all)
					foreach (Component c in g.m_comps.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).m_awoken && !c.m_destroyed) Send((MonoBehaviour)c, "OnDestroy");
			}
			if (go.m_transform.m_parent != null) go.m_transform.m_parent.m_children.Remove(go.m_transform);
			go.m_transform.m_parent = null;
			foreach (GameObject g in all)
			{
				g.m_destroyed = true;
				foreach (Component c in g.m_comps) c.m_destroyed = true;
				s_objects.Remove(g);
			}
		}

		// ---- coroutines: a phase resumes those that wait for it; 0 = fixed update, 1 = after Update, 2 = end of frame
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { m_owner = owner, m_routine = routine };
			if (routine == null) { c.m_done = true; return c; }
			if (owner.m_go == null || !owner.m_go.activeInHierarchy || owner.m_go.m_asset)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				c.m_done = true;
				return c;
			}
			s_coroutines.Add(c);
			Step(c);
			return c;
		}
		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.m_routine.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (c.m_done) return;
			if (!more) { Finish(c); return; }
			object y = c.m_routine.Current;
			c.m_frame = s_frame;
			c.m_tick = s_tick;
			c.m_wait = y;
			if (y is WaitForSeconds) c.m_until = s_time + ((WaitForSeconds)y).m_seconds;
			else if (y is IEnumerator) c.m_wait = StartCoroutine(c.m_owner, (IEnumerator)y);
			if (c.m_wait is Coroutine && ((Coroutine)c.m_wait).m_done) c.m_wait = null;
		}
		static void Finish(Coroutine c)
		{
			c.m_done = true;
			s_coroutines.Remove(c);
			foreach (Coroutine p in s_coroutines.ToArray())
				if (ReferenceEquals(p.m_wait, c) && !p.m_done) Step(p);
		}
		internal static void RunCoroutines(int phase)
		{
			s_tick++;
			foreach (Coroutine c in s_coroutines.ToArray())
			{
				if (c.m_done) continue;
				if (!Object.Alive(c.m_owner)) { c.m_done = true; s_coroutines.Remove(c); continue; }
				if (c.m_tick < s_tick && Ready(c, phase)) Step(c);
			}
		}
		static bool Ready(Coroutine c, int phase)
		{
			object y = c.m_wait;
			// The frame runs phase 0 once, so such a coroutine resumes once per frame; Unity
			// resumes it after each physics step, which can be none or several in one frame.
			if (y is WaitForFixedUpdate) return phase == 0;
			if (y is WaitForEndOfFrame) return phase == 2;
			if (phase != 1) return false;
			if (y is WaitForSeconds) return s_time >= c.m_until && c.m_frame < s_frame;
			if (y is WWW) return ((WWW)y).isDone;
			if (y is AsyncOperation) return ((AsyncOperation)y).isDone;
			if (y is Coroutine) return ((Coroutine)y).m_done;
			return c.m_frame < s_frame;
		}
		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_coroutines.ToArray())
				if (ReferenceEquals(c.m_owner, owner)) { c.m_done = true; s_coroutines.Remove(c); }
		}

		// ---- Invoke
		internal static void Invoke(MonoBehaviour owner, string method, float time)
		{
			s_invokes.Add(new Invocation { owner = owner, method = method, time = s_time + time });
		}
		// animation clip events (Animator.m_ClipEvent): the clock starts when the object shows (or the animator is
		// enabled, plays a state, or m_ClipWhile's parameter enters its values) and stops when it hides
		internal static void RunClipEvents()
		{
			foreach (GameObject root in Roots())
				foreach (GameObject go in new List<GameObject>(root.Subtree(true)))
					foreach (Component c in go.m_comps.ToArray())
					{
						Animator a = c as Animator;
						if (a == null || string.IsNullOrEmpty(a.m_ClipEvent)) continue;
						if (!go.activeInHierarchy || !a.enabled || !a.ClipPlays()) { a.m_ClipStart = -1f; continue; }
						if (a.m_ClipStart < 0f) { a.m_ClipStart = s_time; continue; }
						if (float.IsNaN(a.m_ClipStart) || s_time - a.m_ClipStart < a.m_ClipEventTime) continue;
						a.m_ClipStart = float.NaN;   // once for each showing
						foreach (Component m in go.m_comps.ToArray())
							if (m is MonoBehaviour && Callable((MonoBehaviour)m)) Send((MonoBehaviour)m, a.m_ClipEvent);
					}
		}

		internal static void RunInvokes()
		{
			foreach (Invocation i in s_invokes.ToArray())
			{
				if (i.time > s_time) continue;
				s_invokes.Remove(i);
				if (!Object.Alive(i.owner)) continue;
				if (Method(i.owner.GetType(), i.method) == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
				else Send(i.owner, i.method);
			}
		}

		// ---- scenes
		internal static void LoadSceneNow(string name)
		{
			Action build;
			if (!s_scenes.TryGetValue(name, out build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"); return; }
			foreach (GameObject root in Roots()) if (!root.m_dontDestroy) DestroyNow(root);
			s_sceneName = name;
			s_suspend++;
			try { build(); }
			catch (Exception e) { LogException(e); }
			finally { s_suspend--; }
			foreach (GameObject root in Roots()) Wake(root);
		}

		// GameObject.Find: a path from a root, or a name anywhere; active objects only
		internal static GameObject FindActive(string name)
		{
			if (name.Contains("/")) return FindPath(name, true);
			foreach (GameObject root in Roots())
				foreach (GameObject g in root.Subtree(false))
					if (g.name == name) return g;
			return null;
		}
		internal static GameObject FindPath(string path, bool activeOnly)
		{
			string p = path.TrimStart('/');
			int i = p.IndexOf('/');
			string first = i < 0 ? p : p.Substring(0, i);
			foreach (GameObject root in Roots())
			{
				if (root.name != first) continue;
				Transform t = i < 0 ? root.m_transform : root.m_transform.Find(p.Substring(i + 1));
				if (t != null && (!activeOnly || t.m_go.activeInHierarchy)) return t.m_go;
			}
			return null;
		}

		internal static void Clear()
		{
			foreach (GameObject root in Roots()) DestroyNow(root);
			s_objects.Clear();
			s_coroutines.Clear();
			s_destroys.Clear();
			s_invokes.Clear();
			s_scenes.Clear();
			s_pendingScene = null;
			s_sceneName = "";
			s_suspend = 0;
			s_offset = s_time = s_deltaTime = 0f;
			s_frame = 0;
			s_clock.Restart();
		}
	}
}
