/*
 * Shows two boxes drawn from GUI styles near the screen centre for two seconds, then loads
 * "Scene2".
 */
using UnityEngine;

public class splashGUI : MonoBehaviour {

	public GUIStyle styleText1;
	public GUIStyle styleText2;
	int X;
	int Y;

	// Use this for initialization
	void Start () {
		Invoke ("nextLevel",2);
		X=Screen.width;
		Y=Screen.height;
	}

	void nextLevel(){
		Application.LoadLevel ("Scene2");
	}

	void OnGUI () {
		// Sizes come from screen height; for example, with Y at 720 the box is 240 by 60.
		GUI.Box(new Rect(X/2 - Y/6,Y/2 - Y/13, Y/3, Y/12),string.Empty,styleText1);
		GUI.Box(new Rect(X/2 - Y/8,Y/2, Y/4, Y/12),string.Empty,styleText2);
	}

}
