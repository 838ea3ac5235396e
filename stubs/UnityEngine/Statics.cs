// Stand-in of the Unity engine (not the engine): input, time, level loading, log, 2D physics queries and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageSharp;

namespace UnityEngine
{
	/// <summary>The engine's numbers; any other key is its number.</summary>
	public enum KeyCode { None = 0, Backspace = 8, Space = 32, M = 109, P = 112, UpArrow = 273, RightArrow = 275, LeftArrow = 276 }

	/// <summary>Reads what Engine applied at the start of the frame: downs and ups last one frame.</summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static readonly bool[] mouseHeld = new bool[2], mouseDown = new bool[2], mouseUp = new bool[2];
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return mouseHeld[button]; }
	}

	public static class Time
	{
		public static float deltaTime { get { return Engine.DeltaTime; } }
	}

	public static class Application
	{
		/// <summary>At the end of the frame; a scene the host did not register is an error.</summary>
		public static void LoadLevel(string name)
		{
			if (!Engine.scenes.ContainsKey(name))
				throw new ArgumentException("Level '" + name + "' is not registered");
			Engine.pendingLevel = name;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine(message); }
	}

	public static class LayerMask
	{
		public static int NameToLayer(string name)
		{
			foreach (KeyValuePair<int, string> layer in Engine.layers)
				if (layer.Value == name)
					return layer.Key;
			return -1;
		}
	}

	public static class Physics2D
	{
		/// <summary>True when the segment crosses an enabled Collider2D of an active object on a layer in the mask.</summary>
		public static bool Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			foreach (Collider2D c in Engine.Colliders2D())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Rect b = Engine.Box(c);
				float t0 = 0, t1 = 1;
				if (Clip(start.x, end.x - start.x, b.x, b.x + b.width, ref t0, ref t1)
					&& Clip(start.y, end.y - start.y, b.y, b.y + b.height, ref t0, ref t1))
					return true;
			}
			return false;
		}

		static bool Clip(float p, float d, float min, float max, ref float t0, ref float t1)
		{
			if (d == 0)
				return p >= min && p <= max;
			float a = (min - p) / d, b = (max - p) / d;
			t0 = Math.Max(t0, Math.Min(a, b));
			t1 = Math.Min(t1, Math.Max(a, b));
			return t0 <= t1;
		}
	}

	/// <summary>Reads a file:// URL from disk at once; images are decoded by StbImageSharp.</summary>
	public class WWW
	{
		readonly byte[] bytes;
		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
			bytes = File.ReadAllBytes(path);
		}
		public bool isDone { get { return true; } }

		public Texture2D texture
		{
			get
			{
				Texture2D tex = new Texture2D(1, 1);
				LoadImageIntoTexture(tex);
				return tex;
			}
		}

		/// <summary>Bytes that don't decode as PNG or JPEG leave the texture as it was.</summary>
		public void LoadImageIntoTexture(Texture2D tex)
		{
			ImageResult image;
			try
			{
				image = ImageResult.FromMemory(bytes, ColorComponents.RedGreenBlueAlpha);
			}
			catch (Exception)
			{
				return;
			}
			tex.Resize(image.Width, image.Height);
			for (int y = 0; y < image.Height; y++)
				for (int x = 0; x < image.Width; x++)
				{
					int i = ((image.Height - 1 - y) * image.Width + x) * 4;
					byte[] d = image.Data;
					tex.SetPixel(x, y, new Color(d[i] / 255f, d[i + 1] / 255f, d[i + 2] / 255f, d[i + 3] / 255f));
				}
		}
	}
}
