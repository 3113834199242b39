/*
 * The start: a console host that does what the engine and its scenes would. It builds a scene,
 * runs frames in real time and takes typed commands for pointer input and animation events,
 * printing what the game logs and what the stand-ins print.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Reads commands from standard input, one per line, and turns each into EngineHost calls: scenes
/// are registered, the first scene comes from the first argument or defaults to Title_scene, and
/// each line goes to Run. Blank lines and lines starting with # are skipped. Quit or the end of
/// input stops the loop. A failing command prints its message after "!" and the session goes on.
/// </summary>
public static class Program
{
	const string Help = "commands: run N | tap NAME | press NAME | move X Y | release | click X Y | fire NAME METHOD [ARG] | pause | resume | show NAME | list | quit";

	public static void Main(string[] args)
	{
		Scenes.RegisterAll();
		EngineHost.Realtime = true;
		EngineHost.LoadScene(args.Length > 0 ? args[0] : "Title_scene");
		Console.WriteLine(Help);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			if (words[0] == "quit") break;
			try {
				Run(words);
			} catch (Exception e) {
				// The inner exception's message is shown when there is one, so an error wrapped by
				// another exception still reports its cause.
				Console.WriteLine("! " + (e.InnerException ?? e).Message);
			}
		}
	}

	static void Run(string[] w)
	{
		// The key joins the command word to its argument count, so "run 5" becomes "run/1"; a
		// known word with the wrong count falls to default and prints the help.
		switch (w[0] + "/" + (w.Length - 1)) {
		case "run/1":
			EngineHost.RunFrames(int.Parse(w[1]));
			break;
		case "tap/1":
			EngineHost.Tap(Active(w[1]));
			break;
		case "press/1":
			// Pressing runs one frame so the down edge, and with it OnMouseDown, happens now; tap
			// runs its own two frames.
			EngineHost.Press(EngineHost.ScreenPointOf(Active(w[1])));
			EngineHost.RunFrames(1);
			break;
		case "move/2":
			// Move takes world units and converts them to screen pixels, while click takes screen
			// pixels as typed.
			EngineHost.Move(Camera.main.WorldToScreenPoint(new Vector3(Number(w[1]), Number(w[2]))));
			EngineHost.RunFrames(1);
			break;
		case "release/0":
			EngineHost.Release();
			EngineHost.RunFrames(1);
			break;
		case "click/2":
			EngineHost.Tap(new Vector2(Number(w[1]), Number(w[2])));
			break;
		case "fire/2":
		case "fire/3":
			// FindAny also finds inactive objects, unlike Active, which needs the object to be
			// active.
			GameObject target = EngineHost.FindAny(w[1]) ?? throw new ArgumentException("no object named " + w[1]);
			// Without a third word, the argument sent is null.
			target.SendMessage(w[2], w.Length > 3 ? w[3] : null);
			EngineHost.RunFrames(1);
			break;
		case "pause/0":
		case "resume/0":
			EngineHost.Pause(w[0] == "pause");
			EngineHost.RunFrames(1);
			break;
		case "show/1":
			Show(EngineHost.FindAny(w[1]) ?? throw new ArgumentException("no object named " + w[1]));
			break;
		case "list/0":
			Console.WriteLine(string.Join(" ", EngineHost.Live().Select(g => g.name)));
			break;
		default:
			Console.WriteLine("! unknown command: " + string.Join(" ", w) + "\n" + Help);
			break;
		}
	}

	static GameObject Active(string name)
	{
		return GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);
	}

	/// <summary>
	/// The invariant culture makes "1.5" parse the same on any system locale.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Show(GameObject go)
	{
		Console.WriteLine(go.name + ": active " + go.activeInHierarchy + ", position " + go.transform.position
			+ ", components " + string.Join(", ", go.GetComponents<Component>().Select(c => c.GetType().Name)));
		Animator anim = go.GetComponent<Animator>();
		if (anim != null) Console.WriteLine("  animator true: " + string.Join(", ", anim.TrueBools));
		GUIText text = go.GetComponent<GUIText>();
		if (text != null) Console.WriteLine("  text (size " + text.fontSize + ", enabled " + text.enabled + "): " + text.text);
	}
}
