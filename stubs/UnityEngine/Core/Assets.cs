// Stand-in of the Unity engine: plain-text prefabs, Resources, AssetBundle and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	// A prefab is plain text: one line per object, "path: Comp, Comp" ("." is the root, "-" before the path: starts inactive, "#" comments;
	// "Comp(Field=Value Field=Value)" sets inspector values of the component's fields, "Field=@path" a reference).
	public static class Prefab
	{
		static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

		// a component class by its name (or full name), in any loaded assembly; the project's own classes first
		public static Type FindType(string name)
		{
			Type found;
			if (s_types.TryGetValue(name, out found) && found != null) return found;
			foreach (Assembly a in System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(Component).Assembly).Assemblies)
			{
				Type[] types;
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
				{
					if (t == null || !typeof(Component).IsAssignableFrom(t) || t.IsAbstract || (t.Name != name && t.FullName != name)) continue;
					if (found == null || (found.Namespace != null && t.Namespace == null)) found = t;
				}
			}
			s_types[name] = found;
			return found;
		}

		public static GameObject Parse(string text, string name)
		{
			List<KeyValuePair<string, string[]>> lines = new List<KeyValuePair<string, string[]>>();
			HashSet<string> inactive = new HashSet<string>(), rects = new HashSet<string>();
			foreach (string raw in text.Split('\n'))
			{
				string l = raw;
				int h = l.IndexOf('#');
				if (h >= 0) l = l.Substring(0, h);
				l = l.Trim();
				if (l.Length == 0) continue;
				bool off = l.StartsWith("-");
				if (off) l = l.Substring(1).Trim();
				int c = l.IndexOf(':');
				string path = (c < 0 ? l : l.Substring(0, c)).Trim().Trim('/');
				if (path == "" || path == "./") path = ".";
				string[] comps = c < 0 ? new string[0] : l.Substring(c + 1).Split(',');
				for (int i = 0; i < comps.Length; i++) comps[i] = comps[i].Trim();
				if (off) inactive.Add(path);
				if (Array.IndexOf(comps, "RectTransform") >= 0) rects.Add(path);
				lines.Add(new KeyValuePair<string, string[]>(path, comps));
			}
			Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
			GameObject root = new GameObject(name, true, rects.Contains(".") ? typeof(RectTransform) : typeof(Transform));
			made["."] = root;
			foreach (KeyValuePair<string, string[]> line in lines)
			{
				GameObject go = Get(line.Key, made, rects);
				foreach (string comp in line.Value)
				{
					if (comp.Length == 0 || comp == "Transform" || comp == "RectTransform" || comp == "GameObject") continue;
					// "Comp(Field=Value Field=Value)": the inspector values of a component's fields
					int b = comp.IndexOf('(');
					Type t = FindType(b < 0 ? comp : comp.Substring(0, b).Trim());
					if (t == null) Debug.LogError("The prefab " + name + " names a component that no class is: " + comp);
					else SetFields(go.AddComponent(t), b < 0 ? "" : comp.Substring(b + 1).TrimEnd(')'), made, rects);
				}
			}
			foreach (string p in inactive) made[p].m_activeSelf = false;
			return root;
		}

		static void SetFields(Component c, string fields, Dictionary<string, GameObject> made, HashSet<string> rects)
		{
			foreach (string f in fields.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = f.Split('=');
				FieldInfo fi = c.GetType().GetField(kv[0], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (fi == null) { Debug.LogError(c.GetType().Name + " has no field " + kv[0]); continue; }
				// "Field=@path": the object at that path of the prefab (a line above it), or its component of the field's type
				if (kv[1].StartsWith("@")) { GameObject r = Get(kv[1].Substring(1), made, rects); fi.SetValue(c, fi.FieldType == typeof(GameObject) ? (object)r : r.GetComponent(fi.FieldType)); continue; }
				fi.SetValue(c, fi.FieldType.IsEnum ? Enum.Parse(fi.FieldType, kv[1]) : Convert.ChangeType(kv[1], fi.FieldType, System.Globalization.CultureInfo.InvariantCulture));
			}
		}

		static GameObject Get(string path, Dictionary<string, GameObject> made, HashSet<string> rects)
		{
			GameObject go;
			if (made.TryGetValue(path, out go)) return go;
			int i = path.LastIndexOf('/');
			GameObject parent = Get(i < 0 ? "." : path.Substring(0, i), made, rects);
			bool rect = rects.Contains(path) || parent.m_transform is RectTransform;
			go = new GameObject(path.Substring(i + 1), true, rect ? typeof(RectTransform) : typeof(Transform));
			go.m_transform.m_parent = parent.m_transform;
			parent.m_transform.m_children.Add(go.m_transform);
			made[path] = go;
			return go;
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

		// untyped: a prefab; under Ui/Image/ (art only, GameRes.Load_UIImage) the texture that Unity would give
		public static Object Load(string path) { return LoadPrefab(path) ?? (path.StartsWith("Ui/Image/") ? Placeholder(typeof(Texture2D), path) : null); }
		public static T Load<T>(string path) where T : Object
		{
			Type t = typeof(T);
			if (t == typeof(Object) || t == typeof(GameObject)) return LoadPrefab(path) as T;
			if (typeof(Component).IsAssignableFrom(t))
			{
				GameObject g = LoadPrefab(path) as GameObject;
				return g == null ? null : g.GetComponent<T>();
			}
			// A non-prefab type gets a blank object named after the asset even when no such asset
			// exists, where Unity's Resources.Load returns null for a missing path.
			return (T)Placeholder(t, path);
		}
		public static T[] LoadAll<T>(string path) where T : Object
		{
			Type t = typeof(T);
			// For art types this stub always gives one blank object for the path, where Unity's
			// LoadAll returns every asset of that type in the folder, or an empty array when there
			// is none.
			if (t != typeof(Object) && t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) return new T[] { (T)Placeholder(t, path) };
			List<T> l = new List<T>();
			string dir = Resolve(path);
			if (dir != null && Directory.Exists(dir))
			{
				List<string> files = new List<string>(Directory.GetFiles(dir, "*.prefab", SearchOption.AllDirectories));
				files.Sort(StringComparer.Ordinal);
				foreach (string f in files)
				{
					string rel = Path.GetRelativePath(Path.Combine(EngineHost.DataPath, "Resources"), f);
					T o = Load<T>(rel.Substring(0, rel.Length - ".prefab".Length).Replace('\\', '/'));
					if (o != null) l.Add(o);
				}
			}
			else
			{
				T o = Load<T>(path);
				if (o != null) l.Add(o);
			}
			return l.ToArray();
		}
		/// <summary>
		/// Nothing is unloaded and the operation is already done when it returns; Unity unloads
		/// unreferenced assets in the background.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_done = true }; }

		static Object LoadPrefab(string path)
		{
			Object o;
			if (s_cache.TryGetValue(path, out o) && Object.Alive(o)) return o;
			string file = Resolve(path + ".prefab");
			if (file == null || !File.Exists(file)) return null;
			o = Prefab.Parse(File.ReadAllText(file), Path.GetFileName(path));
			s_cache[path] = o;
			return o;
		}
		// art has no file here: a blank object of the asked type, named after the asset
		static Object Placeholder(Type t, string path)
		{
			string key = t.FullName + ":" + path;
			Object o;
			if (s_cache.TryGetValue(key, out o) && Object.Alive(o)) return o;
			o = (Object)Activator.CreateInstance(t, true);
			o.name = Path.GetFileName(path);
			s_cache[key] = o;
			return o;
		}
		// Resources paths ignore case, as in Unity
		static string Resolve(string path)
		{
			string cur = Path.Combine(EngineHost.DataPath, "Resources");
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0) continue;
				string next = Path.Combine(cur, part);
				if (!File.Exists(next) && !Directory.Exists(next))
				{
					if (!Directory.Exists(cur)) return null;
					next = null;
					foreach (string e in Directory.GetFileSystemEntries(cur))
						if (string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase)) { next = e; break; }
					if (next == null) return null;
				}
				cur = next;
			}
			return cur;
		}
		internal static void Clear()
		{
			foreach (Object o in s_cache.Values) Engine.DestroyNow(o);
			s_cache.Clear();
		}
	}

	// an asset bundle file is a plain-text prefab whose root is the bundle's main asset
	public class AssetBundle : Object
	{
		GameObject m_main;

		public static AssetBundleCreateRequest LoadFromFileAsync(string path)
		{
			AssetBundleCreateRequest r = new AssetBundleCreateRequest();
			// The bundle is read before this returns, so the request is already done; Unity loads
			// it in the background.
			r.assetBundle = LoadFromFile(path);
			r.m_done = true;
			return r;
		}
		public static AssetBundle LoadFromFile(string path)
		{
			if (!File.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
			return FromText(File.ReadAllText(path), Path.GetFileNameWithoutExtension(path));
		}
		internal static AssetBundle FromText(string text, string name)
		{
			AssetBundle b = new AssetBundle();
			b.name = name;
			b.m_main = Prefab.Parse(text, name);
			return b;
		}
		public Object mainAsset { get { return m_main; } }
		/// <summary>
		/// The name is ignored and the main asset always comes back; Unity returns the asset of
		/// that name in the bundle, or null when it has none.
		/// </summary>
		public Object LoadAsset(string name) { return m_main; }
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) Engine.DestroyNow(m_main);
			m_destroyed = true;
		}
	}

	// file paths and file:// URLs are read at once; http:// is fetched in the background and isDone turns true when it has come
	public class WWW : IDisposable
	{
		static readonly HttpClient s_http = new HttpClient(new HttpClientHandler { UseProxy = false });
		readonly string m_url;
		volatile bool m_done;
		byte[] m_bytes = new byte[0];
		string m_error;
		AssetBundle m_bundle;

		public WWW(string url)
		{
			m_url = url;
			if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
			{
				Task.Run(async () =>
				{
					try
					{
						using (HttpResponseMessage r = await s_http.GetAsync(url))
						{
							m_bytes = await r.Content.ReadAsByteArrayAsync();
							if (!r.IsSuccessStatusCode) m_error = (int)r.StatusCode + " " + r.ReasonPhrase;
						}
					}
					catch (Exception e) { m_error = e.InnerException != null ? e.InnerException.Message : e.Message; }
					m_done = true;
				});
				return;
			}
			string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? Uri.UnescapeDataString(url.Substring(7)) : url;
			int q = path.IndexOf('?');
			if (q >= 0) path = path.Substring(0, q);
			try { m_bytes = File.ReadAllBytes(path); }
			catch (Exception) { m_error = "Couldn't open file " + path; }
			m_done = true;
		}

		public string url { get { return m_url; } }
		public bool isDone { get { return m_done; } }
		/// <summary>
		/// Only 0 or 1 here; Unity's WWW reports the fraction downloaded while the request runs.
		/// </summary>
		public float progress { get { return m_done ? 1f : 0f; } }
		public string error { get { return m_done ? m_error : null; } }
		public byte[] bytes { get { return m_done ? m_bytes : new byte[0]; } }
		public string text
		{
			get
			{
				byte[] b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}
		public AssetBundle assetBundle
		{
			get
			{
				if (m_bundle == null && m_done && m_error == null)
				{
					string p = m_url;
					int q = p.IndexOf('?');
					m_bundle = AssetBundle.FromText(text, Path.GetFileNameWithoutExtension(q >= 0 ? p.Substring(0, q) : p));
				}
				return m_bundle;
			}
		}
		/// <summary>
		/// Empty in this stub, so a running download goes on; Unity's Dispose aborts a request that
		/// is still in progress.
		/// </summary>
		public void Dispose() { }
	}
}
