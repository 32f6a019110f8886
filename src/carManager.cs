/*
 * Moves ten traffic cars and a truck forward along z, moves each one back ahead of the player once
 * it falls behind, and scores each one the player passes. The speed array holds one z velocity per
 * lane group: cars 0–1 and the truck use index 0, cars 2–4 use index 1, cars 5–7 use index 2 and
 * cars 8–9 use index 3. Update sets the velocities every frame, then moves lagging vehicles ahead
 * and counts overtakes through canCount and the GUIscript score. setSpeed rerolls all four lane
 * speeds and works out truckSpeed again from the truck's x.
 */
using UnityEngine;

public class carManager : MonoBehaviour {

	public float[] speed;
	public Transform[] car;
	public Transform truck;
	public Transform mainCar;
	public Transform GUIObject;
	/// <summary>
	/// Indexes 0–9 track the cars and index 10 tracks the truck, so this array needs at least 11
	/// entries.
	/// </summary>
	public bool[] canCount;
	public Vector3 targetPosition;

	/// <summary>
	/// Kept apart from speed because the truck changes lanes; Start seeds it from speed[0].
	/// </summary>
	private float truckSpeed;

	// Use this for initialization
	void Start () {
		truckSpeed = speed [0];
	}

	public void setSpeed(){
		speed[0]= Random.Range(5f,8f);
		speed[1]= Random.Range(5f,8f);
		speed[2]= Random.Range(5f,8f);
		speed[3]= Random.Range(5f,8f);
		// Exact float match on the truck's x: 0 gives index 0, -1 gives 1, -3 gives 2, and any
		// other x gives 3.
		truckSpeed = speed [truck.transform.position.x == 0 ? 0 : truck.transform.position.x == -1 ? 1 : truck.transform.position.x == -3 ? 2 : 3];
	}

	// Update is called once per frame
	void Update () {
		car [0].gameObject.rigidbody.velocity = new Vector3 (0, 0, speed[0]);
		car [1].gameObject.rigidbody.velocity = new Vector3 (0, 0, speed[0]);
		truck.gameObject.rigidbody.velocity = new Vector3 (0, 0, truckSpeed);

		car [2].gameObject.rigidbody.velocity = new Vector3 (0, 0, speed[1]);
		car [3].gameObject.rigidbody.velocity = new Vector3 (0, 0, speed[1]);
		car [4].gameObject.rigidbody.velocity = new Vector3 (0, 0, speed[1]);

		car [5].gameObject.rigidbody.velocity = new Vector3 (0, 0, speed[2]);
		car [6].gameObject.rigidbody.velocity = new Vector3 (0, 0, speed[2]);
		car [7].gameObject.rigidbody.velocity = new Vector3 (0, 0, speed[2]);

		car [8].gameObject.rigidbody.velocity = new Vector3 (0, 0, speed[3]);
		car [9].gameObject.rigidbody.velocity = new Vector3 (0, 0, speed[3]);
		
		for (int i=0; i<10; i++) {
			// A car more than 10 behind is moved ahead; for example, with mainCar at z 96, a car
			// at z 85 is 11 behind.
			if(mainCar.transform.position.z-car[i].transform.position.z>10){
				canCount[i]=true;
				// Starts from this car, so the search finds its own lane's front vehicle.
				targetPosition.z = car[i].transform.position.z;
				// Keeps the farthest z of any vehicle sharing this car's exact x; a truck ahead in
				// that lane sets the target 10 past the truck.
				for(int k=0; k<10; k++){
					if(car[k].transform.position.z > targetPosition.z){
						if(car[k].transform.position.x == car[i].transform.position.x){
						targetPosition.z = car[k].transform.position.z;
						}
					}

					if(truck.transform.position.z > targetPosition.z){
						if(truck.transform.position.x == car[i].transform.position.x){
							targetPosition.z = truck.transform.position.z+10;
						}
					}
				}
				// Keeps x and y and places the car 10 to 29 units past the lane's front vehicle,
				// because integer Random.Range excludes 30.
				car[i].transform.position=new Vector3(car[i].transform.position.x,car[i].transform.position.y,targetPosition.z+Random.Range(10,30));
			}

			// This runs after the move-ahead step, so a car moved this frame is ahead again and
			// only scores once mainCar passes it.
			if(mainCar.transform.position.z-car[i].transform.position.z>0 && canCount[i]){
				GUIObject.gameObject.GetComponent<GUIscript>().score++;
				canCount[i]=false;
			}
		}

		// The truck takes the x of the farthest car ahead of it; if none is ahead,
		// targetPosition.x keeps its last value.
		if(mainCar.transform.position.z-truck.transform.position.z>20){
			canCount[10]=true;
			targetPosition.z = truck.transform.position.z;
			for(int k=0; k<10; k++){
				if(car[k].transform.position.z > targetPosition.z){
					targetPosition.z = car[k].transform.position.z;
					targetPosition.x = car[k].transform.position.x;
				}
				if(targetPosition.x == 0){
					truckSpeed= speed[0];
				}else if(targetPosition.x == -1){
					truckSpeed= speed[1];
				}else if(targetPosition.x == -3){
					truckSpeed= speed[2];
				}else if(targetPosition.x == -4){
					truckSpeed= speed[3];
				}
			}
			// The truck lands 10 to 39 units past that car, in its lane.
			truck.transform.position=new Vector3(targetPosition.x,truck.transform.position.y,targetPosition.z+Random.Range(10,40));
		}

		if(mainCar.transform.position.z-truck.transform.position.z>0 && canCount[10]){
			GUIObject.gameObject.GetComponent<GUIscript>().score++;
			canCount[10]=false;
		}

	}
}
