/*
 * When mainCar enters this coin's trigger, the coin jumps 50–99 units ahead, GUIscript counts a
 * coin, and the attached audio plays.
 */
using UnityEngine;

public class muntTrigger : MonoBehaviour {

	public Transform GUIObject;

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter(Collider other){

		if (other.tag == "mainCar") {
			gameObject.transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z+Random.Range (50, 100));
			GUIObject.gameObject.GetComponent<GUIscript>().addMunt();
			audio.Play();
		}
	}
}
