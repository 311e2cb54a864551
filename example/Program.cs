// The start: does Unity's part for the scripts. Builds the scenes (Scenes.cs), then runs frames, taking a player's input as typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Program {
	public static void Main() {
		// Passing true makes Engine.Frame sleep so frames come about 1/60 s apart; Boot(false)
		// runs them back to back.
		Boot(true);
		for (string line; (line = Console.ReadLine()) != null;) {
			Run(line);
		}
	}

	public static void Boot(bool paced) {
		Engine.paced = paced;
		SceneManager.builders[0] = Scenes.Menu;
		SceneManager.builders[1] = Scenes.Game;
		SceneManager.builders[2] = Scenes.Scores;
		// LoadScene only marks scene 0 as pending; the Frame call below builds the scene and
		// starts its scripts, so the screen printed next already shows the menu.
		SceneManager.LoadScene(0);
		Engine.Frame();
		PrintScreen();
	}

	public static void Run(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = words.FirstOrDefault();
		float x = 0;
		// Both hold and wait need a frame count; an optional third word sets the horizontal axis,
		// parsed with the invariant culture so "-0.5" reads the same on any locale. x stays 0 when
		// that word is left out, so a later command without it sets the axis back to 0.
		if ((command == "hold" || command == "wait") && words.Length > 1 && int.TryParse(words[1], out int frames) && (words.Length == 2 || float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out x))) {
			CrossPlatformInputManager.SetAxis("Horizontal", x);
			for (int i = 0; i < frames; i++) {
				// For "hold 3" the frames get Began, Stationary, Ended; for "hold 1" the only
				// frame gets Began and no Ended follows.
				TouchPhase phase = i == 0 ? TouchPhase.Began : i == frames - 1 ? TouchPhase.Ended : TouchPhase.Stationary;
				// A wait frame has no touches at all, so only time and the axis move.
				Input.touches = command == "hold" ? new[] { new Touch { position = new Vector2(540, 400), phase = phase } } : new Touch[0];
				Engine.Frame();
			}
			// Clearing the touches here keeps later click or contact frames from seeing a finger
			// still down.
			Input.touches = new Touch[0];
		} else if (command == "click" && words.Length == 2) {
			// Find sees only active objects, so a button whose panel is switched off counts as not
			// on the screen.
			Button button = GameObject.Find(words[1])?.GetComponent<Button>();
			if (button == null) {
				Console.WriteLine("no button " + words[1] + " on the screen");
				return;
			}
			button.onClick.Invoke();
			Engine.Frame();
		} else if (command == "contact" && words.Length == 3) {
			Collider2D a = GameObject.Find(words[1])?.GetComponent<Collider2D>(), b = GameObject.Find(words[2])?.GetComponent<Collider2D>();
			if (a == null || b == null) {
				Console.WriteLine("no " + (a == null ? words[1] : words[2]) + " on the screen");
				return;
			}
			// Both colliders get the event, each naming the other, as Unity does for a contact
			// between two bodies.
			if (a.isTrigger || b.isTrigger) {
				a.gameObject.SendMessage("OnTriggerEnter2D", b);
				b.gameObject.SendMessage("OnTriggerEnter2D", a);
			} else {
				a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
				b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
			}
			Engine.Frame();
		} else {
			Console.WriteLine("commands: hold N [x], wait N [x], click NAME, contact A B");
			return;
		}
		PrintScreen();
	}

	/// <summary>
	/// Only active objects are printed: each Text with its name, the button names, and every
	/// renderer's position, marked hidden when disabled.
	/// </summary>
	private static void PrintScreen() {
		GameObject[] shown = Engine.objects.Where(g => g.activeInHierarchy).ToArray();
		Console.WriteLine("scene " + SceneManager.current);
		foreach (Text text in shown.Select(g => g.GetComponent<Text>()).Where(t => t != null)) {
			Console.WriteLine("  " + text.gameObject.name + ": " + text.text.TrimEnd().Replace("\n", "\n    "));
		}
		Console.WriteLine("  buttons: " + string.Join(" ", shown.Where(g => g.GetComponent<Button>() != null).Select(g => g.name)));
		Console.WriteLine("  objects: " + string.Join(", ", shown.Select(g => g.GetComponent<Renderer>()).Where(r => r != null).Select(r => r.gameObject.name + " " + r.transform.position + (r.enabled ? "" : " hidden"))));
		if (Camera.main != null) {
			Console.WriteLine("  camera " + Camera.main.transform.position);
		}
	}
}
