using UnityEngine;

public class moveRock : MonoBehaviour {
	
	public Transform mainCar;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Moves the rock 50 to 99 units ahead once the car is 20 past it.
		if (mainCar.transform.position.z - transform.position.z > 20) {
			gameObject.transform.position=new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,gameObject.transform.position.z+50+Random.Range(0,50));
		}
	}
}
