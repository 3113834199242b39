/*
 * Stand-in for the Unity engine (not the real engine): vectors, rects, the camera's orthographic
 * math, the screen, time and random numbers.
 */
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
		{
			float dx = target.x - current.x, dy = target.y - current.y;
			float dist = (float)System.Math.Sqrt(dx * dx + dy * dy);
			if (dist <= maxDistanceDelta || dist == 0f) return target;
			return new Vector2(current.x + dx / dist * maxDistanceDelta, current.y + dy / dist * maxDistanceDelta);
		}
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0f) { }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		public override string ToString() { return "(x:" + x.ToString("F3") + ", y:" + y.ToString("F3") + ", width:" + width.ToString("F3") + ", height:" + height.ToString("F3") + ")"; }
	}

	public static class Screen
	{
		/// <summary>A 640x1136 portrait phone unless the host sets another size.</summary>
		public static int width = 640, height = 1136;
		/// <summary>
		/// The fullscreen argument is ignored here, while Unity also switches the fullscreen mode.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public static class Time
	{
		public static float time;
		/// <summary>
		/// Fixed at one sixtieth of a second unless the host changes it, while Unity measures each
		/// frame's real duration.
		/// </summary>
		public static float deltaTime = 1f / 60f;
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		/// <summary>The stand-in's own: makes the draws repeatable.</summary>
		public static void InitState(int seed) { rng = new System.Random(seed); }
		/// <summary>
		/// NextDouble never returns 1, so this is 0 up to but not including 1, while Unity's value
		/// includes 1.
		/// </summary>
		public static float value { get { return (float)rng.NextDouble(); } }
		public static int Range(int min, int max) { return max <= min ? min : min + rng.Next(max - min); }
		/// <summary>
		/// Can never return max, unlike Unity's float Range, which includes both ends.
		/// </summary>
		public static float Range(float min, float max) { return min + (max - min) * (float)rng.NextDouble(); }
	}

	/// <summary>Orthographic camera: the screen maps through rect onto a view orthographicSize half-units high.</summary>
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public static Camera main
		{
			get { return EngineHost.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		float HalfWidth { get { return orthographicSize * (rect.width * Screen.width) / (rect.height * Screen.height); } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float vx = (p.x - rect.x * Screen.width) / (rect.width * Screen.width);
			float vy = (p.y - rect.y * Screen.height) / (rect.height * Screen.height);
			Vector3 c = transform.position;
			return new Vector3(c.x + (vx * 2f - 1f) * HalfWidth, c.y + (vy * 2f - 1f) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / HalfWidth * 0.5f + 0.5f, (w.y - c.y) / orthographicSize * 0.5f + 0.5f, w.z - c.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 v = WorldToViewportPoint(w);
			return new Vector3((rect.x + v.x * rect.width) * Screen.width, (rect.y + v.y * rect.height) * Screen.height, v.z);
		}
	}
}
