using UnityEngine;

public class moveCar : MonoBehaviour {

	public int lane;
	public bool canMove = true;

	public Transform GUIObject;
	public Transform carManagerObject;
	public Transform muntObject;
	public Transform police;
	public Transform[] models;

	public float maxSpeed = 12;
	public float acceleration = 1;
	public float smoothTime = 0.3F;
	public Vector3 velocity = Vector3.zero;

	private bool driving;
	private bool af;
	private float speed;

	// Use this for initialization
	void Start () {
		// Shows only the car saved in "chooseCar", chosen or won.
		for (int i = 0; i < models.Length; i++) {
			models [i].gameObject.SetActive (i == PlayerPrefs.GetInt ("chooseCar"));
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (af || !canMove) {
			gameObject.rigidbody.velocity = Vector3.zero;
			return;
		}

		// A touch that begins: on the title in the accelerate band it starts the run, during the run
		// the left or right half steers one lane. None while paused.
		if (Input.touchCount > 0 && Input.touches [0].phase == TouchPhase.Began && Time.timeScale > 0) {
			Vector2 pos = Input.touches [0].position;
			float guiY = Screen.height - pos.y;
			if (!driving) {
				if (guiY >= Screen.height / 1.55f && guiY < Screen.height / 1.55f + Screen.height / 10) {
					startRun ();
				}
			} else if (pos.x < Screen.width / 2) {
				lane--;
			} else {
				lane++;
			}
		}

		if (driving) {
			speed = Mathf.Lerp (speed, maxSpeed, acceleration * Time.deltaTime);
		}
		gameObject.rigidbody.velocity = new Vector3 (0, 0, speed);

		// x is lane + 0.5, as for the police and the coins.
		transform.position = Vector3.SmoothDamp (transform.position, new Vector3 (lane + 0.5f, transform.position.y, transform.position.z), ref velocity, smoothTime);
	}

	void startRun () {
		driving = true;
		GUIObject.gameObject.GetComponent<GUIscript> ().moveOut ();
		carManagerObject.gameObject.GetComponent<carManager> ().setSpeed ();
		muntObject.gameObject.GetComponent<moveMunt> ().setMunt ();
		police.gameObject.GetComponent<movePolice> ().canStart = true;
	}

	// Traffic, trees, a train or the police end the run.
	void OnCollisionEnter (Collision collision) {
		string t = collision.gameObject.tag;
		if (t == "car" || t == "boom" || t == "boomlinks" || t == "boomrechts" || t == "trein" || t == "police") {
			af = true;
			GUIObject.gameObject.GetComponent<GUIscript> ().af = true;
		}
	}
}
