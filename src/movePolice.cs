/*
 * Controls a police car that chases mainCar, steering one lane at a time toward the player's lane
 * and around traffic, and is knocked out of play by collisions. While af is set, Update stops the
 * car and winds down its engine pitch. Start begins out of play; tryResetPolice retries every 5 s
 * and, on a 1-in-5 roll when canStart is set, respawns the car 15 units behind mainCar.
 * Self-rescheduling Invoke calls swap the lights every .3 s and copy moveCar.lane every 2 s. A
 * crash takes the car out of play through afInit, which adds 10 to the score, shakes the camera
 * and, unless mainCar was hit, schedules another respawn attempt.
 */
using UnityEngine;

public class movePolice : MonoBehaviour {

	public Transform mainCar;
	public Transform[] car;
	public Transform camm;
	
	public int lane;
	public int currentLane;
	public int nextLane;
	private Vector3 targetPosition;
	
	public bool canMove;
	public bool mustMove;
	
	public int richting;
	
	public Transform leftLight;
	public Transform rightLight;
	
	private bool hitMain;
	
	public Transform GUIObject;
	
	/// <summary>
	/// Set while the police car is out of play; it gates both Update and OnCollisionEnter.
	/// </summary>
	bool af;
	
	public bool canStart;
	
	public float speed = 12;
	public float smoothTime = 0.3F;
	public Vector3 velocity = Vector3.zero;
	
	public bool brake;
	public float brakeSpeed = 5;
	public Transform trail1;
	public Transform trail2;
	
	public float maxSpeed = 12;
	public float brakePower;

	void Awake(){
	}

	// Use this for initialization
	void Start () {
	
		leftLightOn ();
		targetPosition.x = 0.5f;

		setLane ();
		af = true;
		Invoke ("tryResetPolice", 5);
	}

	void leftLightOn(){
		leftLight.gameObject.GetComponent<Light> ().enabled = true;
		rightLight.gameObject.GetComponent<Light> ().enabled = false;
		Invoke ("rightLightOn",.3f);
	}

	void rightLightOn(){
		rightLight.gameObject.GetComponent<Light> ().enabled = true;
		leftLight.gameObject.GetComponent<Light> ().enabled = false;
		Invoke ("leftLightOn",.3f);
	}

	void setLane(){
		lane = mainCar.gameObject.GetComponent<moveCar> ().lane;
		Invoke ("setLane",2f);
	}
	
