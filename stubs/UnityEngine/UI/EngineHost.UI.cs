// Stand-in of the Unity engine: the host's side of the UI (IMGUI frames and their records, a player's taps and typing, what the screen shows).
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		// one IMGUI call of a frame: Kind is label, image, texture, button, textfield, window or modalwindow;
		// Index counts the calls of that kind in the frame; Name is the control name set by GUI.SetNextControlName
		public sealed class GuiCall
		{
			public string Kind, Text, Name;
			public Rect Rect;
			public int Index;
			public override string ToString() { return Kind + " #" + Index + " \"" + Text + "\"" + (Name.Length > 0 ? " name=" + Name : "") + " (" + Rect.x + "," + Rect.y + "," + Rect.width + "," + Rect.height + ")"; }
		}
		// a pending click or typing for IMGUI: by label or control name, or by index when Index >= 0
		sealed class GuiInput { public string Key, Text; public int Index = -1; }

		static List<GuiCall> s_GuiCalls = new List<GuiCall>(), s_GuiFrame = new List<GuiCall>();
		static readonly List<GuiInput> s_PendingClicks = new List<GuiInput>(), s_PendingTexts = new List<GuiInput>();
		static readonly List<GuiInput> s_FrameClicks = new List<GuiInput>(), s_FrameTexts = new List<GuiInput>();

		// what IMGUI drew in the last frame
		public static IReadOnlyList<GuiCall> GuiCalls { get { return s_GuiCalls; } }

		static partial void OnGUIBegin()
		{
			s_GuiFrame = new List<GuiCall>();
			GUI.BeginFrame();
			Event.current = new Event { type = EventType.Repaint };
			Resolve(s_PendingClicks, s_FrameClicks, "button", false);
			Resolve(s_PendingTexts, s_FrameTexts, "textfield", true);
		}
		static partial void OnGUIEnd()
		{
			Event.current = null;
			s_GuiCalls = s_GuiFrame;
			foreach (GuiInput i in s_FrameClicks) Debug.LogWarning("No IMGUI button " + i.Key + " took the click in this frame");
			foreach (GuiInput i in s_FrameTexts) Debug.LogWarning("No IMGUI text field " + i.Key + " took the text in this frame");
			s_FrameClicks.Clear();
			s_FrameTexts.Clear();
		}
		static partial void OnReset()
		{
			s_GuiCalls = new List<GuiCall>();
			s_GuiFrame = new List<GuiCall>();
			s_PendingClicks.Clear(); s_PendingTexts.Clear(); s_FrameClicks.Clear(); s_FrameTexts.Clear();
			GUI.BeginFrame();
			GUI.s_ModalLastFrame = false;
			GUI.FocusControl(null);
		}

		// a number names the control by its index, unless the last frame had a control of that label or name
		static void Resolve(List<GuiInput> pending, List<GuiInput> frame, string kind, bool byName)
		{
			foreach (GuiInput i in pending)
			{
				int n;
				if (int.TryParse(i.Key.TrimStart('#'), out n) && !s_GuiCalls.Exists(c => c.Kind == kind && (byName ? c.Name : c.Text) == i.Key)) i.Index = n;
				frame.Add(i);
			}
			pending.Clear();
		}
		internal static void AddGuiCall(GuiCall call)
		{
			call.Index = s_GuiFrame.FindAll(c => c.Kind == call.Kind).Count;
			s_GuiFrame.Add(call);
		}
		internal static bool TakeGuiClick(GuiCall call)
		{
			int k = s_FrameClicks.FindIndex(i => i.Index >= 0 ? i.Index == call.Index : i.Key == call.Text);
			if (k < 0) return false;
			s_FrameClicks.RemoveAt(k);
			return true;
		}
		internal static string TakeGuiText(GuiCall call)
		{
			int k = s_FrameTexts.FindIndex(i => i.Index >= 0 ? i.Index == call.Index : i.Key == call.Name);
			if (k < 0) return null;
			string text = s_FrameTexts[k].Text;
			s_FrameTexts.RemoveAt(k);
			return text;
		}

		// IMGUI input for the next frame: the button of that label (or "#N": the Nth button of the frame) returns true;
		// the text field of that control name (or "#N") returns the text
		public static void ClickGui(string label) { s_PendingClicks.Add(new GuiInput { Key = label }); }
		public static void TypeGui(string controlNameOrIndex, string text) { s_PendingTexts.Add(new GuiInput { Key = controlNameOrIndex, Text = text }); }

		// ---- uGUI: a player's tap, as the input module does it on a touch screen
		static bool Usable(Component c) { return !(c is Behaviour) || ((Behaviour)c).isActiveAndEnabled; }
		static bool Execute<T>(GameObject go, Action<T> send) where T : class
		{
			bool any = false;
			if (go == null) return false;
			foreach (Component c in go.GetComponents<Component>())
			{
				T h = c as T;
				if (h == null || !Usable(c)) continue;
				any = true;
				try { send(h); }
				catch (Exception e) { Engine.LogException(e); }
			}
			return any;
		}
		static GameObject Handler<T>(GameObject go) where T : class
		{
			for (Transform t = go.transform; t != null; t = t.parent)
				foreach (Component c in t.gameObject.GetComponents<Component>())
					if (c is T && Usable(c)) return t.gameObject;
			return null;
		}

		// enter, press, release, click and exit on the object (press and click go to the nearest handler up the hierarchy);
		// false when the object is not shown, a raycast filter lets the tap through, or nothing handles the press or click
		public static bool Click(GameObject go) { return Hold(go, null); }
		// a click that stays pressed while whileDown runs (a held press runs frames, a drag moves a slider)
		public static bool Hold(GameObject go, Action whileDown)
		{
			if (go == null || !go.activeInHierarchy) return false;
			PointerEventData data = new PointerEventData { position = ScreenPoint(go) };
			for (Transform t = go.transform; t != null; t = t.parent)
				foreach (ICanvasRaycastFilter f in t.gameObject.GetComponents<ICanvasRaycastFilter>())
					if (Usable((Component)f) && !f.IsRaycastLocationValid(data.position, null)) return false;
			EventSystem es = EventSystem.current;
			if (es != null) es.m_PointerOver = true;
			try
			{
				List<GameObject> entered = new List<GameObject>();
				for (Transform t = go.transform; t != null; t = t.parent) entered.Add(t.gameObject);
				data.pointerEnter = go;
				foreach (GameObject g in entered) Execute<IPointerEnterHandler>(g, h => h.OnPointerEnter(data));
				// pressing something other than the selected object deselects it
				if (es != null && Handler<Selectable>(go) != es.currentSelectedGameObject) es.SetSelectedGameObject(null);
				GameObject press = Handler<IPointerDownHandler>(go);
				bool taken = press != null || Handler<IPointerClickHandler>(go) != null;   // before the handlers, which may close or destroy it
				Execute<IPointerDownHandler>(press, h => h.OnPointerDown(data));
				if (press == null) press = Handler<IPointerClickHandler>(go);
				data.pointerPress = press;
				if (whileDown != null) whileDown();
				Execute<IPointerUpHandler>(press, h => h.OnPointerUp(data));
				bool clicked = press != null && press == Handler<IPointerClickHandler>(go);
				if (clicked) Execute<IPointerClickHandler>(press, h => h.OnPointerClick(data));
				foreach (GameObject g in entered) Execute<IPointerExitHandler>(g, h => h.OnPointerExit(data));
				return taken;
			}
			finally { if (es != null) es.m_PointerOver = false; }
		}
		static Vector2 ScreenPoint(GameObject go)
		{
			Vector3 p = go.transform.position;
			return new Vector2(p.x, p.y);
		}

		// taps the InputField, types the text (onValueChanged) and ends the edit (onEndEdit); false when it takes no input
		public static bool Type(GameObject go, string text)
		{
			InputField field = go != null ? go.GetComponent<InputField>() : null;
			if (field == null || !field.IsActive() || !field.IsInteractable()) return false;
			Click(go);
			if (!field.isFocused) return false;
			field.text = text;
			field.MoveTextEnd(false);
			field.DeactivateInputField();
			return true;
		}

		// drags a Slider to the value (its onValueChanged fires); false when it takes no drag
		public static bool Slide(GameObject go, float value)
		{
			Slider slider = go != null ? go.GetComponent<Slider>() : null;
			if (slider == null || !slider.IsActive() || !slider.IsInteractable()) return false;
			return Hold(go, () => slider.value = value);
		}

		// what a player sees: uGUI texts, buttons, toggles and input fields of the scene, then the last frame's IMGUI
		public static string Describe()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject root in Engine.Roots())
				foreach (GameObject go in root.Subtree(false))
				{
					if (Hidden(go)) continue;
					string path = PathOf(go);
					foreach (Component c in go.GetComponents<Component>())
					{
						if (!Usable(c)) continue;
						if (c is Text && ((Text)c).text.Length > 0) sb.Append("text ").Append(path).Append(": ").Append(((Text)c).text.Replace("\n", "\\n")).Append('\n');
						else if (c is Button) sb.Append("button ").Append(path).Append(((Button)c).IsInteractable() ? "" : " [disabled]").Append('\n');
						else if (c is Toggle) sb.Append("toggle ").Append(path).Append(((Toggle)c).isOn ? " [on]" : " [off]").Append(((Toggle)c).IsInteractable() ? "" : " [disabled]").Append('\n');
						else if (c is InputField) sb.Append("input ").Append(path).Append(": ").Append(((InputField)c).text).Append('\n');
					}
				}
			foreach (GuiCall c in s_GuiCalls)
				if (c.Kind == "label" || c.Kind == "button" || c.Kind == "textfield") sb.Append("gui ").Append(c).Append('\n');
			return sb.ToString();
		}
		// under a canvas group of alpha 0, nothing shows (the host's lookups take only what this shows)
		public static bool Hidden(GameObject go)
		{
			// moved off the screen, where the game parks what it closes (CUIObject.vecLocal x 2000, the chat panel x 1400)
			Vector3 p = go.transform.position;
			if (Mathf.Abs(p.x) >= Screen.width || Mathf.Abs(p.y) >= Screen.height) return true;
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				CanvasGroup g = t.GetComponent<CanvasGroup>();
				if (g != null && g.enabled && g.alpha <= 0f) return true;
			}
			return false;
		}
		static string PathOf(GameObject go)
		{
			string p = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
			return p;
		}
	}
}
