using UnityEngine;

public class moveOmgeving : MonoBehaviour {

	public Transform car;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Leapfrogs this piece 120 units ahead once the car is 40 past it, so pieces spaced 40
		// apart tile the road endlessly.
		if (car.transform.position.z - transform.position.z > 40) {
			gameObject.transform.position=new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,gameObject.transform.position.z+120);
		}
	}
}
