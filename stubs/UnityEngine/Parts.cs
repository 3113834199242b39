/*
 * Stand-in for the Unity engine (not the real engine): input, 2D hit tests, and the parts that keep
 * their state and print what a player would see or hear (animator, renderer, particles, audio,
 * GUI text and immediate-mode GUI, the log).
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { EngineHost.Print(message?.ToString()); }
		public static void LogError(object message) { EngineHost.Print("[Error] " + message); }
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return EngineHost.mouse; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && EngineHost.downEdge; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && EngineHost.upEdge; }
	}

	/// <summary>A box of size world units (one unless set) around its object's position.</summary>
	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1f, 1f);
	}

	public class PolygonCollider2D : Collider2D { }

	public static class Physics2D
	{
		/// <summary>The enabled collider under the point; where several overlap, the newest object wins.</summary>
		public static Collider2D OverlapPoint(Vector2 point)
		{
			return EngineHost.Live().SelectMany(g => g.components.OfType<Collider2D>())
				.Where(c => c.enabled && !c.destroyed && Within(c, point))
				.OrderByDescending(c => c.gameObject.order).FirstOrDefault();
		}

		static bool Within(Collider2D c, Vector2 p)
		{
			Vector3 at = c.transform.position;
			return System.Math.Abs(p.x - at.x) <= c.size.x / 2f && System.Math.Abs(p.y - at.y) <= c.size.y / 2f;
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			bools.TryGetValue(name, out bool old);
			bools[name] = value;
			if (old != value) EngineHost.Print("[Animator] " + gameObject.name + " " + name + " = " + value);
		}
		public bool GetBool(string name) { bools.TryGetValue(name, out bool value); return value; }
		/// <summary>The stand-in's own: the bools that are true, for the host's show command.</summary>
		public IEnumerable<string> TrueBools { get { return bools.Where(b => b.Value).Select(b => b.Key); } }

		internal override Component Copy()
		{
			Animator copy = (Animator)base.Copy();
			copy.bools = new Dictionary<string, bool>(bools);
			return copy;
		}
	}

	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { if (!isPlaying) EngineHost.Print("[Particles] " + name + " playing"); isPlaying = true; }
		public void Stop() { if (isPlaying) EngineHost.Print("[Particles] " + name + " stopped"); isPlaying = false; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void PlayOneShot(AudioClip sound) { EngineHost.Print("[Audio] " + name + " plays " + (sound ? sound.name : "nothing")); }
		public void Stop() { EngineHost.Print("[Audio] " + name + " stopped"); }
	}

	public class GUIText : Behaviour
	{
		string shown = "";
		public int fontSize;
		public string text { get { return shown; } set { shown = value; EngineHost.Print("[GUIText] " + name + ": " + value); } }
	}

	/// <summary>Rects count from the top-left of the screen.</summary>
	public static class GUI
	{
		internal static readonly Dictionary<Rect, string> labels = new Dictionary<Rect, string>();

		public static void Label(Rect position, string text)
		{
			if (labels.TryGetValue(position, out string old) && old == text) return;
			labels[position] = text;
			EngineHost.Print("[GUI] label: " + text);
		}

		/// <summary>True in the frame in which a click is released inside the rect.</summary>
		public static bool Button(Rect position, string text)
		{
			return EngineHost.upEdge && position.Contains(new Vector2(EngineHost.mouse.x, Screen.height - EngineHost.mouse.y));
		}
	}
}
