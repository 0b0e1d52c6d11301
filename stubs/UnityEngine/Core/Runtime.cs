// Stand-in of the Unity engine: Time, Screen, Input, Application, Debug and Physics, reading what the host sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return Engine.s_time; } }
		public static float deltaTime { get { return Engine.s_deltaTime; } }
		public static float realtimeSinceStartup { get { return Engine.Now(); } }
		public static int frameCount { get { return Engine.s_frame; } }
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, Landscape = 3, LandscapeRight = 4, AutoRotation = 5 }
	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

	public static class Screen
	{
		/// <summary>
		/// The screen starts at this fixed size rather than the display's, as Unity would report,
		/// and keeps it until something sets these fields or calls SetResolution.
		/// </summary>
		internal static int s_width = 1360, s_height = 768;
		public static int width { get { return s_width; } }
		public static int height { get { return s_height; } }
		public static bool fullScreen;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
		public static void SetResolution(int width, int height, bool fullscreen) { SetResolution(width, height, fullscreen, 0); }
		/// <summary>
		/// The new size shows at once and the refresh rate is ignored, whereas Unity applies a
		/// resolution switch only when the current frame has finished.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { s_width = width; s_height = height; fullScreen = fullscreen; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		Mouse0 = 323, Mouse1, Mouse2
	}
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
		internal static readonly bool[] s_button = new bool[3], s_down = new bool[3], s_up = new bool[3], s_nextDown = new bool[3], s_nextUp = new bool[3];
		internal static Vector3 s_mousePosition;
		public static bool GetKey(KeyCode key) { return s_keys.Contains(key); }
		public static bool GetMouseButton(int button) { return s_button[button]; }
		public static bool GetMouseButtonDown(int button) { return s_down[button]; }
		public static bool GetMouseButtonUp(int button) { return s_up[button]; }
		public static Vector3 mousePosition { get { return s_mousePosition; } }
		public static int touchCount { get { return EngineHost.Touches.Count; } }
		public static Touch GetTouch(int index) { return EngineHost.Touches[index]; }

		// a press or release that the host made shows for exactly one frame
		internal static void BeginFrame()
		{
			for (int i = 0; i < 3; i++) { s_down[i] = s_nextDown[i]; s_up[i] = s_nextUp[i]; s_nextDown[i] = s_nextUp[i] = false; }
		}
		internal static void EndFrame() { for (int i = 0; i < 3; i++) s_down[i] = s_up[i] = false; }
		internal static void Clear()
		{
			s_keys.Clear();
			for (int i = 0; i < 3; i++) s_button[i] = s_down[i] = s_up[i] = s_nextDown[i] = s_nextUp[i] = false;
			s_mousePosition = Vector3.zero;
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8,
		Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17, WP8Player = 21
	}
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static RuntimePlatform platform { get { return EngineHost.Platform; } }
		public static string dataPath { get { return EngineHost.DataPath; } }
		public static string streamingAssetsPath { get { return EngineHost.StreamingAssetsPath; } }
		public static string persistentDataPath { get { return EngineHost.PersistentDataPath; } }
		public static NetworkReachability internetReachability { get { return EngineHost.InternetReachability; } }
		public static bool runInBackground;
		public static int targetFrameRate = -1;
		/// <summary>
		/// Nothing is opened: the URL is only added to EngineHost.OpenedUrls and logged, unlike
		/// Unity, which hands it to the system's browser.
		/// </summary>
		public static void OpenURL(string url) { EngineHost.OpenedUrls.Add(url); Debug.Log("OpenURL: " + url); }
		/// <summary>
		/// This only raises a flag on EngineHost, and nothing here stops; unlike a Unity player,
		/// the application goes on running.
		/// </summary>
		public static void Quit() { EngineHost.QuitRequested = true; }
	}

	public interface ILogger { bool logEnabled { get; set; } }
	sealed class Logger : ILogger { public bool logEnabled { get; set; } = true; }

	// every line goes to standard output
	public static class Debug
	{
		internal static readonly ILogger s_logger = new Logger();
		public static ILogger logger { get { return s_logger; } }
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogException(Exception e) { Write("Exception: ", e); }
		static void Write(string kind, object message) { if (s_logger.logEnabled) Console.WriteLine(kind + (message == null ? "Null" : message.ToString())); }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	// no physics scene: a ray hits only the boxes of the scene's solid colliders (its ground), never the units'
	// character controllers; the other queries hit nothing
	public static class Physics
	{
		internal static List<Collider> Solids(int layerMask)
		{
			List<Collider> l = new List<Collider>();
			foreach (GameObject root in Engine.Roots())
				foreach (GameObject go in root.Subtree(false))
					foreach (Collider c in go.GetComponents<Collider>())
						if (c.enabled && !(c is CharacterController) && (layerMask & (1 << go.layer)) != 0) l.Add(c);
			return l;
		}
		static float At(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
		/// <summary>
		/// Without a mask every layer is searched, unlike Unity, whose default mask leaves out the
		/// Ignore Raycast layer.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(origin, direction, out hitInfo, maxDistance, -1); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			bool hit = false;
			foreach (Collider c in Solids(layerMask))
			{
				// the slab test: the ray enters the box at t (a ray that starts inside it does not hit it, as in Unity)
				Bounds b = c.bounds;
				float tIn = float.NegativeInfinity, tOut = float.PositiveInfinity;
				int axis = 0;
				for (int i = 0; i < 3; i++)
				{
					float o = At(origin, i), di = At(d, i), lo = At(b.min, i), hi = At(b.max, i);
					if (Mathf.Abs(di) < 1e-6f)
					{
						if (o < lo || o > hi) tOut = -1f;
						continue;
					}
					float t1 = (lo - o) / di, t2 = (hi - o) / di;
					if (Mathf.Min(t1, t2) > tIn) { tIn = Mathf.Min(t1, t2); axis = i; }
					tOut = Mathf.Min(tOut, Mathf.Max(t1, t2));
				}
				if (tIn < 0f || tIn > tOut || tIn > maxDistance || (hit && tIn >= hitInfo.distance)) continue;
				float side = At(d, axis) > 0f ? -1f : 1f;
				Vector3 n = new Vector3(axis == 0 ? side : 0f, axis == 1 ? side : 0f, axis == 2 ? side : 0f);
				hitInfo = new RaycastHit { point = origin + d * tIn, normal = n, distance = tIn, collider = c };
				hit = true;
			}
			return hit;
		}
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) { return new RaycastHit[0]; }
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = new RaycastHit(); return false; }
	}
}
