// Stand-in of the Unity engine: rendering, animation, audio and physics components that keep their fields and do nothing visible.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public interface ICanvasRaycastFilter { bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera); }

	public struct AnimatorStateInfo
	{
		internal int m_Hash;
		internal float m_NormalizedTime;
		public float normalizedTime { get { return m_NormalizedTime; } }
		public int shortNameHash { get { return m_Hash; } }
		public bool IsName(string name) { return Animator.StringToHash(name) == m_Hash || Animator.StringToHash("Base Layer." + name) == m_Hash; }
	}

	// Unity's StateMachineBehaviour is a ScriptableObject that the animator controller asset carries
	public abstract class StateMachineBehaviour : Object
	{
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
		readonly Dictionary<int, int> m_Ints = new Dictionary<int, int>();
		readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
		int m_State;
		float m_StateStart;
		public float speed = 1f;
		// the event of the clip the object plays when shown, from the prefab (Animator(m_ClipEvent=Method
		// m_ClipEventTime=0.5)): sent once to the object's behaviours that long after it became active
		public string m_ClipEvent;
		public float m_ClipEventTime;
		internal float m_ClipStart = -1f;
		// the clip of the states an integer or bool parameter leads to (m_ClipWhile=State:1|3, IsClose:true): its
		// clock runs only while the parameter holds one of those values, so setting it there plays the clip
		public string m_ClipWhile;
		internal bool ClipPlays()
		{
			if (string.IsNullOrEmpty(m_ClipWhile)) return true;
			string[] p = m_ClipWhile.Split(':');
			int v, h = StringToHash(p[0]); bool b;
			string now = m_Bools.TryGetValue(h, out b) ? (b ? "true" : "false") : (m_Ints.TryGetValue(h, out v) ? v : 0).ToString();
			return Array.IndexOf(p[1].Split('|'), now) >= 0;
		}

		// Unity hashes names with CRC-32
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
			}
			return (int)~crc;
		}

		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
		public void SetBool(int id, bool value) { m_Bools[id] = value; }
		public bool GetBool(string name) { bool b; return m_Bools.TryGetValue(StringToHash(name), out b) && b; }
		public void SetFloat(int id, float value) { m_Floats[id] = value; }
		public void SetInteger(string name, int value) { SetInteger(StringToHash(name), value); }
		public void SetInteger(int id, int value) { m_Ints[id] = value; }
		// no controller consumes the trigger here, so it stays set
		public void SetTrigger(string name) { m_Bools[StringToHash(name)] = true; }
		public void Play(int stateNameHash) { m_State = stateNameHash; m_StateStart = Time.time; m_ClipStart = -1f; }
		// with no clips the current state counts one loop a second, scaled by speed
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { m_Hash = m_State, m_NormalizedTime = (Time.time - m_StateStart) * speed };
		}
	}

	public class AudioSource : Behaviour
	{
		bool m_Playing;
		public AudioClip clip;
		public bool loop, mute, playOnAwake = true;
		[SerializeField] float m_Volume = 1f;

		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public bool isPlaying { get { return m_Playing; } }
		public void Play() { m_Playing = clip != null; }
		public void Stop() { m_Playing = false; }
	}

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public class Camera : Behaviour
	{
		static readonly List<Camera> s_All = new List<Camera>();
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
		public int cullingMask = -1;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public RenderTexture targetTexture;

		public Camera() { s_All.Add(this); }

		// the first enabled camera tagged MainCamera, else the first enabled camera
		public static Camera main
		{
			get
			{
				s_All.RemoveAll(c => c == null);
				Camera first = null;
				foreach (Camera c in s_All)
				{
					if (c.m_go.m_asset || !c.isActiveAndEnabled) continue;
					if (c.m_go.tag == "MainCamera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}

		public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		float TanHalfFov { get { return MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		// a perspective camera looking down its transform's forward axis; z is the distance in front of it
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = TanHalfFov * p.z, w = h * pixelWidth / pixelHeight;
			Vector3 local = new Vector3((p.x / pixelWidth * 2f - 1f) * w, (p.y / pixelHeight * 2f - 1f) * h, p.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = TanHalfFov * local.z, w = h * pixelWidth / pixelHeight;
			if (local.z == 0f) return new Vector3(pixelWidth * 0.5f, pixelHeight * 0.5f, 0f);
			return new Vector3((local.x / w + 1f) * 0.5f * pixelWidth, (local.y / h + 1f) * 0.5f * pixelHeight, local.z);
		}
		// camera space looks down -z, as in OpenGL
		public Matrix4x4 cameraToWorldMatrix { get { return Matrix4x4.TRS(transform.position, transform.rotation, new Vector3(1f, 1f, -1f)); } }
	}

	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public Camera worldCamera;
		public int sortingOrder;
	}

	public class CanvasGroup : Behaviour
	{
		[SerializeField] float m_Alpha = 1f;
		public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
	}

	public class Light : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
		public float intensity = 1f;
	}

	public class LensFlare : Behaviour { public float brightness = 1f; }
	public class Projector : Behaviour { public float farClipPlane = 100f; }

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class Renderer : Component
	{
		[SerializeField] Material m_Material;
		[NonSerialized] bool m_Instanced;
		public bool enabled = true;

		public Material sharedMaterial { get { return m_Material; } set { m_Material = value; m_Instanced = false; } }
		// the first use of .material gives this renderer a copy of its own, as in Unity
		public Material material
		{
			get
			{
				if (!m_Instanced && m_Material != null) { m_Material = new Material(m_Material); m_Instanced = true; }
				return m_Material;
			}
			set { m_Material = value; m_Instanced = true; }
		}
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones = new Transform[0];
		public Transform rootBone;
		public Mesh sharedMesh;
	}

	public sealed class ParticleEmitter : Component
	{
		public float maxEmission = 10f, minEmission = 10f, maxEnergy = 3f, minEnergy = 3f, maxSize = 0.1f, minSize = 0.1f;
		public Vector3 rndVelocity, worldVelocity;
	}

	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

	public class Collider : Component
	{
		public bool enabled = true;
		// a unit box scaled by the transform (the stand-in holds no meshes)
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}
	}

	public class CharacterController : Collider
	{
		public float height = 2f, radius = 0.5f;
		// the move goes all the way, except that a fall stops on the top of the highest solid collider under
		// the controller (the scene's ground; Physics.Solids), which is a collision below
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 from = transform.position, to = from + motion;
			CollisionFlags flags = CollisionFlags.None;
			if (motion.y < 0f)
				foreach (Collider c in Physics.Solids(-1))
				{
					Bounds b = c.bounds;
					if (to.x < b.min.x || to.x > b.max.x || to.z < b.min.z || to.z > b.max.z || b.max.y > from.y + 0.01f || b.max.y < to.y) continue;
					to.y = b.max.y;
					flags = CollisionFlags.CollidedBelow;
				}
			transform.position = to;
			return flags;
		}
	}

	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1f;
		// a force acts for one physics step of 0.02 s; no simulation moves the body here
		public void AddForce(Vector2 force) { velocity = velocity + force * (0.02f / mass); }
	}

	public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

	public sealed class RenderSettings : Object
	{
		public static bool fog;
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1f), ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static float fogDensity = 0.01f, fogStartDistance, fogEndDistance = 300f;
		public static Material skybox;
	}

	public sealed class QualitySettings : Object
	{
		static int s_Level;
		public static void SetQualityLevel(int index) { s_Level = index; }
		public static int GetQualityLevel() { return s_Level; }
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
	public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

	public class Handheld
	{
		// no movie player here: the movie is over at once
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) { return true; }
	}

	// no Java virtual machine here: a static field reads as the object that EngineHost.JavaStatics holds under
	// "class.field" (an Android host puts the app's activity there) and a call goes to that object's handler;
	// other fields read as their default and other calls do nothing
	public class AndroidJavaObject : IDisposable
	{
		readonly string m_class;
		internal Action<string, object[]> m_onCall;
		public AndroidJavaObject(string className, params object[] args) { m_class = className; }
		public void Call(string methodName, params object[] args) { if (m_onCall != null) m_onCall(methodName, args); }
		public FieldType GetStatic<FieldType>(string fieldName)
		{
			object v;
			return EngineHost.JavaStatics.TryGetValue(m_class + "." + fieldName, out v) && v is FieldType ? (FieldType)v : default(FieldType);
		}
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
