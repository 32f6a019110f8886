// Stand-in for the Unity engine's immediate-mode GUI (not the engine): nothing is drawn,
// each frame keeps what OnGUI asked for, so that the host can print it and the tests read it.
using System.Collections.Generic;

namespace UnityEngine {

	public class GUIStyleState {
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle {
		public string name = "";
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState ();
	}

	public static class GUI {

		public class drawn {
			public string kind, text, style, background;
			public Rect rect;
		}

		// what the last frame drew, in order
		public static List<drawn> frame = new List<drawn> ();
		public static Color color = Color.white;
		// the frame's tap in GUI coordinates (origin top-left), until a button takes it
		internal static Vector2? tap;

		static void add (string kind, Rect rect, string text, string style, Texture background) {
			frame.Add (new drawn { kind = kind, rect = rect, text = text, style = style, background = background == null ? null : background.name });
		}

		public static void Box (Rect position, string text, GUIStyle style) {
			add ("box", position, text, style.name, style.normal.background);
		}

		public static bool Button (Rect position, string text, GUIStyle style) {
			add ("button", position, text, style.name, style.normal.background);
			if (tap.HasValue && position.Contains (tap.Value)) {
				tap = null;
				return true;
			}
			return false;
		}

		public static void DrawTexture (Rect position, Texture image) {
			add ("texture", position, "alpha " + color.a.ToString ("F2"), "", image);
		}
	}
}
