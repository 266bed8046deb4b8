// A plain stand-in for the Unity engine, so that these scripts run where Unity is not. It holds
// what src/ uses and the least that the example and the tests need to build a scene and drive it.
using System;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityScript.Lang
{
	// The scripts call only the Equals that every class has from object.
	public class UnityRuntimeServices
	{
	}
}

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude == 0 ? this : this / magnitude;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion
	{
		public N.Quaternion q;

		public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };

		// Unity's order: z, then x, then y, in degrees.
		public static Quaternion Euler(float x, float y, float z) =>
			new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180) };

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };

		public static Vector3 operator *(Quaternion a, Vector3 v)
		{
			N.Vector3 r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), a.q);
			return new Vector3(r.X, r.Y, r.Z);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		public override string ToString() => $"({x}, {y}, {width}x{height})";
	}

	public struct Matrix4x4
	{
		public Vector3 scale;

		public static Matrix4x4 Scale(Vector3 v) => new Matrix4x4 { scale = v };
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color red => new Color { r = 1, a = 1 };
	}

	public static class Mathf
	{
		public static float Round(float f) => (float)Math.Round(f);
	}

	public class Object
	{
		public string name;

		public override string ToString() => name;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Material : Object { }
	public class AudioClip : Object { }
	public class GUISkin : Object { }

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		public List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Scene.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public static GameObject FindWithTag(string tag) => Scene.objects.FirstOrDefault(o => o.tag == tag);
	}

	public class Component
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;
		public string name => gameObject.name;
		public string tag => gameObject.tag;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion localRotation = Quaternion.identity;
		public Transform parent;

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : new Quaternion { q = N.Quaternion.Inverse(parent.rotation.q) * value.q };
		}

		public Vector3 forward => rotation * new Vector3(0, 0, 1);

		// Euler degrees about the transform's own axes.
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	// An axis-aligned box of size, centred on its transform.
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public enum ForceMode { Impulse, Acceleration }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;

		public void AddForce(Vector3 force, ForceMode mode) =>
			velocity = velocity + (mode == ForceMode.Impulse ? force / mass : force * Time.deltaTime);
	}

	public class AudioSource : Component
	{
		public List<AudioClip> played = new List<AudioClip>();

		public void PlayOneShot(AudioClip clip) => played.Add(clip);
	}

	public class Projector : Component
	{
		public int ignoreLayers;
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// The nearest collider box that the ray enters; one that holds the origin is not entered.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			float best = float.MaxValue;
			foreach (Collider c in Scene.objects.SelectMany(o => o.components.OfType<Collider>()))
			{
				float near = float.MinValue, far = float.MaxValue;
				for (int i = 0; i < 3; i++)
				{
					float lo = c.transform.position[i] - c.size[i] / 2, hi = lo + c.size[i];
					if (direction[i] == 0)
					{
						if (origin[i] < lo || origin[i] > hi) near = float.MaxValue;
						continue;
					}
					float t1 = (lo - origin[i]) / direction[i], t2 = (hi - origin[i]) / direction[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near >= 0 && near <= far && near < best)
				{
					best = near;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}

	public enum TouchPhase { Began, Moved }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	// What the host sets for one frame; Scene.Frame clears it afterwards.
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static HashSet<int> mouseButtonsUp = new HashSet<int>();
		public static HashSet<string> keys = new HashSet<string>();

		public static int touchCount => touches.Length;
		public static Touch GetTouch(int i) => touches[i];
		public static bool GetMouseButtonUp(int button) => mouseButtonsUp.Contains(button);
		public static bool GetKey(string name) => keys.Contains(name);
	}

	public static class Time
	{
		public static float deltaTime = 0.02f;
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
	}

	public static class Application
	{
		public static int? requestedLevel;
		public static bool quitRequested;

		// Empties the scene, for the host to build the level asked for.
		public static void LoadLevel(int level)
		{
			requestedLevel = level;
			Scene.objects.Clear();
		}

		public static void Quit() => quitRequested = true;
	}

	public enum EventType { Layout, MouseUp, Repaint }

	public class Event
	{
		public EventType type;
		// The GUI event that OnGUI is being sent for; null outside OnGUI.
		public static Event current;
	}

	// As in the engine, GUI functions work only inside OnGUI: a click is seen in its MouseUp event,
	// and only Repaint draws.
	public static class GUI
	{
		public static GUISkin skin;
		public static Matrix4x4 matrix;
		// A click this frame, in GUI coordinates.
		public static Vector2? click;
		// What this frame drew.
		public static List<(Rect rect, Texture image)> drawn = new List<(Rect, Texture)>();

		static EventType Current => Event.current?.type ?? throw new ArgumentException("GUI functions can only be called from OnGUI");

		public static void DrawTexture(Rect rect, Texture image)
		{
			if (Current == EventType.Repaint) drawn.Add((rect, image));
		}

		public static bool Button(Rect rect, Texture image) => Current == EventType.MouseUp && rect.Contains(click.Value);
	}

	public static class Gizmos
	{
		public static Color color;
		public static List<(Vector3 from, Vector3 to, Color color)> lines = new List<(Vector3, Vector3, Color)>();
		public static List<(Vector3 center, float radius, Color color)> spheres = new List<(Vector3, float, Color)>();
		public static List<(Vector3 center, string name)> icons = new List<(Vector3, string)>();

		public static void DrawLine(Vector3 from, Vector3 to) => lines.Add((from, to, color));
		public static void DrawSphere(Vector3 center, float radius) => spheres.Add((center, radius, color));
		public static void DrawIcon(Vector3 center, string name) => icons.Add((center, name));
	}

	// The loaded scene, and the frame that the engine runs on it.
	public static class Scene
	{
		public static List<GameObject> objects = new List<GameObject>();

		// Start once for each script new to the scene, then Update, then OnGUI on every script for
		// each GUI event: Layout and MouseUp for a click, then Layout and Repaint.
		public static void Frame()
		{
			GUI.drawn.Clear();
			List<MonoBehaviour> scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour s in scripts.Where(s => !s.started))
			{
				s.started = true;
				Send(s, "Start");
			}
			foreach (MonoBehaviour s in scripts)
			{
				Send(s, "Update");
			}
			EventType[] events = GUI.click.HasValue
				? new[] { EventType.Layout, EventType.MouseUp, EventType.Layout, EventType.Repaint }
				: new[] { EventType.Layout, EventType.Repaint };
			foreach (EventType type in events)
			{
				Event.current = new Event { type = type };
				foreach (MonoBehaviour s in scripts)
				{
					Send(s, "OnGUI");
				}
			}
			Event.current = null;
			Input.touches = new Touch[0];
			Input.mouseButtonsUp.Clear();
			Input.keys.Clear();
			GUI.click = null;
		}

		static void Send(MonoBehaviour script, string message) =>
			script.GetType().GetMethod(message)?.Invoke(script, System.Reflection.BindingFlags.DoNotWrapExceptions, null, null, null);
	}
}
