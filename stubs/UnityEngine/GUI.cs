// Stand-in of the Unity engine (not the engine): immediate-mode GUI. Every Label, Button and GetRect
// takes the next 20 px row of the current area; Repaint records what is drawn for the player's gui command.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unity also needs a prior MouseDown on the same button before MouseUp counts; here any
	/// MouseUp inside the row does.
	/// </summary>
	public enum EventType { MouseDown, MouseUp, Repaint, Layout, Used }

	public class Event
	{
		public static Event current { get; internal set; }
		public EventType type;
		public Vector2 mousePosition;
		public int clickCount;
		public void Use() { type = EventType.Used; }
	}

	public class GUIContent
	{
		public string text;
		public Texture image;
		public GUIContent(string text) { this.text = text; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
	}

	public class GUIStyle
	{
		/// <summary>
		/// The name is ignored and a new plain style is returned, whereas Unity looks the style up
		/// by name in the current GUISkin.
		/// </summary>
		public static implicit operator GUIStyle(string name) { return new GUIStyle(); }
		public void Draw(Rect position, GUIContent content, bool isHover, bool isActive, bool on, bool hasKeyboardFocus)
		{
			Draw(position, content.text, isHover, isActive, on, hasKeyboardFocus);
		}
		public void Draw(Rect position, string text, bool isHover, bool isActive, bool on, bool hasKeyboardFocus)
		{
			if (Event.current.type == EventType.Repaint)
				GUILayoutUtility.drawn.Add(new GUIControl { text = text, rect = position, on = on });
		}
	}

	/// <summary>What a Repaint drew: its text, its row and whether it was drawn selected.</summary>
	public class GUIControl
	{
		public string text;
		public Rect rect;
		public bool on;
		public override string ToString() { return text + (on ? " (on)" : ""); }
	}

	public class GUILayoutOption { }

	public static class GUILayoutUtility
	{
		internal const float RowHeight = 20;
		internal static List<GUIControl> drawn = new List<GUIControl>();
		internal static readonly Stack<Rect> areas = new Stack<Rect>();
		internal static float nextRow;

		internal static void BeginPass(Event e)
		{
			Event.current = e;
			areas.Clear();
			areas.Push(new Rect(0, 0, 800, 600));
			nextRow = 0;
			if (e.type == EventType.Repaint)
				drawn = new List<GUIControl>();
		}

		public static Rect GetRect(GUIContent content, GUIStyle style)
		{
			Rect area = areas.Peek();
			Rect r = new Rect(area.x, nextRow, area.width, RowHeight);
			nextRow += RowHeight;
			return r;
		}
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(); }
		/// <summary>
		/// Empty here, so controls inside a horizontal group still stack in rows; Unity places them
		/// side by side.
		/// </summary>
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void FlexibleSpace() { }

		public static void BeginArea(Rect screenRect)
		{
			GUILayoutUtility.areas.Push(screenRect);
			GUILayoutUtility.nextRow = screenRect.y;
		}

		public static void EndArea() { GUILayoutUtility.areas.Pop(); }

		public static void Label(string text, params GUILayoutOption[] options)
		{
			GUIStyle style = "label";
			style.Draw(GUILayoutUtility.GetRect(new GUIContent(text), style), text, false, false, false, false);
		}

		/// <summary>True on MouseUp inside its row.</summary>
		public static bool Button(string text, params GUILayoutOption[] options)
		{
			GUIStyle style = "button";
			Rect r = GUILayoutUtility.GetRect(new GUIContent(text), style);
			style.Draw(r, text, false, false, false, false);
			Event e = Event.current;
			if (e.type != EventType.MouseUp || !r.Contains(e.mousePosition))
				return false;
			e.Use();
			return true;
		}
	}
}