	// Update is called once per frame
	void Update () {

		if (!af) {
	
			if (mainCar.transform.position.z - gameObject.transform.position.z > 10) {
				// Turns the collider off while the car is more than 10 units behind mainCar.
				gameObject.GetComponent<BoxCollider> ().enabled = false;
			} else {
				gameObject.GetComponent<BoxCollider> ().enabled = true;
			}

		// Takes the lane from x, with lane n centred at x n+0.5; the last i that passes wins. For
		// x 0.5, i 0 and 1 pass and i 2 fails, so currentLane is 0. The car's x must stay below
		// 1.75 for any i to pass.
		for (int i=0; i<8; i++) {
			if (gameObject.transform.position.x-0.5 < 1.25-i) {
				currentLane=1-i;
			}
		}

		// Steps only one lane per frame toward the player's lane.
		if (lane == currentLane) {
			nextLane = currentLane;
		} else if (lane - currentLane < 0) {
			nextLane = currentLane - 1;
		} else {
			nextLane = currentLane + 1;
		}

		// Once the police car gets ahead of mainCar, it brakes.
		if (mainCar.transform.position.z < gameObject.transform.position.z) {
			brake=true;
		}

			if (brake) {
			// Eases toward brakeSpeed; braking ends within .5 of it and the skid trails stop
			// within 1.
			speed = Mathf.Lerp(speed, brakeSpeed, brakePower*Time.deltaTime);		
				if(!trail1.gameObject.GetComponent<ParticleSystem>().isPlaying && !trail2.gameObject.GetComponent<ParticleSystem>().isPlaying){
				trail1.gameObject.GetComponent<ParticleSystem>().Play();
				trail2.gameObject.GetComponent<ParticleSystem>().Play();
				}
				if(speed<brakeSpeed+.5){
				brake=false;
				}

				if(speed< brakeSpeed+1){
				trail1.gameObject.GetComponent<ParticleSystem>().Stop();
				trail2.gameObject.GetComponent<ParticleSystem>().Stop();
				}

			}else if(!af){
				// Holds 6–8 units behind mainCar: closer than 6 aims for maxSpeed−1, farther than
				// 8 aims for maxSpeed+1.
				if(mainCar.transform.position.z - gameObject.transform.position.z<6){
					speed = Mathf.Lerp(speed, maxSpeed-1, brakePower*Time.deltaTime);	
				}else if(mainCar.transform.position.z - gameObject.transform.position.z>8){
					speed = Mathf.Lerp(speed, maxSpeed+1, brakePower*Time.deltaTime);	
				}else{
				speed = Mathf.Lerp(speed, maxSpeed, brakePower*Time.deltaTime);	
				}
			}
			
		gameObject.rigidbody.velocity = new Vector3 (0, 0, speed);
			


			// Yaw and roll follow the sideways SmoothDamp velocity, with roll at half the yaw.
			transform.eulerAngles = new Vector3 (0, velocity.x , velocity.x / 2);

		canMove = true;

		for (int i=0; i<21; i++) {

			// Traffic x is matched against the lane number itself by exact float equality.
			if(car[i].transform.position.x == nextLane){
				// k is how far the car is ahead of the police car, less .5; the target lane is
				// blocked when k is between −1.6 and 5.
				float k=car[i].transform.position.z - .5f - gameObject.transform.position.z;
				if(k > -1.6 && k <5 && i<21){
					canMove=false;	
				}else 
				if(k > -3 && k <10 && i>20){
					canMove=false;
				}
			}
		}

		if (canMove) {
			targetPosition.x = 0.5f + nextLane;
		} else {
			// When blocked, checks whether the current lane has traffic within −1.6 < k < 4.5; if
			// so it tries lane +1 (never lane 2), then lane −1, and if neither is free,
			// targetPosition.x keeps its last value.
			mustMove=false;
			for (int i=0; i<21; i++) {
				if(car[i].transform.position.x == currentLane){
					float k=car[i].transform.position.z - .5f - gameObject.transform.position.z;
					if(k > -1.6 && k < 4.5 && i<21){
						mustMove=true;	
					}else if(k < 10 && i>20){
						mustMove=true;
					}
				}
			}
			if(mustMove){
				canMove=true;
				if(currentLane+1==2){
					canMove=false;
				}
				for (int i=0; i<21; i++) {
					
					if(car[i].transform.position.x == currentLane+1){
						
						float k=car[i].transform.position.z - .5f - gameObject.transform.position.z;
						if(k > -1.6 && k < 4.5 && i<21){
							canMove=false;	
						}else if(k < 10 && i>20){
							canMove=false;
						}
					}
				}
				if(!canMove){
					canMove=true;
					for (int i=0; i<21; i++) {
						
						if(car[i].transform.position.x == currentLane-1){
							
							float k=car[i].transform.position.z - .5f - gameObject.transform.position.z;
							if(k > -1.6 && k < 4.5 && i<21){
								canMove=false;	
							}else if(k < 10 && i>20){
								canMove=false;
							}
						}
					}
				
					if(canMove){
						targetPosition.x = 0.5f + currentLane-1;
					}
				}else{
					targetPosition.x = 0.5f + currentLane+1;
				}

			}else{		
				targetPosition.x = 0.5f + currentLane;
			}
		}
				// Only x is steered; y and z are copied so SmoothDamp moves the car sideways while
				// the rigidbody velocity drives z.
				targetPosition.y=gameObject.transform.position.y;
				targetPosition.z = gameObject.transform.position.z;

				transform.position = Vector3.SmoothDamp (transform.position, targetPosition, ref velocity, smoothTime);

				}else{
				// Out of play: the car is held still and the engine pitch falls by .5 per second
				// until it reaches 0.
				gameObject.rigidbody.velocity=new Vector3(0,0,0);
				audio.pitch = Mathf.Max (0, audio.pitch - Time.deltaTime*.5f);
				}

	}

	void OnCollisionEnter(Collision collision) {	
		// Each obstacle hit gives the player 10 points once per life; hitting the player also
		// stops all further respawns.
		if (!af) {
		if (collision.gameObject.tag == "boom") {
			afInit();

			rightLight.gameObject.audio.Play();
		}
		if (collision.gameObject.tag == "boomlinks") {
			afInit();

			rightLight.gameObject.audio.Play();
		}
		if (collision.gameObject.tag == "boomrechts") {
			afInit();

			rightLight.gameObject.audio.Play();
		}
		if (collision.gameObject.tag == "car") {
			afInit();

			rightLight.gameObject.audio.Play();
		}
		if (collision.gameObject.tag == "mainCar") {
			afInit();
			hitMain=true;
			speed=0;
		}
		if (collision.gameObject.tag == "trein") {
			afInit();

			rightLight.gameObject.audio.Play();
			// A train hit also throws the car 10 units toward −x.
			gameObject.transform.position = new Vector3(transform.position.x-10,transform.position.y,transform.position.z);
		}
		}
	}

	/// <summary>
	/// Always shakes the camera, but the player only gets the points on the first crash of a life.
	/// </summary>
	void afInit(){
		if (!af) {
			GUIObject.gameObject.GetComponent<GUIscript> ().addScore (10);
			af = true;
		}
		camm.gameObject.GetComponent<moveCam> ().makeShake ();
		if(!hitMain){
			// After mainCar is hit, no further respawn attempts are scheduled.
			Invoke ("tryResetPolice", 2f);
		}
		}

	void tryResetPolice(){
		// Random.Range(0,5) returns 0–4, so each attempt has a 1 in 5 chance; a failed attempt
		// retries in 5 s.
		if (Random.Range (0, 5) == 2 && canStart) {
			if(!hitMain){
			resetPolice ();
			}
		} else {
			if(!hitMain){
				Invoke ("tryResetPolice", 5f);
			}
		}
	}

	void resetPolice(){
		audio.pitch=1;
		af = false;
		// Respawns at the player's x and y, 15 units behind.
		gameObject.transform.position = new Vector3 (mainCar.transform.position.x, mainCar.transform.position.y, mainCar.transform.position.z - 15);
	}
}
