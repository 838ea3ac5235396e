// Stand-in of the Unity engine (not the engine): rendering, physics, sound and GUI element components.
// Nothing is drawn: the state is kept for the scripts, and a texture draws itself as text.
using System;
using System.Text;

namespace UnityEngine
{
	public enum PrimitiveType { Cube }
	public enum TextureFormat { RGBA32 }
	public enum FilterMode { Point }

	public class Material
	{
		public Color color = Color.white;
		public Texture mainTexture;
		/// <summary>"_MainTex" is the main texture; as in the engine, a property id such as 0 names no slot here.</summary>
		public void SetTexture(string propertyName, Texture texture) { if (propertyName == "_MainTex") mainTexture = texture; }
		public void SetTexture(int nameID, Texture texture) { }
		public override string ToString() { return "color " + color + (mainTexture == null ? "" : ", texture\n" + mainTexture); }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
		public FilterMode filterMode;
		public Vector2 texelSize { get { return new Vector2(1f / width, 1f / height); } }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) { Resize(width, height); }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		internal void Resize(int w, int h)
		{
			width = w;
			height = h;
			pixels = new Color[w * h];
		}
		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
		public void Apply() { }

		/// <summary>The texture's only screen: top row first, '#' where alpha > 0, '.' elsewhere.</summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			for (int y = height - 1; y >= 0; y--)
			{
				for (int x = 0; x < width; x++)
					sb.Append(GetPixel(x, y).a > 0 ? '#' : '.');
				if (y > 0)
					sb.Append('\n');
			}
			return sb.ToString();
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;
		public bool isKinematic;
		internal Vector2 force;
		public void AddForce(Vector2 f) { force = new Vector2(force.x + f.x, force.y + f.y); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 center;
		public Vector2 size = new Vector2(1, 1);
	}

	/// <summary>Orthographic, size 5, aspect 4:3.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect = 4f / 3;
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (go.GetComponent<Camera>())
						return go.GetComponent<Camera>();
				return null;
			}
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>Play prints "[audio] OBJECT: CLIP".</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public bool loop;
		public void Play() { Console.WriteLine("[audio] " + name + ": " + (clip ? clip.name : "")); }
	}

	/// <summary>Play prints "[particles] OBJECT".</summary>
	public class ParticleSystem : Component
	{
		public void Play() { Console.WriteLine("[particles] " + name); }
	}

	public class GUIElement : Behaviour { }

	/// <summary>No world box: pressed only by the player's click while enabled.</summary>
	public class GUITexture : GUIElement
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Color color = Color.white;
	}
}
