// Stand-in of the Unity engine (not the engine): the host's side. Scenes registered by name, the
// frame loop that calls the scripts, Instantiate, Destroy, level loads, 2D physics, the mouse and the
// GUI pass. The player (player/) drives it; it renders nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float DeltaTime = 1f / 60;
		const float Gravity = -9.81f;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<int, string> layers = new Dictionary<int, string>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static string pendingLevel;
		internal static float time;

		static int holdAwake;
		static List<Component> awakeQueue = new List<Component>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		static List<KeyValuePair<KeyCode, bool>> keyChanges = new List<KeyValuePair<KeyCode, bool>>();
		static List<KeyValuePair<int, bool>> mouseChanges = new List<KeyValuePair<int, bool>>();
		static HashSet<Tuple<Collider2D, Collider2D>> contacts = new HashSet<Tuple<Collider2D, Collider2D>>();
		static GameObject pressed;
		static Event guiInput;

		/// <summary>The mouse pointer, a world point.</summary>
		public static Vector2 pointer;
		/// <summary>While set, the object under the pointer, whatever the pointer's place (the player's click).</summary>
		public static GameObject clickTarget;

		/// <summary>A fresh engine: no object (the old ones now equal null), scene, layer, input or time.</summary>
		public static void Reset()
		{
			foreach (Component c in components)
				c.destroyed = c.gameObject.destroyed = true;
			objects = new List<GameObject>();
			components = new List<Component>();
			scenes = new Dictionary<string, Action>();
			layers = new Dictionary<int, string>();
			destroyQueue = new List<KeyValuePair<Object, float>>();
			pendingLevel = null;
			time = 0;
			holdAwake = 0;
			awakeQueue = new List<Component>();
			keyChanges = new List<KeyValuePair<KeyCode, bool>>();
			mouseChanges = new List<KeyValuePair<int, bool>>();
			contacts = new HashSet<Tuple<Collider2D, Collider2D>>();
			pressed = clickTarget = null;
			guiInput = null;
			pointer = Vector2.zero;
			Input.held.Clear();
			Input.down.Clear();
			Input.up.Clear();
			Array.Clear(Input.mouseHeld, 0, 2);
			Array.Clear(Input.mouseDown, 0, 2);
			Array.Clear(Input.mouseUp, 0, 2);
			GUILayoutUtility.drawn = new List<GUIControl>();
			Event.current = null;
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterLayer(int layer, string name) { layers[layer] = name; }

		/// <summary>A prefab (inactive) or a part of one (active): outside every scene, copied by Instantiate.</summary>
		public static GameObject NewPrefab(string name, Transform parent = null)
		{
			GameObject go = new GameObject(name, false);
			go.transform.parent = parent;
			go.SetActive(parent != null);
			return go;
		}

		public static void Key(KeyCode key, bool down) { keyChanges.Add(new KeyValuePair<KeyCode, bool>(key, down)); }
		public static void MouseButton(int button, bool down) { mouseChanges.Add(new KeyValuePair<int, bool>(button, down)); }

		/// <summary>The input event of the next frame's GUI pass, at a GUI point.</summary>
		public static void GuiInput(EventType type, Vector2 at, int clickCount)
		{
			guiInput = new Event { type = type, mousePosition = at, clickCount = clickCount };
		}

		/// <summary>What the last Repaint drew.</summary>
		public static List<GUIControl> GuiDrawn { get { return GUILayoutUtility.drawn; } }

		public static IEnumerable<GameObject> Active() { return objects.Where(o => o.activeInHierarchy); }

		/// <summary>Destroys every object not kept, then builds the scene; Awake runs once it all exists.</summary>
		public static void Load(string name)
		{
			if (!scenes.ContainsKey(name))
				throw new ArgumentException("Level '" + name + "' is not registered");
			pendingLevel = null;
			foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.kept).ToArray())
				DestroyNow(go);
			contacts.Clear();
			holdAwake++;
			scenes[name]();
			holdAwake--;
			List<Component> queued = awakeQueue;
			awakeQueue = new List<Component>();
			queued.ForEach(DoAwake);
		}

		public static void Frame()
		{
			time += DeltaTime;
			ApplyInput();
			MonoBehaviour[] behaviours = components.OfType<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour b in behaviours)
				if (Runs(b) && !b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			foreach (MonoBehaviour b in behaviours)
				if (Runs(b) && b.started)
					Call(b, "Update");
			Mouse();
			// Physics steps once per frame here, after every Update and with the fixed DeltaTime.
			// Unity instead steps 2D physics on its own fixed timestep before Update.
			Physics();
			Gui();
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
				if (d.Value <= time + 1e-4f)
				{
					destroyQueue.Remove(d);
					DestroyNow(d.Key);
				}
			if (pendingLevel != null)
				Load(pendingLevel);
		}

		static bool Runs(MonoBehaviour b) { return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy; }

		internal static void Awake(Component c)
		{
			if (holdAwake > 0)
				awakeQueue.Add(c);
			else
				DoAwake(c);
		}

		static void DoAwake(Component c)
		{
			if (c is MonoBehaviour && !c.awoken && !c.destroyed && c.gameObject.activeInHierarchy)
			{
				c.awoken = true;
				Call(c, "Awake");
			}
		}

		/// <summary>Calls a script's method by name, as the engine does; an exception is logged and play goes on.</summary>
		internal static void Call(Component c, string name, params object[] args)
		{
			Tuple<Type, string> key = Tuple.Create(c.GetType(), name);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			try
			{
				m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException;
				Console.WriteLine("[exception] " + inner.GetType().Name + ": " + inner.Message + " " + inner.StackTrace.Split('\n')[0].Trim());
			}
		}

		/// <summary>A message goes to every script of the object, enabled or not.</summary>
		static void Send(GameObject go, string name, params object[] args)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
				Call(b, name, args);
		}

		internal static GameObject Copy(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(original, null, map);
			root.name = original.name + "(Clone)";
			root.SetActive(true);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			foreach (Component c in map.Values.OfType<Component>().ToArray())
				Awake(c);
			return root;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			go.SetActive(source.activeSelf);
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.rotation = source.transform.rotation;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
				map[c] = go.AddComponent(c.GetType(), false);
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>Field by field; fields that point into the original point at the copies; a material is the renderer's own.</summary>
		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(source);
					Object mapped;
					if (value is Object && map.TryGetValue((Object)value, out mapped))
						value = mapped;
					else if (value is Material)
						value = new Material { color = ((Material)value).color, mainTexture = ((Material)value).mainTexture };
					f.SetValue(copy, value);
				}
		}

		static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (obj.destroyed)
				return;
			if (go == null)
			{
				Component c = (Component)obj;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray())
				DestroyNow(child.gameObject);
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
				if (b.awoken)
					Call(b, "OnDestroy");
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				components.Remove(c);
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		static void ApplyInput()
		{
			Input.down.Clear();
			Input.up.Clear();
			Array.Clear(Input.mouseDown, 0, 2);
			Array.Clear(Input.mouseUp, 0, 2);
			foreach (KeyValuePair<KeyCode, bool> k in keyChanges)
			{
				if (k.Value && Input.held.Add(k.Key))
					Input.down.Add(k.Key);
				else if (!k.Value && Input.held.Remove(k.Key))
					Input.up.Add(k.Key);
			}
			foreach (KeyValuePair<int, bool> m in mouseChanges)
			{
				if (m.Value != Input.mouseHeld[m.Key])
					(m.Value ? Input.mouseDown : Input.mouseUp)[m.Key] = true;
				Input.mouseHeld[m.Key] = m.Value;
			}
			keyChanges.Clear();
			mouseChanges.Clear();
		}

		/// <summary>The nearest (smallest z) active object with an enabled Collider or Collider2D under the point.</summary>
		static GameObject ObjectUnder(Vector2 p)
		{
			GameObject best = null;
			foreach (GameObject go in Active())
			{
				bool hit = go.components.OfType<Collider2D>().Any(c => c.enabled && Box(c).Contains(p))
					|| go.components.OfType<BoxCollider>().Any(c => c.enabled && Box(c.transform, c.center, c.size).Contains(p));
				if (hit && (best == null || go.transform.position.z < best.transform.position.z))
					best = go;
			}
			return best;
		}

		static void Mouse()
		{
			// The pointer is a world point tested directly against collider boxes, with the
			// smallest z winning. Unity instead casts a ray from the camera through the screen
			// position.
			GameObject under = clickTarget ? clickTarget : ObjectUnder(pointer);
			if (under)
				Send(under, "OnMouseOver");
			if (Input.mouseDown[0])
			{
				pressed = under;
				if (pressed)
					Send(pressed, "OnMouseDown");
			}
			if (Input.mouseUp[0])
			{
				if (pressed)
				{
					Send(pressed, "OnMouseUp");
					if (under == pressed)
						Send(pressed, "OnMouseUpAsButton");
				}
				pressed = null;
			}
		}

		internal static IEnumerable<Collider2D> Colliders2D()
		{
			return components.OfType<Collider2D>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToArray();
		}

		internal static Rect Box(Collider2D c)
		{
			// Every Collider2D is read as a box here, so any other collider shape makes this cast
			// throw, while Unity handles circles, polygons and other shapes.
			BoxCollider2D b = (BoxCollider2D)c;
			return Box(c.transform, b.center, b.size);
		}

		static Rect Box(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 s = t.localScale, p = t.position;
			float w = size.x * Math.Abs(s.x), h = size.y * Math.Abs(s.y);
			return new Rect(p.x + center.x * s.x - w / 2, p.y + center.y * s.y - h / 2, w, h);
		}

		static bool Overlap(Rect a, Rect b)
		{
			return a.x < b.x + b.width && b.x < a.x + a.width && a.y < b.y + b.height && b.y < a.y + a.height;
		}

		static Rigidbody2D Body(Collider2D c)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
				if (t.GetComponent<Rigidbody2D>())
					return t.GetComponent<Rigidbody2D>();
			return null;
		}

		/// <summary>
		/// This does far less than Unity's 2D physics. A falling body is only lifted onto the top
		/// of a static solid box it overlaps, and nothing stops sideways or upward motion. No
		/// OnCollision messages are sent, and triggers get OnTriggerEnter2D only, never
		/// OnTriggerStay2D or OnTriggerExit2D.
		/// </summary>
		static void Physics()
		{
			Collider2D[] colliders = Colliders2D().ToArray();
			Collider2D[] ground = colliders.Where(c => !c.isTrigger && Body(c) == null).ToArray();
			foreach (Rigidbody2D rb in components.OfType<Rigidbody2D>().Where(r => r.gameObject.activeInHierarchy).ToArray())
			{
				Vector2 v = rb.velocity;
				if (!rb.isKinematic)
					v = new Vector2(v.x + rb.force.x / rb.mass * DeltaTime, v.y + (Gravity + rb.force.y / rb.mass) * DeltaTime);
				rb.force = Vector2.zero;
				rb.transform.position += new Vector3(v.x, v.y, 0) * DeltaTime;
				if (v.y < 0)
					foreach (Collider2D own in rb.gameObject.components.OfType<Collider2D>().Where(c => c.enabled && !c.isTrigger))
						foreach (Collider2D g in ground)
						{
							Rect a = Box(own), b = Box(g);
							if (Overlap(a, b))
							{
								rb.transform.position += new Vector3(0, b.y + b.height - a.y, 0);
								v.y = 0;
							}
						}
				rb.velocity = v;
			}

			HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
			List<Tuple<Collider2D, Collider2D>> entered = new List<Tuple<Collider2D, Collider2D>>();
			Rigidbody2D[] bodies = colliders.Select(Body).ToArray();
			Rect[] boxes = colliders.Select(Box).ToArray();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (!a.isTrigger && !b.isTrigger || bodies[i] == null && bodies[j] == null || bodies[i] == bodies[j])
						continue;
					if (!Overlap(boxes[i], boxes[j]))
						continue;
					Tuple<Collider2D, Collider2D> pair = Tuple.Create(a, b);
					now.Add(pair);
					if (!contacts.Contains(pair))
						entered.Add(pair);
				}
			contacts = now;
			foreach (Tuple<Collider2D, Collider2D> pair in entered)
			{
				if (pair.Item1.gameObject.activeInHierarchy)
					Send(pair.Item1.gameObject, "OnTriggerEnter2D", pair.Item2);
				if (pair.Item2.gameObject.activeInHierarchy)
					Send(pair.Item2.gameObject, "OnTriggerEnter2D", pair.Item1);
			}
		}

		/// <summary>OnGUI of enabled scripts once per event: Layout, the input event if any, Repaint.</summary>
		static void Gui()
		{
			List<Event> events = new List<Event> { new Event { type = EventType.Layout } };
			if (guiInput != null)
				events.Add(guiInput);
			events.Add(new Event { type = EventType.Repaint });
			guiInput = null;
			MonoBehaviour[] behaviours = components.OfType<MonoBehaviour>().ToArray();
			foreach (Event e in events)
			{
				GUILayoutUtility.BeginPass(e);
				foreach (MonoBehaviour b in behaviours)
					if (Runs(b))
						Call(b, "OnGUI");
			}
			Event.current = null;
		}
	}
}
