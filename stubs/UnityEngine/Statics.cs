// Stand-in for the Unity engine (not the engine): its static services.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 480 x 800, while Unity reports the device's screen.
		/// </summary>
		public static int width = 480;
		public static int height = 800;
	}

	public static class Application {
		public static int loadedLevel;

		public static void LoadLevel (int index) {
			frameLoop.pendingLevel = index;
		}

		public static void LoadLevel (string name) {
			LoadLevel (frameLoop.levelNames.IndexOf (name));
		}

		public static void Quit () {
			frameLoop.quit = true;
		}
	}

	public static class QualitySettings {
		public static int level = 3;

		public static void IncreaseLevel () {
			if (level < 5) level++;
		}

		public static void DecreaseLevel () {
			if (level > 0) level--;
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class Debug {

		public static void Log (object message) {
			System.Console.WriteLine (message);
		}

		public static void LogError (object message) {
			System.Console.WriteLine ("error: " + message);
		}
	}

	public static class Input {
		public static Touch[] touches = new Touch[0];
		internal static bool escape;

		public static int touchCount { get { return touches.Length; } }

		public static bool GetKeyDown (KeyCode key) {
			return key == KeyCode.Escape && escape;
		}
	}

	// Kept in a plain text file in the working folder, a "key<tab>value" line each, written at each Set.
	public static class PlayerPrefs {
		/// <summary>
		/// Every Set rewrites this file in the working folder, while Unity keeps prefs in a
		/// platform store and writes them on Save or quit.
		/// </summary>
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs = load ();

		static Dictionary<string, string> load () {
			Dictionary<string, string> d = new Dictionary<string, string> ();
			if (File.Exists (file)) {
				foreach (string line in File.ReadAllLines (file)) {
					string[] kv = line.Split ('\t');
					if (kv.Length == 2) d [kv [0]] = kv [1];
				}
			}
			return d;
		}

		static void save () {
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, string> kv in prefs) lines.Add (kv.Key + "\t" + kv.Value);
			File.WriteAllLines (file, lines);
		}

		public static int GetInt (string key) {
			int value;
			return prefs.ContainsKey (key) && int.TryParse (prefs [key], out value) ? value : 0;
		}

		public static string GetString (string key) {
			return prefs.ContainsKey (key) ? prefs [key] : "";
		}

		public static void SetInt (string key, int value) {
			SetString (key, value.ToString ());
		}

		public static void SetString (string key, string value) {
			prefs [key] = value;
			save ();
		}

		public static void DeleteAll () {
			prefs.Clear ();
			save ();
		}
	}
}
