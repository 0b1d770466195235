// The start: the engine's host part. It loads the scenes of Scenes.cs, runs the frames and turns
// typed commands, one a line, into touches, button presses and trigger contacts.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
	/// <summary>
	/// Each form gives the command word and, by its word count, how many words a command line must
	/// have: "click X Y" needs exactly three.
	/// </summary>
	static readonly string[] usage = { "wait S", "click X Y", "press METHOD", "hit A B", "pause", "show" };

	public static void Main() {
		// Uses the prefs file in the working directory, so saved settings last from one run to the
		// next.
		Start("PlayerPrefs.txt");
		string line;
		while ((line = Console.ReadLine()) != null)
			Command(line);
	}

	/// <summary>
	/// Starts afresh: no objects, time scale 1, PlayerPrefs in the given file, then scene 0.
	/// </summary>
	public static void Start(string prefs) {
		Engine.Reset(prefs);
		Engine.scenes = Scenes.names;
		Engine.build = Scenes.Build;
		// Prefabs are made before the first scene is built, since building the game scene hands
		// them to its spawners.
		Scenes.Prefabs();
		Engine.Load(0);
	}

	static float Number(string s) {
		float f;
		// Text that is not a number gives NaN, which Command takes as a bad argument.
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : float.NaN;
	}

	public static void Command(string line) {
		string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines that start with # run no frame.
		if (w.Length == 0 || w[0].StartsWith("#"))
			return;
		string form = usage.FirstOrDefault(u => u.Split(' ')[0] == w[0]);
		if (form == null) {
			Console.WriteLine("unknown command: " + w[0]);
			return;
		}
		// && binds tighter than ||, so only wait and click check their arguments as numbers;
		// "click 400" or "wait x" prints the usage and runs no frame.
		if (form.Split(' ').Length != w.Length || (w[0] == "wait" || w[0] == "click") && w.Skip(1).Any(s => float.IsNaN(Number(s)))) {
			Console.WriteLine("usage: " + form);
			return;
		}
		switch (w[0]) {
		case "wait":
			// Runs S / 0.02 frames, rounded, so "wait 1.9" runs 95 frames, and zero or a negative
			// S runs none; wait returns without the extra frame below.
			for (int n = (int)Math.Round(Number(w[1]) / Engine.frame); n > 0; n--)
				Engine.Frame();
			return;
		case "click":
			// The position is in screen pixels. Setting down makes GetMouseButtonDown(0) true for
			// the one frame run at the end, and that frame then clears it.
			Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0);
			Input.down = true;
			break;
		case "press":
			// DeclaredOnly leaves inherited public methods out, so the method goes to the first
			// script whose own class declares it; the call passes no argument.
			MonoBehaviour script = Engine.objects.SelectMany(g => g.scripts)
				.FirstOrDefault(m => m.GetType().GetMethod(w[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null);
			if (script == null) {
				Console.WriteLine("no script here has " + w[1]);
				return;
			}
			Engine.Send(script, w[1], null);
			break;
		case "hit":
			Collider2D a = Collider(w[1]), b = Collider(w[2]);
			if (a == null || b == null) {
				Console.WriteLine("no object with a collider named " + (a == null ? w[1] : w[2]));
				return;
			}
			// Each side gets OnTriggerEnter2D with the other's collider, A first, as a two-way
			// contact.
			a.gameObject.SendMessage("OnTriggerEnter2D", b);
			b.gameObject.SendMessage("OnTriggerEnter2D", a);
			break;
		case "pause":
			// ToArray copies the list, so handlers that create or remove objects don't change it
			// while it is walked.
			foreach (GameObject g in Engine.objects.ToArray())
				g.SendMessage("OnApplicationPause", true);
			break;
		case "show":
			// show only prints; like wait, it returns before the frame.
			Console.WriteLine("scene " + Scenes.names[Application.loadedLevel] + ", time scale " + Engine.Number(Time.timeScale));
			foreach (GameObject g in Engine.objects.Where(g => g.transform.parent == null))
				Show(g, "  ");
			return;
		}
		// Every other accepted command ends in exactly one frame, so its effect shows at once.
		Engine.Frame();
	}

	static Collider2D Collider(string name) {
		// Takes the first object of that name that has a Collider2D, skipping same-named objects
		// that have none.
		return Engine.objects.Where(g => g.name == name).Select(g => g.GetComponent<Collider2D>()).FirstOrDefault(c => c != null);
	}

	/// <summary>
	/// Prints the object and what its components hold on one line, then each child two spaces
	/// deeper.
	/// </summary>
	static void Show(GameObject g, string indent) {
		string s = indent + g.name + " [" + g.tag + "] at " + g.transform.position + " local " + g.transform.localPosition;
		foreach (Component c in g.components) {
			if (c is Text) s += ", text \"" + ((Text)c).text + "\"";
			if (c is Slider) s += ", value " + Engine.Number(((Slider)c).value);
			if (c is Image) s += ", sprite " + ((Image)c).sprite.name;
			if (c is AudioSource) s += (((AudioSource)c).isPlaying ? ", playing" : ", stopped") + " at volume " + Engine.Number(((AudioSource)c).volume);
			if (c is Rigidbody2D) s += ", velocity " + ((Rigidbody2D)c).velocity;
			if (c is Animator) s += ", trigger " + ((Animator)c).trigger;
		}
		Console.WriteLine(s);
		foreach (GameObject child in g.children)
			Show(child, indent + "  ");
	}
}
