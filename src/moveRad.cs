/*
 * Animates a prize wheel and awards a random car. The wheel spins at 120°/s while startMove is
 * set. Once startMove is cleared, it spins until its z angle reaches 240, then eases to a fixed
 * rotation and starts a timed Invoke chain. In that chain, moveKado slides the gift, dropKado lets
 * it fall, moveForward flies it to moveKadoTarget, destroyRest removes the wheel parts, and
 * showPrice picks the car. Update runs the easing for whichever of movekado, movekado2 and
 * rotatePrice these steps have turned on.
 */
using UnityEngine;

public class moveRad : MonoBehaviour {

	public string[] nameCar;
	private Transform GUIObject;
	public Transform[] price;
	private Transform wonPrice;
	float snelheid=50;

	public Transform kado;
	public Transform kadoDrop;
	public Transform moveKadoTarget;

	public bool startMove;

	public Transform staander;
	public Transform rad1;
	public Transform rad2;

	public Transform[] kadotjes;
	
	bool stop;
	/// <summary>
	/// Makes sure the chain starts only once, because the stopped branch runs every frame.
	/// </summary>
	bool once;

	public Vector3 targetScaleBasis;

	bool movekado;
	bool movekado2;
	bool rotatePrice;

	private Vector3 targetPosition;
	private Vector3 targetPosition2;
	public float smoothTime = 0.3F;
	public float smoothTime2 = 0.3F;
	public float smoothTime3 = 0.3F;
	public float smoothTime4 = 0.3F;
	public Vector3 velocity = Vector3.zero;
	public Vector3 velocity2 = Vector3.zero;
	public Vector3 velocity3 = Vector3.zero;
	public Vector3 velocity4 = Vector3.zero;

	// Use this for initialization
	void Start () {
		startMove = true;
		// Extra spin speed for the shown prize; it drops by 1000 per second, so the prize starts
		// at 1100°/s and slows to about 100°/s after one second.
		snelheid = 1000;
	}
	
	// Update is called once per frame
	void Update () {

		if (startMove) {
			transform.Rotate(Vector3.forward*Time.deltaTime*120);
		} else if (transform.eulerAngles.z < 240 && !stop) {
			transform.Rotate (Vector3.forward*Time.deltaTime*120);
		}else{
			if(transform.eulerAngles.z >= 240 ){
				stop=true;
				if(!once){
					Invoke("moveKado",2);
					once=true;
				}
				transform.localRotation=  Quaternion.Slerp(transform.rotation, Quaternion.Euler (358.42f,337.7388f,45), Time.deltaTime);
			}
		}

		if (movekado) {
			kado.transform.localPosition = Vector3.SmoothDamp (kado.transform.localPosition, targetPosition, ref velocity, smoothTime/2);
		}

		if (movekado2) {
			kadoDrop.transform.position = Vector3.SmoothDamp (kadoDrop.transform.position, moveKadoTarget.position, ref velocity3, smoothTime3/2);
			kadoDrop.transform.localScale = Vector3.SmoothDamp (kadoDrop.transform.localScale, targetScaleBasis, ref velocity2, smoothTime2/2);
		}

		if (rotatePrice) {
			wonPrice.transform.localScale=Vector3.SmoothDamp(wonPrice.transform.localScale,new Vector3(2.5f,2.5f,2.5f), ref velocity4, smoothTime4/2);
			wonPrice.transform.Rotate(Vector3.up*Time.deltaTime*(100+snelheid));
			if(snelheid>0){
			snelheid-=Time.deltaTime*1000;
			}
		}
	}

	void moveKado(){
		targetPosition=new Vector3(kado.transform.localPosition.x,kado.transform.localPosition.y,kado.transform.localPosition.z-2);
		movekado=true;
		Invoke("dropKado",.5f);
	}

	void dropKado(){
		kadoDrop.GetComponent<Rigidbody> ().useGravity = true;
		Invoke ("moveForward", 1f);
	}

	void moveForward(){
		// Removing the Rigidbody ends the physics drop so SmoothDamp can move the gift.
		Destroy (kadoDrop.GetComponent<Rigidbody>());
		movekado2 = true;
		movekado = false;
		Invoke ("destroyRest",0.5f);
	}

	void destroyRest(){
		Destroy (rad1.gameObject);
		Destroy (rad2.gameObject);
		Destroy (staander.gameObject);
		// Assumes kadotjes has at least 8 entries.
		for (int i=0; i<8; i++) {
			Destroy(kadotjes[i].gameObject);
		}
		movekado2 = false;
		Destroy (kadoDrop.gameObject);
		showPrice();
	}

	void showPrice(){
		// Integer range 0–20, matching the 21 price entries and ownership keys.
		int wonCar = Random.Range(0,21);
		Instantiate (price[wonCar]);
		// Finds the new prize by its "price" tag, so the prefab must carry that tag.
		wonPrice = GameObject.FindGameObjectWithTag ("price").transform;
		rotatePrice = true;
		PlayerPrefs.SetInt ("chooseCar", wonCar);
		GUIObject = GameObject.FindGameObjectWithTag ("GUI").transform;
		GUIObject.gameObject.GetComponent<GUIscript> ().btnPrize.audio.Play();
		GUIObject.gameObject.GetComponent<GUIscript> ().winPrice=false;
		// Checks ownership before saving it: a car already owned sets helaas, and a new one sets
		// nieuw; in both cases the car ends up owned and selected.
		if (PlayerPrefs.GetInt ("price" + wonCar.ToString ("F0")) == 1) {
			GUIObject.gameObject.GetComponent<GUIscript> ().helaas = true;
		} else {
			GUIObject.gameObject.GetComponent<GUIscript> ().nieuw = true;
		}
		PlayerPrefs.SetInt ("price" + wonCar.ToString ("F0"), 1);
		GUIObject.gameObject.GetComponent<GUIscript> ().carName = nameCar [wonCar];
	}
}
