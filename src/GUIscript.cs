/*
 * Draws and runs the whole on-screen interface of a driving game through Unity's immediate-mode
 * GUI: the in-run score and coin counters, pause and quit prompts, a settings screen, a car
 * chooser, and an end-of-run panel with restart, leaderboard, prize and ad-reward buttons. Start
 * loads saved values from PlayerPrefs, works out the free-coin countdown from a stored start time,
 * sets up the ad services and Google Play Games, and sizes fonts from the screen height. Update
 * handles the Escape key, eases the slide offsets and runs the end-of-run actions once. OnGUI
 * reads the shared boolean flags every frame to decide what to draw. Ad callbacks credit coins in
 * a ticking animation, and `money` is kept both in the field and under the "money" key.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using System;

public class GUIscript : MonoBehaviour {

	public Transform startGPGS;

	public Texture2D orangeBtn;
	public Texture2D blueBtn;
	public Texture2D RenderResult;

	//hier komt bluePrize en orangePrize etc
	public Texture2D bluePrize;
	public Texture2D orangePrize;
	public Texture2D blueCar;
	public Texture2D orangeCar;
	public Texture2D blueVideo;
	public Texture2D orangeVideo;

	private string achievementid1 = "ACHIEVEMENT_ID_1";
	private string achievementid2 = "ACHIEVEMENT_ID_2";
	private string achievementid3 = "ACHIEVEMENT_ID_3";
	private string achievementid4 = "ACHIEVEMENT_ID_4";
	private string achievementid5 = "ACHIEVEMENT_ID_5";
	private string leaderboardid = "LEADERBOARD_ID";

	public string url = string.Empty;
	private string plusMin;


	/// <summary>
	/// While true, Update eases `target` each frame; moveFalse clears it three seconds after moveIn
	/// or moveOut.
	/// </summary>
	private bool moveGui;
	private string moveDir = "out";
	public bool af;
	/// <summary>
	/// Horizontal pixel offset that OnGUI adds to the styleText1 box and subtracts from the
	/// styleText2 box, so the two boxes slide in opposite directions; moveIn starts it at -X and
	/// eases it to 0, moveOut eases it toward X.
	/// </summary>
	private float target;
	/// <summary>
	/// Starts at 0 and eases toward -Y/10 while af is set. End-of-run buttons sit at Y +
	/// bottemButtons, so they rise from below the screen into its bottom tenth, while score boxes
	/// subtract it and move down by Y/10.
	/// </summary>
	private float bottemButtons;

	/// <summary>
	/// Screen size captured once in Start; every layout rectangle and font size is a fraction of
	/// these, so a resolution change later is not picked up.
	/// </summary>
	private int X;
	private int Y;

	/// <summary>
	/// Magnitude of the last addScore change, shown in the popup next to plusMin.
	/// </summary>
	private int shownPoints;

	private bool start, chooseCar;
	private bool showMinus;
	/// <summary>
	/// Public flags read by OnGUI: winPrice hides the title buttons and enables the paid prize
	/// button; nieuw and helaas choose the "new" or "try again" caption under carName.
	/// </summary>
	public bool winPrice, nieuw, helaas;
	private bool settings;
	/// <summary>
	/// The first hides the paid prize button and the in-run score once paid; the second hides the
	/// end-of-run prize and ad rows once used or on restart.
	/// </summary>
	private bool hideWinPriceButton, hideWinPriceButton2;
	public bool hideChooseCarButton;
	public bool hideScore;
	public string carName;

	public int score;
	public int bestScore;
	public int money;

	public Camera shareCam;


	public Transform camm;
	public Transform chooseCarCam;
	public Transform chooseCarManager;
	public Transform winPriceManager;
	public Transform mainCar;
	public Transform winPriceObject;


	/// <summary>
	/// afSound makes the end-of-run actions in Update run once per level load; notShown hides all
	/// ad offers once an ad button was pressed.
	/// </summary>
	private bool afSound, amazon, quality, mute, notShown;
	/// <summary>
	/// Static, so it survives Application.LoadLevel and the quality step in Start happens only on
	/// the first load of a launch.
	/// </summary>
	public static bool qualitySet;


	/// <summary>
	/// Coins adCoin still has to add, one per 0.05 s tick.
	/// </summary>
	private int counter = 50;
	public Transform adCoinSound, btnBeep, btnPrize, btnCoins, soundAf, machineSound;


	/// <summary>
	/// Stays true until an ad callback reports a result; after that the "coins earned" box shows
	/// and the ad offers, which need it true, disappear.
	/// </summary>
	private bool canShow = true;


	public GUIStyle styleShadowBtn, styleMuteBtn, styleBack, styleGrey, 
	styleAccelerate,  styleEarned,  styleScoreFinal,  styleScoreFinal2,
	styleMoney,  styleCoinsToGo, styleVideo, styleGreyBox, stylePrize, 
	styleCoin,  styleSet, styleCar,  styleRE,  styleSHARE,  styleLEA,  
	styleText1,  styleText2,  styleScore,  styleScoreS,  styleScore2,
	styleScoreS2,  styleScore3,  styleCarName,  styleMinus;

	public Transform admob;
	private bool pause;
	private bool sure;

	/// <summary>
	/// Amount credited by the last ad, shown in the "coins earned" text.
	/// </summary>
	private int hoeveelCoins = 50;


	//###########GOOGLE GPGS CODE###############
	private void Start () {

	
		//### als eerste ###
		//kijken om waneer de eerste keer de game start, we willen de speler al wat coins geven
		if (PlayerPrefs.GetInt ("firstPlay") == 0) {
			// The launch time is saved as a ToBinary number string so later launches can rebuild
			// it with FromBinary.
			PlayerPrefs.SetString ("sysString", System.DateTime.Now.ToBinary ().ToString ());
			PlayerPrefs.SetInt ("firstPlay", 1);
		}

		
		//### als 2de ###
		currentDate = System.DateTime.Now;

		// After the block above this key is always 1, so the countdown is computed on every
		// launch.
		if (PlayerPrefs.GetInt ("firstPlay") == 1) {

			DateTime oldDate = DateTime.FromBinary (Convert.ToInt64 (PlayerPrefs.GetString ("sysString")));
			print ("oldDate: " + oldDate);

			TimeSpan difference = currentDate.Subtract (oldDate);
			print ("Difference: " + difference);
			// The whole hours of the gap and its Minutes part are used. Example: a 2h15m gap gives
			// 4 - 2 = 2 hours and 60 - 16 = 44 minutes.
			timeleftHour = 4 - (int)difference.TotalHours;
			timeleftMinute = 60 - (difference.Minutes + 1);

			// Example: a 5h10m gap gives 4 - 5 = -1 hours, so 200 coins are credited and the
			// countdown resets to 5#00.
			if ((timeleftHour <= 0 && timeleftMinute < 0) || timeleftHour < 0) {

				// "timer" at 0 makes notificationSender store a new start time in "sysString".
				PlayerPrefs.SetInt ("timer", 0);
				timeleftHour = 5;
				timeleftMinute = 0;

				// The field is reloaded from PlayerPrefs further down, so the stored value is the
				// one that lasts.
				money = money + 200;
				PlayerPrefs.SetInt ("money", PlayerPrefs.GetInt ("money") + 200);
			}

			// Pads the minutes to two digits: 7 becomes "07", 44 stays "44".
			if (timeleftMinute < 10) {
				timeleftMin = "0" + timeleftMinute.ToString ("F0");
			} else
				timeleftMin = timeleftMinute.ToString ("F0");
		}

		
		
		// The false argument leaves Unity Ads out of test mode; AdColony gets its app id and the
		// one zone used later by IsVideoAvailable.
		Advertisement.Initialize ("UNITY_ADS_GAME_ID", false);
		AdColony.Configure ("1.0", "ADCOLONY_APP_ID", 
		                    new string[] { "ADCOLONY_ZONE_ID" });


		// Instantiates the startGPGS prefab only when nothing tagged startGpgs is already in the
		// scene.
		if (!GameObject.FindGameObjectWithTag ("startGpgs")) {
			Instantiate (startGPGS);
		}

		if (!GPGSUnityPlugin.IsSignedIn ()) {
			GPGSUnityPlugin.StartConnections ();
		}


		// A separate "first" key grants 300 starting coins exactly once, on top of the timer grant
		// above.
		if (PlayerPrefs.GetInt ("first") == 0) {
			PlayerPrefs.SetInt ("money", PlayerPrefs.GetInt ("money") + 300);
			PlayerPrefs.SetInt ("first", 1);
		}

		// A stored 0 means sound on with a blue button, 1 means muted with an orange button; the
		// settings toggle writes the same key.
		if (PlayerPrefs.GetInt ("mute") == 0) {
			styleMuteBtn.normal.background = blueBtn;
			AudioListener.volume = 1f;

		} else {
			styleMuteBtn.normal.background = orangeBtn;
			AudioListener.volume = 0f;
		}

		// Moves one step from the project default once a launch; the level outlives a level reload.
		if (PlayerPrefs.GetInt ("quality") == 0) {
			styleShadowBtn.normal.background = blueBtn;
			if (!qualitySet) QualitySettings.DecreaseLevel ();
		} else {
			styleShadowBtn.normal.background = orangeBtn;
			if (!qualitySet) QualitySettings.IncreaseLevel ();
		}
		qualitySet = true;

		X = Screen.width;
		Y = Screen.height;


		// Read after both grants above so the field includes them.
		money = PlayerPrefs.GetInt ("money");
		bestScore = PlayerPrefs.GetInt ("best");


		//fontsizes
		styleAccelerate.fontSize = Y / 40;
		styleShadowBtn.fontSize = Y / 40;
		styleScore.fontSize = Y / 25;
		styleScoreS.fontSize = Y / 25;
		styleScore2.fontSize = Y / 25;
		styleScoreS2.fontSize = Y / 25;
		styleCarName.fontSize = Y / 30;
		styleMinus.fontSize = Y / 25;
		styleScore3.fontSize = Y / 27;
		styleGreyBox.fontSize = Y / 35;
		styleEarned.fontSize = Y / 35;
		styleCoinsToGo.fontSize = Y / 35;
		styleScoreFinal.fontSize = Y / 8;
		styleScoreFinal2.fontSize = Y / 8;

		// Starts the flashOn/flashOff loop, which alternates styles every 0.5 s for the life of
		// this object.
		flashOn ();
	}


	//ServiceNotReadyHandler
	void serviceNotReadyHandler(string error) {
		Debug.Log("Service is not ready");
	}
	
	//ServiceReadyHandler
	void serviceReadyHandler() {
		Debug.Log("Service is ready");
	}



	private string timeleftMin;

	private DateTime currentDate;
	private DateTime oldDate;

	private int timeleftHour;
	private int timeleftMinute;


	void Update () {


		// 2 omgekeerde if's zodat mijn menu's wel open blijft
		if (Input.GetKeyDown (KeyCode.Escape)) {

			// The checks below run in sequence, so each sees flags changed by earlier ones: on the
			// title screen Escape toggles the quit prompt, during a run it toggles pause and the
			// time scale, and in the car chooser it restarts the level.
			if (!start && !this.chooseCar && !settings) {
				sure = !sure;
			}

			if (af && !settings) {
				sure = !sure;
			}

			if (settings) {
				settings = false;
			}


			if (start && !af) {
				pause = !pause;

				if (pause) {
					Time.timeScale = 0f;
				} else {
					Time.timeScale = 1f;
				}
			}

			//voor settings pauze-menu
			if (settings) {
				settings = false;
				pause = false;
				Time.timeScale = 1f;
			}

			//voor available-cars
			if (this.chooseCar) {
				btnBeep.audio.Play ();
				this.chooseCar = false;
				af = false;
				start = true;
				hideScore = true;
				StartCoroutine (RestartLevel ());
			}
		}


		// innen
		if (score < 0) { 
			// Clamps once per frame, so addScore can leave a negative score for at most one frame.
			score = 0;
		}

		if (moveGui) {

			if (moveDir == "in") {
				// Exponential ease driven by Time.deltaTime, so it freezes while the time scale is
				// 0 and its speed depends on frame rate.
				target = Mathf.Lerp (target, 0, Time.deltaTime * 7f);
			}

			if (moveDir == "out") {
				target = Mathf.Lerp (target, X, Time.deltaTime * 2f);
			}
		}

		//als game over
		if (af) {

			// Runs on the first frame with af set; afSound is only reset when the scene reloads.
			if(!afSound){
				soundAf.gameObject.audio.Play();
				afSound = true;

				if(score > bestScore){
					// Submits the larger of score and bestScore.
					GPGSUnityPlugin.SubmitScoreImmediate(leaderboardid, score);
				}
				else
					GPGSUnityPlugin.SubmitScoreImmediate(leaderboardid, bestScore);

				// Counts runs, stopping at 5 because the increment happens only while the value is
				// 4 or less.
				if(PlayerPrefs.GetInt("ads") <= 4){
					PlayerPrefs.SetInt("ads", PlayerPrefs.GetInt("ads") + 1);
				}

				// Take photo
				Invoke("makeShareImg", 1.0f);
			}
			// Eases toward -Y/10 at rate 8; see bottemButtons for how the panel uses it.
			bottemButtons = Mathf.Lerp (bottemButtons, -Y / 10, Time.deltaTime * 8f);
		}
	}

	void submitScoreSucceeded(string leaderboardId){

	}

	void submitScoreFailed(string leaderboardId, string error){

	}



	/// <summary>
	/// Enables shareCam, starts GrabPhoto and disables the camera again in the same frame;
	/// GrabPhoto renders it explicitly at the end of the frame.
	/// </summary>
	void makeShareImg(){
		// Take photo
		shareCam.enabled = true;
		StartCoroutine (GrabPhoto ());
		shareCam.enabled = false;
	}

	/// <summary>
	/// Sets one state of the blinking styles: on the end-of-run panel the coin texts turn black and
	/// the video and prize buttons use orange textures, on the title screen the car button turns
	/// blue. flashOff sets the other state and each schedules the other half a second later.
	/// </summary>
	void flashOn(){

		if (af) {
			styleCoinsToGo.normal.textColor = Color.black;
			styleEarned.normal.textColor = Color.black;
			styleVideo.normal.background = orangeVideo;
			stylePrize.normal.background = orangePrize;
		} else if (!start) {
			styleCar.normal.background = blueCar;
		}

		Invoke ("flashOff", 0.5f);

	}

	void flashOff(){

		if (af) {
			styleCoinsToGo.normal.textColor = Color.yellow;
			styleEarned.normal.textColor = Color.yellow;
			styleVideo.normal.background = blueVideo;
			stylePrize.normal.background = bluePrize;
		} else if (!start) {
			styleCar.normal.background = orangeCar;
		}

		Invoke ("flashOn", 0.5f);

	}


	/// <summary>
	/// target is set after the Invoke, and Update then eases it from -X to 0 so the text boxes
	/// slide in.
	/// </summary>
	void moveIn(){
		moveDir = "in";
		moveGui = true;
		Invoke("moveFalse", 3f);
		target = -X;
	}
	
	/// <summary>
	/// Sets start, which hides the title buttons and shows the in-run score.
	/// </summary>
	public void moveOut(){
		start = true;
		moveDir = "out";
		moveGui = true;
		Invoke("moveFalse", 3f);
	}
	
	void moveFalse(){
		moveGui = false;
	}
	
	/// <summary>
	/// Plays the slide-in, waits for the camera fade time that moveCam.BeginFade returns, then
	/// reloads the current scene, which resets every non-static field here.
	/// </summary>
	IEnumerator RestartLevel(){
		moveIn ();
		float fadeTime = camm.GetComponent<moveCam>().BeginFade(1);
		yield return new WaitForSeconds(fadeTime);
		Application.LoadLevel(Application.loadedLevel);
	}


	/// <summary>
	/// Waits for end of frame, points RenderTexture.active at shareCam's target texture, renders
	/// and copies its pixels into a new Texture2D, then restores the previous active texture. It
	/// needs shareCam.targetTexture to be set.
	/// </summary>
	IEnumerator GrabPhoto(){
		yield return new WaitForEndOfFrame ();
		RenderTexture currentRT = RenderTexture.active;
		RenderTexture.active = shareCam.targetTexture;
		
		shareCam.Render ();
		
		Texture2D image = new Texture2D(shareCam.targetTexture.width, shareCam.targetTexture.height);
		image.ReadPixels(new Rect(0, 0, shareCam.targetTexture.width, shareCam.targetTexture.height), 0, 0);
		image.Apply();
		RenderTexture.active = currentRT;
		
		RenderResult = image;
					
	}



	void OnGUI () {

		//## hier alle GUI die tijdens het spelen te zien zijn
		if (!this.chooseCar && start && !hideScore) {

			if (!winPrice && !hideWinPriceButton && !af) {
				// nieuw alles van score naar groter
				GUI.Box(new Rect (Y / 100 - Y / 200, Y / 100, X - X / 50, Y / 10), "" + score, styleScoreS);

				GUI.Box(new Rect (Y / 100 + Y / 200, Y / 100, X - X / 50, Y / 10), "" + score, styleScoreS);

				GUI.Box(new Rect (Y / 100 - Y / 200, Y / 100 - Y / 200, X - X / 50, Y / 10), "" + score, styleScoreS);

				GUI.Box(new Rect (Y / 100 + Y / 200, Y / 100 - Y / 200, X - X / 50, Y / 10), "" + score, styleScoreS);

				GUI.Box(new Rect (Y / 100 - Y / 200, Y / 100 + Y / 200, X - X / 50, Y / 10), "" + score, styleScoreS);

				GUI.Box(new Rect (Y / 100 + Y / 200, Y / 100 + Y / 200, X - X / 50, Y / 10), "" + score, styleScoreS);

				//
				GUI.Box(new Rect (Y / 100, Y / 100, X - X / 50, Y / 10), "" + score, styleScore);
			}

			// Coin counter near the right edge, drawn with the same outline pattern.
			GUI.Box(new Rect (X - Y / 11 - Y / 200, Y / 100, Y / 20, Y / 10), "" + money, styleScoreS2);
			
			GUI.Box(new Rect (X - Y / 11 + Y / 200, Y / 100, Y / 20, Y / 10), "" + money, styleScoreS2);

			GUI.Box(new Rect (X - Y / 11 - Y / 200, Y / 100 - Y / 200, Y / 20, Y / 10), "" + money, styleScoreS2);

			GUI.Box(new Rect (X - Y / 11 + Y / 200, Y / 100 - Y / 200, Y / 20, Y / 10), "" + money, styleScoreS2);

			GUI.Box(new Rect (X - Y / 11 - Y / 200, Y / 100 + Y / 200, Y / 20, Y / 10), "" + money, styleScoreS2);

			GUI.Box(new Rect (X - Y / 11 + Y / 200, Y / 100 + Y / 200, Y / 20, Y / 10), "" + money, styleScoreS2);

			//		
			GUI.Box(new Rect (X - Y / 11, Y / 100, Y / 20, Y / 10), "" + money, styleScore2);
			
			GUI.Box(new Rect (X - Y / 25, Y / 45, Y / 30, Y / 30), "0", styleScore3);
			GUI.Box(new Rect (X - Y / 26, Y / 40, Y / 40, Y / 38), "", styleCoin);


		}


		//pauze
		if (pause && !sure) {
			// Resume button clears pause and restores the time scale that Update set to 0.
			GUI.Box (new Rect (0, Y / 2.5f, X, Y / 10), "game paused", styleAccelerate);

			if (GUI.Button (new Rect (X / 2 - Y / 14, Y / 2, Y / 7, Y / 12), "", styleRE)) {
				//beep
				btnBeep.audio.Play ();
				pause = false;
				Time.timeScale = 1f;
			}
		}


		//sure
		if (sure) {

			GUI.Box (new Rect (0, Y / 2.5f, X, Y / 10), "Are you sure \nyou want to quit", styleAccelerate);

			// Yes and No sit X/3 left and right of the centre; No also clears pause and restores
			// normal time.
			if (GUI.Button (new Rect (X / 2 - Y / 14 - X / 3, Y / 2, Y / 7, Y / 12), "Yes", styleShadowBtn)) {
				Application.Quit ();
			}
				
			if (GUI.Button (new Rect (X / 2 - Y / 14 + X / 3, Y / 2, Y / 7, Y / 12), "No", styleShadowBtn)) {
				sure = false;
				pause = false;
				Time.timeScale = 1f;
			}
		}

		//settings
		if (settings) {

			// A full-screen grey box behind the settings controls keeps the game view covered.
			GUI.Box (new Rect (0, 0, X, Y), "", styleGrey);

			if (GUI.Button (new Rect (Y / 100, Y / 100, Y / 10, Y / 17), "", styleBack)) {
				settings = false;

			}

			GUI.Box (new Rect (0, Y / 4f, X / 2, Y / 10), "mute", styleAccelerate);
			GUI.Box (new Rect (X / 2, Y / 4f, X / 2, Y / 10), "no shadows", styleAccelerate);

			//button MUTE
			if (GUI.Button (new Rect (X / 4 - X / 10, Y / 5f, X / 5, Y / 15), "", styleMuteBtn)) {
				mute = !mute;

				// The stored "mute" key, not the mute field, decides which way the toggle goes.
				if (PlayerPrefs.GetInt ("mute") == 0) {
					PlayerPrefs.SetInt ("mute", 1);
					//button orange
					styleMuteBtn.normal.background = orangeBtn; 
					AudioListener.volume = 0f;
				} else {
					PlayerPrefs.SetInt ("mute", 0);
					//button blauw
					styleMuteBtn.normal.background = blueBtn; 
					AudioListener.volume = 1f;
				}


			}


			if (GUI.Button (new Rect (X - X / 4 - X / 10, Y / 5f, X / 5, Y / 15), "", styleShadowBtn)) {
				quality = !quality;

				// Each press moves QualitySettings one level up or down, in the same direction
				// Start uses for the stored value.
				if (PlayerPrefs.GetInt ("quality") == 0) {
					PlayerPrefs.SetInt ("quality", 1);
					styleShadowBtn.normal.background = orangeBtn;
					QualitySettings.IncreaseLevel ();
				} else {
					PlayerPrefs.SetInt ("quality", 0);
					styleShadowBtn.normal.background = blueBtn;
					QualitySettings.DecreaseLevel ();
				}
			}
		}



		//## GUI voor smartFear, accelerateBtn en settingsBtn ##
		if (!this.chooseCar && !settings && !sure) {
			GUI.Box (new Rect (X / 2 - Y / 6 + target, Y / 2 - Y / 13, Y / 3, Y / 12), "", styleText1);
			GUI.Box (new Rect (X / 2 - Y / 8 - target, Y / 2, Y / 4, Y / 12), "", styleText2);
		}


		//voor accelerate btn en settings btn
		if (!start && !this.chooseCar && !winPrice && !settings && !sure) {


			GUI.Box (new Rect (0, Y / 1.55f, X, Y / 10), "accelerate", styleAccelerate);

			if (GUI.Button (new Rect (Y / 50, Y - Y / 14 - Y / 50, Y / 8, Y / 14), "", styleCar)) {

				//beep
				btnBeep.audio.Play ();

				// The manager is instantiated before the chooseCarCam tag lookup; the main camera
				// is then disabled and the car is stopped.
				Instantiate (chooseCarManager);
				this.chooseCar = true;
				chooseCarCam = GameObject.FindGameObjectWithTag ("chooseCarCam").transform;
				camm.gameObject.GetComponent<Camera> ().enabled = false;
				mainCar.gameObject.GetComponent<moveCar> ().canMove = false;

			}


			//settings btn
			if (GUI.Button (new Rect (X - Y / 8 - Y / 50, Y - Y / 14 - Y / 50, Y / 8, Y / 14), "", styleSet)) {

				//beep
				btnBeep.audio.Play ();

				settings = true;
				pause = false;
				Time.timeScale = 1f;
			}
		}








		//# GUI voor GAME OVER WINPRICE ###


		//for winPrize with 200 coins
		if (winPrice && !hideWinPriceButton) {
			// Pays the 200-coin prize: saves the new balance, stops moveRad via startMove and
			// plays the machine sound one second later.
			if (GUI.Button (new Rect (X / 2 - Y / 14, Y - Y / 10, Y / 7, Y / 12), "", styleMoney)) {

				btnCoins.audio.Play ();

				Invoke("machine", 1f);
				winPriceObject.gameObject.GetComponent<moveRad> ().startMove = false;
				hideWinPriceButton = true;
				money = money - 200;
				PlayerPrefs.SetInt ("money", money);

			}
		}



		
		if (!start && this.chooseCar) {

			GUI.Box (new Rect (X / 2 - X / 4, Y / 4.5f, X / 2, Y / 2), "" + carName, styleCarName);
	

			if (!hideChooseCarButton) {
				// Sets start and hideScore so the HUD stays hidden until RestartLevel reloads the
				// scene.
				if (GUI.Button (new Rect (X / 2 - Y / 14, Y - Y / 10, Y / 7, Y / 12), "", styleRE)) {

					//beep
					btnBeep.audio.Play ();
					
						this.chooseCar = false;
						af = false;
						start = true;
						hideScore = true;

						StartCoroutine (RestartLevel ());
				}
			}

		}





		// End-of-run panel, shown while no prize, quit prompt or settings screen covers it.
		if (af && !winPrice && !sure && !settings) {

			if (score > bestScore) {
				bestScore = score;
				PlayerPrefs.SetInt ("best", score);
			}

			//best score

			if (!hideWinPriceButton) {
				// Final score and best score use the same outline pattern and move down with
				// bottemButtons.
				GUI.Box (new Rect (X / 2 - Y / 22   + Y / 50 - Y / 100, Y / 8 - Y / 10 - bottemButtons, Y / 11, Y / 10), "" + score, styleScoreFinal);
				
				GUI.Box (new Rect (X / 2 - Y / 22  + Y / 50  + Y / 100, Y / 8 - Y / 10 - bottemButtons, Y / 11, Y / 10), "" + score, styleScoreFinal);

				GUI.Box (new Rect (X / 2 - Y / 22  + Y / 50  - Y / 100, Y / 8 - Y / 100 - Y / 10 - bottemButtons, Y / 11, Y / 10), "" + score, styleScoreFinal);
				
				GUI.Box (new Rect (X / 2 - Y / 22  + Y / 50  + Y / 100, Y / 8 - Y / 100 - Y / 10 - bottemButtons, Y / 11, Y / 10), "" + score, styleScoreFinal);

				GUI.Box (new Rect (X / 2 - Y / 22  + Y / 50  - Y / 100, Y / 8 + Y / 100 - Y / 10 - bottemButtons, Y / 11, Y / 10), "" + score, styleScoreFinal);
				
				GUI.Box (new Rect (X / 2 - Y / 22  + Y / 50  + Y / 100, Y / 8 + Y / 100 - Y / 10 - bottemButtons, Y / 11, Y / 10), "" + score, styleScoreFinal);

				//
				GUI.Box (new Rect (X / 2 - Y / 22  + Y / 50 , Y / 8f - Y / 10 - bottemButtons, Y / 11, Y / 10), "" + score, styleScoreFinal2);

				

				// Resets these font sizes every frame before the best-score boxes use them.
				styleScore.fontSize = Y / 25;
				styleScoreS.fontSize = Y / 25;

				GUI.Box (new Rect (X / 2  - Y / 10 - Y / 200, Y / 3.8f - Y / 10 - bottemButtons, X - X / 50, Y / 10), "top# " + bestScore, styleScoreS);
				
				GUI.Box (new Rect (X / 2  - Y / 10 + Y / 200, Y / 3.8f - Y / 10 - bottemButtons, X - X / 50, Y / 10), "top# " + bestScore, styleScoreS);
				
				GUI.Box (new Rect (X / 2  - Y / 10 - Y / 200, Y / 3.8f - Y / 200 - Y / 10 - bottemButtons, X - X / 50, Y / 10), "top# " + bestScore, styleScoreS);
				
				GUI.Box (new Rect (X / 2  - Y / 10 + Y / 200, Y / 3.8f - Y / 200 - Y / 10 - bottemButtons, X - X / 50, Y / 10), "top# " + bestScore, styleScoreS);
				
				GUI.Box (new Rect (X / 2  - Y / 10 - Y / 200, Y / 3.8f + Y / 200 - Y / 10 - bottemButtons, X - X / 50, Y / 10), "top# " + bestScore, styleScoreS);
				
				GUI.Box (new Rect (X / 2  - Y / 10 + Y / 200, Y / 3.8f + Y / 200 - Y / 10 - bottemButtons, X - X / 50, Y / 10), "top# " + bestScore, styleScoreS);
				
				
				GUI.Box (new Rect (X / 2  - Y / 10, Y / 3.8f - Y / 10 - bottemButtons, X - X / 50, Y / 10), "top# " + bestScore, styleScore);
			}
			
			if (nieuw) {
				GUI.Box (new Rect (X / 2 - X / 4, Y / 4.5f, X / 2, Y / 2), "" + carName, styleCarName);
				GUI.Box (new Rect (X / 2 - X / 4, Y - Y / 6, X / 2, Y / 2), "new", styleCarName);
			}
			
			if (helaas) {
				GUI.Box (new Rect (X / 2 - X / 4, Y / 4.5f, X / 2, Y / 2), "" + carName, styleCarName);
				GUI.Box (new Rect (X / 2 - X / 4, Y - Y / 6, X / 2, Y / 2), "try again", styleCarName);
			}

			//restart btn
			if (GUI.Button (new Rect (X / 2 - Y / 14, Y + bottemButtons, Y / 7, Y / 14), "", styleRE)) {

				//beep
				btnBeep.audio.Play ();

				// The flags set after starting the coroutine take effect at once, since the
				// coroutine only reloads after the fade.
				StartCoroutine (RestartLevel ());
				af = false;
				hideScore = true;
				hideWinPriceButton2 = true;
			}


			//leaderboard btn
			if (GUI.Button (new Rect (X / 2 - Y / 14 - Y / 6, Y + bottemButtons, Y / 7, Y / 14), "", styleLEA)) {

				//beep
				btnBeep.audio.Play ();

				// Starts a sign-in before asking for the leaderboard.
				GPGSUnityPlugin.BeginUserInitiatedSignIn();
				GPGSUnityPlugin.ShowLeaderboard (leaderboardid);
			
			}


			//settings
			if (GUI.Button (new Rect (X / 2 - Y / 14 + Y / 6, Y + bottemButtons, Y / 7, Y / 14), "", styleSet)) {
				//beep
				btnBeep.audio.Play ();
				settings = true;
			}


			//winner met minimale coins
			if (!hideWinPriceButton2 && money > 199) {

				if (!canShow) { //enkel nadat gevideod heeft
					//timing-----
					GUI.Box (new Rect (-Y - bottemButtons * 10 - X / 100, Y / 2.2f, X  * 1.05f, Y / 10), "" + hoeveelCoins + " coins earned", styleEarned);
				}
				
				GUI.Box (new Rect (-Y - bottemButtons * 10 - X / 100, Y / 3, X  * 1.05f, Y / 10), "   Win a new car", styleGreyBox);
				
				if (GUI.Button (new Rect (Y + bottemButtons * 10 + X - Y / 7, Y / 2.85f, Y / 8, Y / 14), "", stylePrize)) {

					btnBeep.audio.Play ();
					Instantiate (winPriceManager);
					winPrice = true;
					winPriceObject = GameObject.FindGameObjectWithTag ("winPrice").transform;
					camm.gameObject.GetComponent<Camera> ().enabled = false;
					mainCar.gameObject.GetComponent<moveCar> ().canMove = false;

					hideWinPriceButton2 = true;
				}

			} else if (!hideWinPriceButton2) {

				if (!canShow){ //enkel nadata gevideod heeft
					//timing-----
					GUI.Box (new Rect (-Y - bottemButtons * 10 - X / 100, Y / 2.2f, X  * 1.05f, Y / 10), "" + hoeveelCoins + " coins earned", styleEarned);
				}

				// With 150 coins this reads "50 coins to go".
				GUI.Box (new Rect (-Y - bottemButtons * 10 - X / 100, Y / 3, X  * 1.05f, Y / 10), "" + (200 - money).ToString("F0")	+ " coins to go", styleCoinsToGo);
			}


			//input video geleerd -> less money
			if(!hideWinPriceButton2 && AdColony.IsVideoAvailable ("ADCOLONY_ZONE_ID") && canShow && !notShown)
			{
				GUI.Box (new Rect (-Y - bottemButtons * 10 - X / 100, Y / 2.2f, X  * 1.05f, Y / 10),"      Earn coins", styleGreyBox);

				if (GUI.Button (new Rect (Y + bottemButtons * 10 + X - Y / 7 , Y / 2.13f, Y / 8, Y / 14), "", styleVideo)){

					btnBeep.audio.Play ();
					ShowAd();
					notShown = true; //reward heavier
				}
			}
			
			else if (!hideWinPriceButton2 && Advertisement.isReady() && canShow && !notShown){
				
				GUI.Box (new Rect (-Y - bottemButtons * 10 - X / 100, Y / 2.2f, X  * 1.05f, Y / 10),"      Earn coins", styleGreyBox);
				
				if (GUI.Button (new Rect (Y + bottemButtons * 10 + X - Y / 7, Y / 2.13f, Y / 8, Y / 14), "", styleVideo)){
					
					btnBeep.audio.Play ();
					ShowRewardedAd();
					notShown = true; //reward heavier
				}

			}
			
			else if(!hideWinPriceButton2 && canShow && !notShown){
				//timing-----
				GUI.Box (new Rect (-Y - bottemButtons * 10 - X / 100, Y / 2.2f, X  * 1.05f, Y / 10), "    free coins in " + timeleftHour + "#" + timeleftMin, styleGreyBox);
			}
		}





		//voor het 1/10 getal
		if (showMinus && !af) {
			


			GUI.Box (new Rect (Y / 100, Y / 20, X - X / 50, Y / 10), "" + plusMin +  " " +  shownPoints , styleMinus);
		}

	}



	void machine(){
		machineSound.audio.Play();

	}


	/// <summary>
	/// Adds one coin and plays a sound every 0.05 s until counter reaches 0: 50 coins take 2.5 s.
	/// It changes only the field; callers save the full amount to PlayerPrefs at once.
	/// </summary>
	void adCoin(){

		if (counter > 0) {
			money++;
			counter--;

			adCoinSound.audio.Play();
			
			Invoke ("adCoin", 0.05f);
		}
	}


	/// <summary>
	/// One coin, saved at once.
	/// </summary>
	public void addMunt(){
		money ++;
		PlayerPrefs.SetInt ("money", money);
	}



	public void addScore(int points){

		if (!af) {
				// points is signed, so a positive value adds and a negative one subtracts. Update
				// clamps the score at zero.
				score += points;
				// Zero counts as a loss: it shows "-" in red. A second call within a second is
				// hidden early by the first call's minusFalse.
				shownPoints = Mathf.Abs (points);

				showMinus = true;

				if (points > 0) {
					plusMin = "+";
					styleMinus.normal.textColor = Color.green;
				} else {
					plusMin = "-";
					styleMinus.normal.textColor = Color.red;
				}

				Invoke ("minusFalse", 1f);
		}
	}

	void minusFalse(){
		showMinus = false;
	}







	/// <summary>
	/// The callbacks are assigned before ShowVideoAd so the finish event reaches this object.
	/// </summary>
	void ShowAd()
	{
		AdColony.OnVideoStarted = OnVideoStarted;
		AdColony.OnVideoFinished = OnVideoFinished;
		
		AdColony.ShowVideoAd();
	}
	
	
	void OnVideoStarted()
	{
		Debug.Log ("Ad playing.");
		AudioListener.volume = 0; // mute all audio while ad plays
	}
	
	
	void OnVideoFinished(bool ad_shown)
	{
		// Cleared whether or not the ad was shown, so the offers stay hidden either way.
		canShow = false;
		Debug.Log ("Ad finished.");
		
		// The AdColony reward is 50 coins, paid only when the ad was shown.
		if (ad_shown) {
			counter = 50;
			hoeveelCoins = 50;
			adCoin ();
			PlayerPrefs.SetInt ("money", PlayerPrefs.GetInt ("money") + hoeveelCoins);
		}

		
		// A stored mute of 0 gives volume 1, a stored 1 gives volume 0.
		AudioListener.volume = 1 - PlayerPrefs.GetInt ("mute"); // resume audio unless muted
	}


	public void ShowRewardedAd(){
		string zoneId = "rewardedVideoZone";
		if (String.IsNullOrEmpty(zoneId)) {
			zoneId = null;
		}
		
		ShowOptions so = new ShowOptions();
		// Pauses the game while the Unity ad shows and routes the result to HandleShowResult.
		so.pause = true;
		so.resultCallback = HandleShowResult;
		Advertisement.Show(zoneId, so);
	}
	
	public void HandleShowResult(ShowResult result) {
		switch (result) {
		// Finished pays 30 coins and Skipped pays 15, each through the adCoin animation plus one
		// PlayerPrefs write. Failed only logs; canShow stays true, but notShown was already set,
		// so no offer comes back.
		case ShowResult.Finished:
				canShow = false;
				Debug.Log ("Ad finished.");
				
				counter = 30;
				hoeveelCoins = 30;
				adCoin ();
				PlayerPrefs.SetInt ("money", PlayerPrefs.GetInt ("money") + hoeveelCoins);
				
				AudioListener.volume = 1 - PlayerPrefs.GetInt ("mute"); // resume audio unless muted
			break;
		case ShowResult.Skipped:
				canShow = false;
				Debug.Log ("Ad finished.");
				
				counter = 15;
				hoeveelCoins = 15;
				adCoin ();
				PlayerPrefs.SetInt ("money", PlayerPrefs.GetInt ("money") + hoeveelCoins);
				
				AudioListener.volume = 1 - PlayerPrefs.GetInt ("mute"); // resume audio unless muted
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}


}
