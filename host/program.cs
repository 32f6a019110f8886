// The host: starts the game at level 0 on the engine stand-in and plays it from typed commands,
// a line each; after each it prints what the GUI drew in the last frame and a status line.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class program {

	const string usage = "commands: tap X Y, swipe DX, key escape, wait S, quit\n";

	public static void Main () {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Console.Write (usage + boot ());
		string line;
		while (!frameLoop.quit && (line = Console.ReadLine ()) != null) {
			Console.Write (command (line));
		}
	}

	public static string boot () {
		sceneBuilder.register ();
		frameLoop.quit = false;
		// a launch is a new process, so the game's static state starts afresh
		GUIscript.qualitySet = false;
		Time.timeScale = 1;
		frameLoop.load (0);
		frameLoop.frame (new Touch[0], false);
		return show ();
	}

	public static string command (string line) {
		string[] w = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		float[] n = new float[w.Length - 1];
		bool numbers = true;
		for (int i = 1; i < w.Length; i++) numbers &= float.TryParse (w [i], NumberStyles.Float, CultureInfo.InvariantCulture, out n [i - 1]);

		if (w [0] == "tap" && numbers && n.Length == 2) {
			// a touch that begins, and ends on the next frame; y in GUI coordinates
			touch (TouchPhase.Began, n [0], n [1], 0);
			touch (TouchPhase.Ended, n [0], n [1], 0);
		} else if (w [0] == "swipe" && numbers && n.Length == 1) {
			// a drag from the middle of the screen
			touch (TouchPhase.Began, Screen.width / 2, Screen.height / 2, 0);
			touch (TouchPhase.Moved, Screen.width / 2 + n [0], Screen.height / 2, n [0]);
			touch (TouchPhase.Ended, Screen.width / 2 + n [0], Screen.height / 2, 0);
		} else if (w [0] == "key" && w.Length == 2 && w [1] == "escape") {
			frameLoop.frame (new Touch[0], true);
		} else if (w [0] == "wait" && numbers && n.Length == 1) {
			for (int i = 0; i < Math.Round (n [0] / frameLoop.step) && !frameLoop.quit; i++) {
				frameLoop.frame (new Touch[0], false);
			}
		} else if (w [0] == "quit") {
			frameLoop.quit = true;
			return "";
		} else {
			return usage;
		}
		return show ();
	}

	static void touch (TouchPhase phase, float x, float y, float dx) {
		Touch t = new Touch { phase = phase, position = new Vector2 (x, Screen.height - y), deltaPosition = new Vector2 (dx, 0), deltaTime = frameLoop.step };
		frameLoop.frame (new[] { t }, false);
	}

	// What the GUI drew, a line each (shadow copies of one text folded), and the status line.
	public static string show () {
		StringBuilder s = new StringBuilder ();
		for (int i = 0; i < GUI.frame.Count; i++) {
			int n = 1;
			while (i + 1 < GUI.frame.Count && GUI.frame [i].text != "" && GUI.frame [i + 1].text == GUI.frame [i].text && GUI.frame [i + 1].kind == GUI.frame [i].kind) {
				i++;
				n++;
			}
			GUI.drawn d = GUI.frame [i];
			s.AppendFormat ("{0} \"{1}\" {2}{3} at {4:F0},{5:F0} size {6:F0}x{7:F0}{8}\n", d.kind, d.text.Replace ("\n", " "), d.style,
			                d.background == null ? "" : "/" + d.background, d.rect.x, d.rect.y, d.rect.width, d.rect.height, n > 1 ? " (x" + n + ")" : "");
		}
		GameObject car = GameObject.FindGameObjectWithTag ("mainCar");
		if (car == null) return s.Append ("level " + Application.loadedLevel + "\n").ToString ();
		moveCar mc = car.GetComponent<moveCar> ();
		Transform model = Array.Find (mc.models, m => m.gameObject.activeSelf);
		Transform police = GameObject.FindGameObjectWithTag ("police").transform;
		return s.AppendFormat ("car {0}, lane {1}, x {2:F2}, z {3:F2}; police x {4:F2}, z {5:F2}; volume {6}, quality {7}\n", model == null ? "-" : model.gameObject.name,
		                       mc.lane, car.transform.position.x, car.transform.position.z, police.position.x, police.position.z, AudioListener.volume, QualitySettings.level).ToString ();
	}
}
