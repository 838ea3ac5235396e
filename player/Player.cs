// The console player: reads one command a line ('#' starts a comment) and does the host's part.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Player
{
	/// <summary>A fresh engine with the scenes registered, at scene Title.</summary>
	public Player()
	{
		// Reset throws away every registered scene and layer, so Register must follow it. Load
		// comes last because it throws for a scene name that is not registered.
		Engine.Reset();
		Scenes.Register();
		Engine.Load("Title");
	}

	public void Run(TextReader input)
	{
		string line;
		while ((line = input.ReadLine()) != null)
			Execute(line);
	}

	public void Execute(string line)
	{
		// Everything from the first '#' is cut off, so "frames 10 # wait" keeps "frames 10"; a
		// line that is only a comment becomes empty and is skipped.
		if (line.Contains('#'))
			line = line.Substring(0, line.IndexOf('#'));
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		// The argument is the whole text after the command word, with inner spaces kept for names
		// such as "Main Camera": "  click   Main Camera " gives "Main Camera".
		string rest = line.Trim().Substring(words[0].Length).Trim();
		try
		{
			switch (words[0])
			{
				case "load": Engine.Load(rest); break;
				case "frames": Frames(int.Parse(rest)); break;
				// Down, a frame, up, a frame: Engine applies queued key changes only at a frame's
				// start, so scripts see the press in one frame and the release in the next.
				case "key": Engine.Key(Key(rest), true); Frames(1); Engine.Key(Key(rest), false); Frames(1); break;
				case "keydown": Engine.Key(Key(rest), true); break;
				case "keyup": Engine.Key(Key(rest), false); break;
				// Both numbers are read in the invariant culture; a missing one throws
				// IndexOutOfRangeException, which the catch below prints as an error.
				case "mouse": Engine.pointer = new Vector2(Number(words[1]), Number(words[2])); break;
				case "press": Engine.MouseButton(words.Length > 1 ? int.Parse(words[1]) : 0, true); break;
				case "release": Engine.MouseButton(words.Length > 1 ? int.Parse(words[1]) : 0, false); break;
				case "click": Click(rest); break;
				case "gui": if (rest == "") Gui(); else GuiClick(rest, 1); break;
				case "gui2": GuiClick(rest, 2); break;
				case "print": Print(rest); break;
				default: Console.WriteLine("unknown command: " + words[0]); break;
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("error: " + e.Message);
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static KeyCode Key(string name)
	{
		KeyCode key;
		// Parsing is case sensitive, so "space" fails where "Space" works, and a numeric string
		// such as "32" is also accepted.
		if (!Enum.TryParse(name, out key))
			throw new ArgumentException("unknown key " + name);
		return key;
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			Engine.Frame();
	}

	/// <summary>Presses then releases on the object, a frame each, wherever the pointer is.</summary>
	static void Click(string name)
	{
		// Picks the first active object of that name that is clickable: its GUITexture decides
		// when it has one, else its Collider2D, else its Collider; an object with none is never
		// picked.
		GameObject target = Engine.Active().FirstOrDefault(o => o.name == name
			&& (o.GetComponent<GUITexture>() ? o.GetComponent<GUITexture>().enabled
				: o.GetComponent<Collider2D>() ? o.GetComponent<Collider2D>().enabled : o.GetComponent<Collider>() && o.GetComponent<Collider>().enabled));
		if (!target)
			throw new ArgumentException("nothing to click named " + name);
		// While clickTarget is set, Engine.Mouse sends the mouse messages to this object wherever
		// the pointer is; clearing it returns later frames to the pointer.
		Engine.clickTarget = target;
		Engine.MouseButton(0, true);
		Frames(1);
		Engine.MouseButton(0, false);
		Frames(1);
		Engine.clickTarget = null;
	}

	static void Gui()
	{
		foreach (GUIControl c in Engine.GuiDrawn)
			Console.WriteLine("  " + c);
	}

	/// <summary>Clicks (twice for a double click) the control the last Repaint drew with this text.</summary>
	static void GuiClick(string text, int clicks)
	{
		GUIControl control = Engine.GuiDrawn.FirstOrDefault(c => c.text == text);
		if (control == null)
			throw new ArgumentException("no control shows " + text);
		// The click lands at the control's centre: a rect at x 10, y 20, 100 by 30 gives (60, 35).
		Vector2 at = new Vector2(control.rect.x + control.rect.width / 2, control.rect.y + control.rect.height / 2);
		for (int i = 1; i <= clicks; i++)
		{
			// The pass number is the click count, so the second pass of a double click arrives
			// with clickCount 2.
			Engine.GuiInput(EventType.MouseDown, at, i);
			Frames(1);
			Engine.GuiInput(EventType.MouseUp, at, i);
			Frames(1);
		}
	}

	/// <summary>Position, scale, and each component's public fields.</summary>
	static void Print(string name)
	{
		GameObject go = GameObject.Find(name);
		if (!go)
			throw new ArgumentException("no active object named " + name);
		Console.WriteLine(name + " position " + go.transform.position + " scale " + go.transform.localScale);
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is Transform)
				continue;
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				object value = f.GetValue(c);
				if (value is Texture)
					value = "\n" + value;
				else if (value is UnityEngine.Object)
					value = (UnityEngine.Object)value ? ((UnityEngine.Object)value).name : "null";
				Console.WriteLine("  " + c.GetType().Name + "." + f.Name + " = " + (value ?? "null"));
			}
		}
	}
}
