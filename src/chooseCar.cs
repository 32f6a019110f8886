/*
 * Runs a car selection carousel: 21 spinning models laid along x and a camera swiped sideways by
 * touch, with the car nearest the camera enlarged and reported to GUIscript. Ownership is read
 * from PlayerPrefs keys "price0" to "price20", where 1 means owned. Start marks car 0 owned,
 * darkens each unowned preview and offsets the camera by the saved "chooseCar" index. Each frame
 * the centred car, if owned, becomes "chooseCar" and shows the choose button, and the camera is
 * eased back when swiped past x −16 or 24.
 */
using UnityEngine;

public class chooseCar : MonoBehaviour {

	public Texture blackTex;

	public Transform[] car;
	public Transform chooseCarCam;
	public int spinSpeed = 15;
	public Vector3 targetScale;
	public Vector3 targetScaleBasis;

	public Transform GUIObject;

	public string[] carNameSet;

	float glassDelta;
	float dt;

	public float smoothTime = 0.3F;
	public Vector3 velocity = Vector3.zero;
	/// <summary>
	/// One SmoothDamp velocity per car, sized for the 21 cars the loops index.
	/// </summary>
	Vector3[] scaleVelocity = new Vector3[21];

	// Use this for initialization
	void Start () {
		GUIObject = GameObject.FindGameObjectWithTag ("GUI").transform;
		PlayerPrefs.SetInt ("price0", 1);
		for (int i=0; i<21; i++) {


			if(PlayerPrefs.GetInt("price"+ i.ToString("F0"))==0){
				// Preview objects are numbered from 1, so price key i pairs with "ex" i+1.
				GameObject.Find("ex"+(i+1).ToString("F0")).transform.renderer.material.mainTexture = blackTex;
			}
		}
		// Moves the camera 2 units left per saved index; a saved index of 3 shifts it by −6.
		chooseCarCam.transform.position = new Vector3 (chooseCarCam.transform.position.x - 2 * PlayerPrefs.GetInt ("chooseCar"), chooseCarCam.transform.position.y, chooseCarCam.transform.position.z);

	}
	
	// Update is called once per frame
	void Update () {

		for (int i=0; i<21; i++) {
				car [i].transform.Rotate (Vector3.up * Time.deltaTime * spinSpeed);

				// A car within 1 unit of the camera's x counts as centred and grows toward
				// targetScale.
				if (Mathf.Abs (car [i].transform.position.x - chooseCarCam.transform.position.x) < 1) {
						car [i].transform.localScale = Vector3.SmoothDamp (car [i].transform.localScale, targetScale, ref scaleVelocity [i], smoothTime/2);
						
					if (PlayerPrefs.GetInt ("price"+ i.ToString("F0"))==1) {
					// Writes the selection only when it changes, not on every frame.
					if(PlayerPrefs.GetInt("chooseCar")!=i){
					PlayerPrefs.SetInt ("chooseCar", i);
					}
						GUIObject.gameObject.GetComponent<GUIscript> ().hideChooseCarButton = false;
					} else {
						GUIObject.gameObject.GetComponent<GUIscript> ().hideChooseCarButton = true;
					}

					GUIObject.gameObject.GetComponent<GUIscript> ().carName = carNameSet [i];

				} else {
						car [i].transform.localScale = Vector3.SmoothDamp (car [i].transform.localScale, targetScaleBasis, ref scaleVelocity [i], smoothTime/2);
				}
		}

		// This is not a hard clamp: the camera is only eased back while it is out of range, so a
		// swipe can overshoot for a moment.
		if (chooseCarCam.transform.localPosition.x < -16) {
			print ("MICE!!");
			chooseCarCam.transform.localPosition = Vector3.SmoothDamp(chooseCarCam.transform.localPosition, new Vector3 (-16, chooseCarCam.transform.localPosition.y, chooseCarCam.transform.localPosition.z),ref velocity, smoothTime/2);
		}
		if (chooseCarCam.transform.localPosition.x > 24) {
			print ("MICE!!");
			chooseCarCam.transform.localPosition = Vector3.SmoothDamp(chooseCarCam.transform.localPosition, new Vector3 (24, chooseCarCam.transform.localPosition.y, chooseCarCam.transform.localPosition.z),ref velocity, smoothTime/2);
		}
		if (Input.touchCount == 0)
			return;
		
		Touch touch = Input.touches[0];
		if (touch.phase == TouchPhase.Moved) {
			// Scales the touch delta by frame time over touch sample time; a zero, NaN or infinite
			// ratio, such as when touch.deltaTime is 0, falls back to 1.
			dt = Time.deltaTime/touch.deltaTime;
			if (dt == 0 || float.IsNaN(dt) || float.IsInfinity(dt))
				dt = 1.0f;
			glassDelta = touch.deltaPosition.x*dt/Screen.width;
			// The swipe is taken as a fraction of screen width times 20, so a half-screen swipe
			// moves the camera 10 units.
			chooseCarCam.transform.localPosition = new Vector3 (chooseCarCam.transform.localPosition.x+glassDelta*20, chooseCarCam.transform.localPosition.y, chooseCarCam.transform.localPosition.z);
		}

	}
}
