using UnityEngine;

public class moveCam : MonoBehaviour {

	public Transform mainCar;
	public Texture2D fadeTexture;
	public float fadeTime = 1f;
	public float shakeTime = 0.5f;
	public float shakeAmount = 0.2f;

	private Vector3 basis;
	private float offset;
	private float alpha;
	private int fadeDir;
	private float shaking;

	// Use this for initialization
	void Start () {
		// Keeps its x and y, and its starting offset to the car along z.
		basis = transform.position;
		offset = basis.z - mainCar.position.z;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 shake = Vector3.zero;
		if (shaking > 0) {
			shaking -= Time.deltaTime;
			shake = new Vector3 (Random.Range (-shakeAmount, shakeAmount), Random.Range (-shakeAmount, shakeAmount), 0);
		}
		transform.position = new Vector3 (basis.x, basis.y, mainCar.position.z + offset) + shake;

		alpha += fadeDir * Time.deltaTime / fadeTime;
		if (alpha < 0) alpha = 0;
		if (alpha > 1) alpha = 1;
	}

	public void makeShake () {
		shaking = shakeTime;
	}

	// Fades to black (1) or back (-1); returns the seconds that it takes.
	public float BeginFade (int direction) {
		fadeDir = direction;
		return fadeTime;
	}

	void OnGUI () {
		if (alpha > 0) {
			GUI.color = new Color (0, 0, 0, alpha);
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), fadeTexture);
			GUI.color = Color.white;
		}
	}
}
