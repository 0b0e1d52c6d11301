// Stand-in of the Unity engine: IMGUI (GUI, GUIStyle, GUIContent, Event); each call made during OnGUI is recorded for the host.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	/// <summary>
	/// IMGUI drawing calls draw nothing: each records its kind, group-offset rect and text for the
	/// host. Buttons return true only for a queued click, and text fields return only queued text.
	/// BeginFrame resets the per-frame state and moves this frame's modal flag to the last frame's.
	/// </summary>
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum TextClipping { Overflow, Clip }
	public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, Used = 12 }

	public sealed class Event
	{
		public static Event current { get; set; }
		public EventType type { get; set; }
	}

	// text sizes from the number of characters and the font size (no font files here)
	internal static class TextMetrics
	{
		static readonly Regex s_Tags = new Regex("</?(b|i|size|color|material|quad)(=[^>]*)?>");

		public static float LineHeight(int size) { return (float)Math.Ceiling((size > 0 ? size : 14) * 1.15f); }

		static float Width(string line, int size)
		{
			float w = 0;
			foreach (char c in line) w += c >= 0x2E80 ? size : c == ' ' ? size * 0.3f : size * 0.55f;
			return w;
		}

		// width of the widest line and height of all lines; a wrapWidth > 0 breaks longer lines
		public static Vector2 Size(string text, int fontSize, bool richText, float wrapWidth)
		{
			int size = fontSize > 0 ? fontSize : 14;
			if (string.IsNullOrEmpty(text)) return new Vector2(0, 0);
			if (richText) text = s_Tags.Replace(text, "");
			float width = 0;
			int lines = 0;
			foreach (string line in text.Split('\n'))
			{
				float w = Width(line, size);
				int n = 1;
				if (wrapWidth > 0 && w > wrapWidth) { n = (int)Math.Ceiling(w / wrapWidth); w = wrapWidth; }
				width = Math.Max(width, w);
				lines += n;
			}
			return new Vector2(width, lines * LineHeight(size));
		}
	}

	public class GUIContent
	{
		public string text;
		public GUIContent() { text = ""; }
		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = new Color(0, 0, 0, 1);
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public TextAnchor alignment;
		public int fontSize;
		public FontStyle fontStyle;
		public bool wordWrap;
		public bool richText = true;
		public TextClipping clipping;

		static GUIStyle s_None;
		public static GUIStyle none { get { return s_None ?? (s_None = new GUIStyle()); } }
		public float lineHeight { get { return TextMetrics.LineHeight(fontSize); } }
		public Vector2 CalcSize(GUIContent content) { return TextMetrics.Size(content.text, fontSize, richText, 0); }
		public float CalcHeight(GUIContent content, float width) { return TextMetrics.Size(content.text, fontSize, richText, wordWrap ? width : 0).y; }
	}

	[Serializable]
	public class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
	}

	public sealed class GUISettings
	{
		public Color cursorColor = new Color(1, 1, 1, 1);
	}

	public sealed class GUISkin : Object
	{
		public Font font;
		public GUISettings settings = new GUISettings();
	}

	public class GUIUtility
	{
		public static bool hasModalWindow { get { return GUI.s_ModalLastFrame || GUI.s_ModalThisFrame; } }
	}

	public class GUI
	{
		public delegate void WindowFunction(int id);

		static GUISkin s_Skin;
		static string s_NextName, s_Focused;
		static readonly Stack<Vector2> s_Groups = new Stack<Vector2>();
		static Vector2 s_Offset;
		static int s_InModal;
		internal static bool s_ModalLastFrame, s_ModalThisFrame;

		public static Color color = new Color(1, 1, 1, 1);
		public static int depth;
		public static string tooltip = "";
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin
		{
			get { return s_Skin ?? (s_Skin = new GUISkin { name = "GameSkin" }); }
			set { s_Skin = value; }
		}

		// called by EngineHost at the start of each frame's OnGUI
		internal static void BeginFrame()
		{
			s_Groups.Clear();
			s_Offset = new Vector2(0, 0);
			s_InModal = 0;
			s_NextName = null;
			s_ModalLastFrame = s_ModalThisFrame;
			s_ModalThisFrame = false;
		}

		static EngineHost.GuiCall Record(string kind, Rect rect, string text)
		{
			var call = new EngineHost.GuiCall { Kind = kind, Rect = new Rect(rect.x + s_Offset.x, rect.y + s_Offset.y, rect.width, rect.height), Text = text ?? "", Name = s_NextName ?? "" };
			s_NextName = null;
			EngineHost.AddGuiCall(call);
			return call;
		}

		public static void Label(Rect position, string text, GUIStyle style) { Record("label", position, text); }
		public static void Label(Rect position, Texture image) { Record("image", position, image != null ? image.name : ""); }
		public static void DrawTexture(Rect position, Texture image) { Record("texture", position, image != null ? image.name : ""); }

		public static bool Button(Rect position, string text) { return Button(position, text, GUIStyle.none); }
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			// a modal window takes the clicks away from the controls outside it
			bool blocked = s_InModal == 0 && s_ModalLastFrame;
			EngineHost.GuiCall call = Record("button", position, text);
			return !blocked && EngineHost.TakeGuiClick(call);
		}

		public static string TextField(Rect position, string text) { return TextField(position, text, -1, GUIStyle.none); }
		public static string TextField(Rect position, string text, GUIStyle style) { return TextField(position, text, -1, style); }
		public static string TextField(Rect position, string text, int maxLength) { return TextField(position, text, maxLength, GUIStyle.none); }
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			// The typed text replaces the whole value, not an edit at a caret as in Unity, and the
			// field takes focus by its control name.
			EngineHost.GuiCall call = Record("textfield", position, text);
			string typed = EngineHost.TakeGuiText(call);
			if (typed == null) return text;
			if (maxLength >= 0 && typed.Length > maxLength) typed = typed.Substring(0, maxLength);
			s_Focused = call.Name;
			call.Text = typed;
			return typed;
		}

		public static void BeginGroup(Rect position)
		{
			// Only later rects are shifted by the group's corner; nothing is clipped to the group,
			// unlike Unity.
			s_Groups.Push(s_Offset);
			s_Offset = new Vector2(s_Offset.x + position.x, s_Offset.y + position.y);
		}
		public static void EndGroup() { if (s_Groups.Count > 0) s_Offset = s_Groups.Pop(); }

		static Rect DoWindow(string kind, int id, Rect clientRect, WindowFunction func, string title)
		{
			Record(kind, clientRect, title);
			BeginGroup(clientRect);
			// The window function runs at once, inside this call, with rects offset by the
			// window's corner; nothing drags the window, so the rect comes back as given.
			try { func(id); }
			finally { EndGroup(); }
			return clientRect;
		}
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) { return DoWindow("window", id, clientRect, func, text); }
		public static Rect ModalWindow(int id, Rect clientRect, WindowFunction func, string text) { return ModalWindow(id, clientRect, func, text, GUIStyle.none); }
		public static Rect ModalWindow(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			s_ModalThisFrame = true;
			s_InModal++;
			try { return DoWindow("modalwindow", id, clientRect, func, text); }
			finally { s_InModal--; }
		}

		public static void SetNextControlName(string name) { s_NextName = name; }
		public static void FocusControl(string name) { s_Focused = name; }
		public static string GetNameOfFocusedControl() { return s_Focused ?? ""; }
	}
}
