/*
 * Bobs five coins up and down and moves each one ahead of mainCar once it is 20 units behind.
 * setMunt pushes every coin 50–119 units forward at height .63 and starts the muntDown/muntUp
 * Invoke loop, which flips muntYtarget between .63 and 1 every .3 s. Update eases one shared
 * height toward that target and applies it to all coins.
 */
using UnityEngine;

public class moveMunt : MonoBehaviour {

	public Transform[] munt;
	public Transform mainCar;
	private float posx;
	private float muntYtarget;
	private float target;

	// Use this for initialization
	void Start () {
		// Until setMunt runs, the coins sink toward y −5.
		muntYtarget = -5;
	}
	
	// Update is called once per frame
	void Update () {
		target = Mathf.Lerp (target, muntYtarget, Time.deltaTime*5);
		for (int i = 0; i < 5; i++) {
			munt [i].transform.position = new Vector3 (munt [i].transform.position.x, target, munt [i].transform.position.z);

			if(mainCar.transform.position.z - munt[i].transform.position.z>20){
			int gap = Random.Range (50, 120);
			// Random.Range(0,5) yields 0–4; only 0–3 set posx, so a 4 reuses whatever x was set
			// last.
			int lane = Random.Range(0,5);
				if (lane == 0) {
					posx=-3.5f;
				}
				if (lane == 1) {
					posx=-2.5f;
				}
				if(lane==2){
					posx=-0.5f;
				}
				if (lane == 3) {
					posx=0.5f;
				}
				munt [i].transform.position = new Vector3 (posx, munt [i].transform.position.y, munt [i].transform.position.z + gap);
			}
		}
	}

	public void setMunt(){
		for (int i = 0; i < 5; i++) {
			munt [i].transform.position = new Vector3 (munt [i].transform.position.x, .63f, munt [i].transform.position.z + Random.Range (50, 120));
		}
		muntYtarget = .63f;	
		muntDown ();
	}
	
	void muntDown(){
		muntYtarget=.63f;
		Invoke ("muntUp",.3f);
	}

	void muntUp(){
		muntYtarget = 1f;
		Invoke ("muntDown",.3f);
	}
}
