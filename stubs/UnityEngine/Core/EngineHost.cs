// Stand-in of the Unity engine: the members that only the host calls (settings, scenes, the frame, input, lookups, reset).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		// settings (kept by Reset)
		public static RuntimePlatform Platform = RuntimePlatform.WindowsPlayer;
		public static string DataPath = Path.Combine(Directory.GetCurrentDirectory(), "Assets");
		static string s_streaming, s_persistent;
		public static string StreamingAssetsPath { get { return s_streaming ?? Path.Combine(DataPath, "StreamingAssets"); } set { s_streaming = value; } }
		public static string PersistentDataPath
		{
			get { string p = s_persistent ?? Path.Combine(Path.GetTempPath(), "unity-persistent"); Directory.CreateDirectory(p); return p; }
			set { s_persistent = value; }
		}
		public static NetworkReachability InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		// what the game did
		public static bool QuitRequested;
		public static readonly List<string> OpenedUrls = new List<string>();
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static int FrameCount { get { return Engine.s_frame; } }
		public static string ActiveScene { get { return Engine.s_sceneName; } }

		static partial void OnGUIBegin();
		static partial void OnGUIEnd();
		static partial void OnReset();

		// scenes: the builder makes the scene's objects; their Awake and OnEnable come when it has returned
		public static void RegisterScene(string name, Action build) { Engine.s_scenes[name] = build; }
		public static void LoadFirstScene(string name) { Engine.LoadSceneNow(name); }

		public static void RunFrame()
		{
			float now = Engine.Now();
			Engine.s_deltaTime = Math.Max(now - Engine.s_time, 0f);
			Engine.s_time = now;
			Engine.s_frame++;
			Input.BeginFrame();
			if (Engine.s_pendingScene != null)
			{
				string scene = Engine.s_pendingScene;
				Engine.s_pendingScene = null;
				Engine.LoadSceneNow(scene);
			}
			List<MonoBehaviour> all = Engine.Behaviours();
			foreach (MonoBehaviour mb in all)
				if (Engine.Callable(mb) && !mb.m_started) { mb.m_started = true; Engine.Send(mb, "Start"); }
			Engine.RunCoroutines(0);
			DeliverJavaMessages();
			Engine.ProcessDestroys();
			foreach (MonoBehaviour mb in all) if (Engine.Callable(mb) && mb.m_started) Engine.Send(mb, "Update");
			Engine.RunInvokes();
			Engine.RunClipEvents();
			Engine.RunCoroutines(1);
			Engine.ProcessDestroys();
			foreach (MonoBehaviour mb in all) if (Engine.Callable(mb) && mb.m_started) Engine.Send(mb, "LateUpdate");
			Engine.ProcessDestroys();
			OnGUIBegin();
			foreach (MonoBehaviour mb in Engine.Behaviours()) if (Engine.Callable(mb)) Engine.Send(mb, "OnGUI");
			OnGUIEnd();
			Engine.ProcessDestroys();
			Engine.RunCoroutines(2);
			Engine.ProcessDestroys();
			Input.EndFrame();
		}
		public static void RunFrames(int count) { for (int i = 0; i < count; i++) RunFrame(); }
		// moves the game's clock forward without waiting (WaitForSeconds, Invoke and Destroy delays count from it)
		public static void SkipTime(float seconds) { Engine.s_offset += seconds; }

		// input: a press or a release shows in the next frame
		public static void KeyDown(KeyCode key) { Input.s_keys.Add(key); }
		public static void KeyUp(KeyCode key) { Input.s_keys.Remove(key); }
		public static void MouseDown(int button) { Input.s_button[button] = true; Input.s_nextDown[button] = true; }
		public static void MouseUp(int button) { Input.s_button[button] = false; Input.s_nextUp[button] = true; }
		public static Vector3 MousePosition { get { return Input.s_mousePosition; } set { Input.s_mousePosition = value; } }
		public static readonly List<Touch> Touches = new List<Touch>();
		public static void SetScreenSize(int width, int height) { Screen.s_width = width; Screen.s_height = height; }

		// lookups over the scene: "Root/child/path", active or not
		public static GameObject Find(string path) { return Engine.FindPath(path, false); }
		public static List<GameObject> AllRoots() { return Engine.Roots(); }

		// the Java side of an Android player: what Java classes' static fields hold ("class.field"), objects whose
		// calls go to a handler, and UnityPlayer.UnitySendMessage (the method of the named object's scripts gets the
		// text in the next frame)
		public static readonly Dictionary<string, object> JavaStatics = new Dictionary<string, object>();
		static readonly List<string[]> s_javaMessages = new List<string[]>();
		public static AndroidJavaObject JavaObject(string className, Action<string, object[]> onCall) { return new AndroidJavaObject(className) { m_onCall = onCall }; }
		public static void UnitySendMessage(string objectName, string method, string text) { lock (s_javaMessages) s_javaMessages.Add(new[] { objectName, method, text }); }
		static void DeliverJavaMessages()
		{
			string[][] messages;
			lock (s_javaMessages) { messages = s_javaMessages.ToArray(); s_javaMessages.Clear(); }
			foreach (string[] m in messages)
			{
				GameObject go = GameObject.Find(m[0]);
				bool sent = false;
				if (go != null)
					foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
					{
						System.Reflection.MethodInfo method = mb.GetType().GetMethod(m[1], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(string) }, null);
						if (method == null) continue;
						sent = true;
						try { method.Invoke(mb, new object[] { m[2] }); }
						catch (System.Reflection.TargetInvocationException e) { Engine.LogException(e.InnerException); }
					}
				if (!sent) Debug.LogWarning("UnitySendMessage: no object " + m[0] + " with a method " + m[1]);
			}
		}

		// destroys every object and clears the engine's state, so that a test can boot the game again
		public static void Reset()
		{
			Engine.Clear();
			Resources.Clear();
			Input.Clear();
			Touches.Clear();
			QuitRequested = false;
			OpenedUrls.Clear();
			Exceptions.Clear();
			Screen.s_width = 1360;
			Screen.s_height = 768;
			Debug.s_logger.logEnabled = true;
			JavaStatics.Clear();
			lock (s_javaMessages) s_javaMessages.Clear();
			OnReset();
		}
	}
}
