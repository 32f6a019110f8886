/*
 * Xunit tests that drive the game end to end: each command string goes to program.command, and
 * results are read back from PlayerPrefs, from the draw list in GUI.frame, from scripts found in
 * frameLoop.objects and from console output captured in log. Xunit builds a new instance for each
 * test, so the constructor resets the shared state before every test. The launch helper boots the
 * game and waits past the splash. Helpers such as crash, startInFreeLane and weave chain taps and
 * waits into game situations that the tests then check. weave sends one command per iteration,
 * chosen from the current traffic positions.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is global state.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test plays the game with the host's commands on the scenes that it builds.
public class gameTests {

	/// <summary>
	/// Receives Console output from the constructor on, so tests can search it for lines such as
	/// the notification and leaderboard messages.
	/// </summary>
	StringWriter log = new StringWriter ();

	// Each test starts from cleared PlayerPrefs, no ads and a fixed random seed.
	public gameTests () {
		PlayerPrefs.DeleteAll ();
		Environment.SetEnvironmentVariable ("ADCOLONY_VIDEO", null);
		Environment.SetEnvironmentVariable ("UNITY_ADS", null);
		// Scores sent to the leaderboard sit in this static dictionary and would otherwise carry
		// over from an earlier test.
		GPGSUnityPlugin.best.Clear ();
		UnityEngine.Random.seed = 3;
		// Console.SetOut is process-wide, one more reason the tests cannot run in parallel.
		Console.SetOut (log);
	}

	static void play (params string[] commands) {
		// Each string is one command such as "tap x y", "wait seconds", "swipe dx" or "key
		// escape", run in the order given.
		foreach (string c in commands) program.command (c);
	}

	// Starts the game and waits out the splash.
	static void launch () {
		program.boot ();
		// 2.1 s clears the splash, which splashShowsTitleThenLoadsScene2 shows still on level 0 at
		// 1.9 s and on level 1 at 2.1 s.
		play ("wait 2.1");
	}

	static bool drew (string text) {
		// frameLoop clears GUI.frame before each OnGUI pass, so this sees only the latest frame's
		// draws, and the text must match exactly, spaces included.
		return GUI.frame.Exists (d => d.text == text);
	}

	static T script<T> () where T : Component {
		// If no object has a T, Find gives null and the GetComponent call on it throws
		// NullReferenceException.
		return frameLoop.objects.Find (g => g.GetComponent<T> () != null).GetComponent<T> ();
	}

	/// <summary>
	/// These are looked up again on each use, so after a level reload they give the new scene's
	/// objects, not the ones held before.
	/// </summary>
	public static GUIscript gui { get { return script<GUIscript> (); } }
	public static Transform car { get { return GameObject.FindGameObjectWithTag ("mainCar").transform; } }
	public static Transform police { get { return GameObject.FindGameObjectWithTag ("police").transform; } }

	// Starts a run in the lane with no traffic (-2).
	static void startInFreeLane () {
		// The tap at 240 550 is the accelerate press, as accelerateStartsTheRun shows, and each
		// tap at 100 300 moves one lane left, so two taps go from lane 0 to -2.
		play ("tap 240 550", "tap 100 300", "wait 0.5", "tap 100 300");
	}

	// Starts a run and steers into the trees right of the road.
	static void crash () {
		// Tests that call this expect the end-of-run screen, with its coin and top lines, to be
		// drawn after these two seconds.
		play ("tap 240 550", "tap 400 300", "wait 2");
	}

	// Passes traffic for a while, then steers right off the road.
	static void scoreAndCrash () {
		startInFreeLane ();
		// Three right taps from lane -2 reach lane 1, and the two seconds let the run end.
		play ("wait 8", "tap 400 300", "tap 400 300", "tap 400 300", "wait 2");
	}

	[Fact]
	public void splashShowsTitleThenLoadsScene2 () {
		program.boot ();
		// Right after boot the splash frame has drawn exactly these two styles, in this order.
		Assert.Equal (new[] { "styleText1", "styleText2" }, GUI.frame.ConvertAll (d => d.style).ToArray ());
		play ("wait 1.9");
		Assert.Equal (0, Application.loadedLevel);
		play ("wait 0.2");
		Assert.Equal (1, Application.loadedLevel);
		Assert.True (drew ("accelerate"));
	}

	[Fact]
	public void firstLaunchGivesCoinsOnceAndSettingsApply () {
		launch ();
		Assert.Equal (300, PlayerPrefs.GetInt ("money"));
		Assert.NotEqual ("", PlayerPrefs.GetString ("sysString"));
		Assert.Equal (1f, AudioListener.volume);
		PlayerPrefs.SetInt ("mute", 1);
		PlayerPrefs.SetInt ("quality", 1);
		// Seeded to 2, so the assert below shows that the saved quality setting raises the level
		// by one on launch.
		QualitySettings.level = 2;
		launch ();
		Assert.Equal (300, gui.money);
		Assert.Equal (0f, AudioListener.volume);
		Assert.Equal (3, QualitySettings.level);
		// a restart reloads the level but is no new launch
		crash ();
		// 240 745 is the restart button, and 1.2 s covers the fade and reload, which
		// restartFadesAndReloadsKeepingCoinsAndBest finds done after 1.1 s.
		play ("tap 240 745", "wait 1.2");
		Assert.Equal (3, QualitySettings.level);
	}

	// sysString holds the ToBinary long: 4h59m does not pay yet, 5h pays 200, and so does a day and 2h.
	[Fact]
	public void freeCoinsAfterFiveHours () {
		// With these flags set, as in the ad tests where money then starts at 0, no first-launch
		// coins are added, so only the elapsed time can change the 100.
		PlayerPrefs.SetInt ("firstPlay", 1);
		PlayerPrefs.SetInt ("first", 1);
		PlayerPrefs.SetInt ("timer", 1);
		PlayerPrefs.SetInt ("money", 100);
		PlayerPrefs.SetString ("sysString", DateTime.Now.AddMinutes (-299).ToBinary ().ToString ());
		launch ();
		crash ();
		Assert.Equal (100, PlayerPrefs.GetInt ("money"));
		// The prize costs 200, as winANewCarForTwoHundredCoins shows, so 100 saved coins leave 100
		// to go.
		Assert.True (drew ("100 coins to go"));
		Assert.True (drew ("    free coins in 0#00"));
		PlayerPrefs.SetString ("sysString", DateTime.Now.AddHours (-5).ToBinary ().ToString ());
		launch ();
		// Each launch reads the stored time again: 100 + 200 = 300 at five hours, then 300 + 200 =
		// 500 at 26 hours, a single 200 and not one per five hours passed.
		Assert.Equal (300, PlayerPrefs.GetInt ("money"));
		Assert.Equal (300, gui.money);
		PlayerPrefs.SetString ("sysString", DateTime.Now.AddHours (-26).ToBinary ().ToString ());
		launch ();
		Assert.Equal (500, PlayerPrefs.GetInt ("money"));
	}

	[Fact]
	public void reminderSentWhileTimerIsZero () {
		launch ();
		// 18000 s is five hours, the same wait the free coins need.
		Assert.Contains ("notification in 18000 s", log.ToString ());
		Assert.Equal (1, PlayerPrefs.GetInt ("timer"));
		// While timer is 1, a launch schedules no reminder and leaves a two-hour-old sysString as
		// it is; once timer is reset to 0, the next launch schedules the reminder and rewrites
		// sysString.
		string old = DateTime.Now.AddHours (-2).ToBinary ().ToString ();
		PlayerPrefs.SetString ("sysString", old);
		// Clearing the captured text lets the DoesNotContain below see only the second launch's
		// output.
		log.GetStringBuilder ().Clear ();
		launch ();
		Assert.DoesNotContain ("notification", log.ToString ());
		Assert.Equal (old, PlayerPrefs.GetString ("sysString"));
		PlayerPrefs.SetInt ("timer", 0);
		launch ();
		Assert.Contains ("notification in 18000 s", log.ToString ());
		Assert.Equal (1, PlayerPrefs.GetInt ("timer"));
		Assert.NotEqual (old, PlayerPrefs.GetString ("sysString"));
	}

	[Fact]
	public void accelerateStartsTheRun () {
		launch ();
		// A tap away from the accelerate button leaves the car at z 0 and the prompt still drawn.
		play ("tap 240 300", "wait 1");
		Assert.True (drew ("accelerate"));
		Assert.Equal (0f, car.position.z);
		play ("tap 240 550", "wait 3");
		Assert.False (drew ("accelerate"));
		// Once the run is on, a score of 0 and the 300 starting coins are drawn.
		Assert.True (drew ("0") && drew ("300"));
		Assert.True (car.position.z > 10);
		Assert.InRange (script<carManager> ().car [0].rigidbody.velocity.z, 5f, 8f);
		Assert.InRange (GameObject.FindGameObjectWithTag ("munt").transform.position.y, 0.6f, 1f);
		Assert.True (police.GetComponent<movePolice> ().canStart);
	}

	[Fact]
	public void tapsSteerOneLaneAndThePoliceFollows () {
		launch ();
		play ("tap 240 550", "tap 100 300", "wait 1");
		Assert.Equal (-1, car.GetComponent<moveCar> ().lane);
		// With precision 1, both values are rounded to one decimal place before they are compared.
		Assert.Equal (-0.5f, car.position.x, 1);
		play ("wait 1.5");
		Assert.Equal (-1, police.GetComponent<movePolice> ().lane);
		play ("tap 400 300", "wait 1");
		Assert.Equal (0.5f, car.position.x, 1);
	}

	[Fact]
	public void trafficAndSceneryComeBackAheadAndPassingScores () {
		launch ();
		startInFreeLane ();
		play ("wait 20");
		Assert.True (gui.score > 10);
		carManager traffic = script<carManager> ();
		// Anything the car has passed is brought back ahead: traffic stays within 10 behind, the
		// truck within 20, scenery within 40 and rocks within 20.
		foreach (Transform t in traffic.car) Assert.True (car.position.z - t.position.z <= 10);
		Assert.True (car.position.z - traffic.truck.position.z <= 20);
		Assert.Equal (traffic.speed [1], traffic.car [2].rigidbody.velocity.z);
		foreach (GameObject g in frameLoop.objects) {
			if (g.GetComponent<moveOmgeving> () != null) Assert.True (car.position.z - g.transform.position.z <= 40);
			if (g.GetComponent<moveRock> () != null) Assert.True (car.position.z - g.transform.position.z <= 20);
		}
	}

	[Fact]
	public void coinsBobAndOneDrivenThroughIsSaved () {
		launch ();
		startInFreeLane ();
		play ("wait 1");
		Transform coin = script<moveMunt> ().munt [0];
		float y = coin.position.y;
		play ("wait 0.2");
		Assert.NotEqual (y, coin.position.y);
		// The coin is moved 3 ahead of the car at the car's own x, so the next second drives
		// through it.
		coin.position = new Vector3 (car.position.x, coin.position.y, car.position.z + 3);
		play ("wait 1");
		// 301 is the 300 starting coins plus one coin, saved at once.
		Assert.Equal (301, PlayerPrefs.GetInt ("money"));
		Assert.Equal (301, gui.money);
		// The collected coin is then moved more than 30 ahead of the car.
		Assert.True (coin.position.z > car.position.z + 30);
		play ("wait 20");
		foreach (Transform t in script<moveMunt> ().munt) Assert.True (car.position.z - t.position.z <= 20);
	}

	// An obstacle with this tag that the test puts on the road.
	static void obstacle (string tag, Vector3 at) {
		// The object gets only a BoxCollider and no Rigidbody, so frameLoop reports its contacts
		// with moving cars but not with other fixed boxes, whose pairs it skips.
		GameObject g = new GameObject (tag);
		g.tag = tag;
		g.AddComponent<BoxCollider> ();
		g.transform.position = at;
	}

	// Drives in lane -1 and dodges into lane -2 when traffic is close ahead, as a player watching
	// the road would, until done() or two minutes have passed.
	static void weave (Func<bool> done) {
		carManager traffic = script<carManager> ();
		// 3600 iterations of at least one frame at 1/30 s each give the two minutes.
		for (int f = 0; f < 3600 && !done (); f++) {
			bool close = false;
			// Lane -1 traffic sits at x -1; a car counts as close from 2.5 behind to 6 ahead of
			// the player, and the truck from 3.5 behind to 7 ahead.
			foreach (Transform t in traffic.car) close |= t.position.x == -1 && t.position.z - car.position.z > -2.5f && t.position.z - car.position.z < 6;
			close |= traffic.truck.position.x == -1 && traffic.truck.position.z - car.position.z > -3.5f && traffic.truck.position.z - car.position.z < 7;
			int lane = car.GetComponent<moveCar> ().lane, want = close ? -2 : -1;
			// Wait while in the wanted lane; otherwise tap left when the car is to its right and
			// right when it is to its left.
			play (lane == want ? "wait 0.03" : lane > want ? "tap 100 300" : "tap 400 300");
		}
	}

	static bool policeFollows () {
		// Forward velocity tells a chasing police car from one stopped after a crash, which the
		// tests expect to stay at 0.
		return car.position.z - police.position.z < 10 && police.rigidbody.velocity.z > 0;
	}

	[Fact]
	public void policeChasesCrashesForTenAndComesBack () {
		launch ();
		play ("tap 240 550");
		weave (policeFollows);
		int score = gui.score;
		// Weave until "+ 10" is drawn, meaning the chasing police has crashed into traffic and the
		// run gained 10.
		weave (() => drew ("+ 10"));
		Assert.True (drew ("+ 10") && gui.score >= score + 10);
		Assert.NotEqual (0.5f, GameObject.FindGameObjectWithTag ("MainCamera").transform.position.x);
		Assert.Equal (0f, police.rigidbody.velocity.z);
		weave (policeFollows);
		Assert.True (policeFollows () && !gui.af);
	}

	[Fact]
	public void policeScoresOncePerCrashAndStaysDownAfterHittingTheCar () {
		launch ();
		startInFreeLane ();
		// Up to 240 half-second waits (two minutes) until the police is close behind.
		for (int i = 0; i < 240 && !policeFollows (); i++) play ("wait 0.5");
		play ("wait 1");
		int score = gui.score;
		// A car box on the police and a boomlinks box 0.5 ahead of it are two crash objects at
		// once, yet the score rises by 10 only once.
		obstacle ("car", police.position);
		obstacle ("boomlinks", police.position + new Vector3 (0, 0, 0.5f));
		// 0.04 s is about one frame of 1/30 s.
		play ("wait 0.04");
		Assert.Equal (score + 10, gui.score);
		for (int i = 0; i < 240 && !policeFollows (); i++) play ("wait 0.5");
		// A car box 1.5 ahead of the player's car ends the run, and the police must then stay put
		// for 30 s.
		obstacle ("car", car.position + new Vector3 (0, 0, 1.5f));
		play ("wait 3");
		Assert.True (gui.af);
		float z = police.position.z;
		play ("wait 30");
		Assert.Equal (z, police.position.z);
		Assert.Equal (0f, police.rigidbody.velocity.z);
	}

	[Fact]
	public void crashEndsTheRunAndSavesTheBest () {
		launch ();
		scoreAndCrash ();
		Assert.True (gui.af && gui.score > 0);
		Assert.True (gui.soundAf.audio.isPlaying);
		Assert.True (drew ("top# " + gui.score));
		Assert.Equal (gui.score, PlayerPrefs.GetInt ("best"));
		Assert.Equal (gui.score, GPGSUnityPlugin.best ["LEADERBOARD_ID"]);
		Assert.Equal (240, gui.RenderResult.width);
		float z = car.position.z;
		// After the crash, steering taps no longer move the car.
		play ("tap 100 300", "wait 1");
		Assert.Equal (z, car.position.z);
	}

	[Fact]
	public void restartFadesAndReloadsKeepingCoinsAndBest () {
		PlayerPrefs.SetInt ("best", 7);
		launch ();
		crash ();
		Assert.True (drew ("top# 7"));
		GUIscript before = gui;
		play ("tap 240 745", "wait 0.5");
		// Half a second into the restart, a texture with a non-zero alpha is drawn over the
		// screen, which is the fade.
		Assert.True (GUI.frame.Exists (d => d.kind == "texture" && d.text != "alpha 0.00"));
		play ("wait 0.6");
		// By 1.1 s the level has reloaded, so gui finds a new GUIscript, while money and best
		// survive through PlayerPrefs.
		Assert.NotSame (before, gui);
		Assert.True (drew ("accelerate"));
		Assert.Equal (300, gui.money);
		Assert.Equal (7, gui.bestScore);
		Assert.Equal (7, PlayerPrefs.GetInt ("best"));
	}

	[Fact]
	public void escapePausesDuringARunAndAsksToQuitElsewhere () {
		launch ();
		play ("key escape");
		Assert.True (drew ("Are you sure \nyou want to quit"));
		// At 430, a tap at 400 answers no to the quit question and a tap at 80 answers yes,
		// setting quit.
		play ("tap 400 430");
		Assert.False (drew ("Are you sure \nyou want to quit"));
		play ("tap 240 550", "key escape");
		Assert.True (drew ("game paused"));
		float z = car.position.z;
		// While paused, time and steering stop, so the car neither moves nor changes lane.
		play ("wait 1", "tap 100 300");
		Assert.Equal (z, car.position.z);
		Assert.Equal (0, car.GetComponent<moveCar> ().lane);
		// 240 430 resumes the run.
		play ("tap 240 430");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (drew ("game paused"));
		// A second Escape undoes the first, so timeScale is 1 again.
		play ("key escape", "key escape");
		Assert.Equal (1f, Time.timeScale);
		// After a crash (right tap, two seconds), Escape asks to quit instead of pausing.
		play ("tap 400 300", "wait 2", "key escape");
		Assert.True (drew ("Are you sure \nyou want to quit"));
		play ("tap 80 430");
		Assert.True (frameLoop.quit);
	}

	[Fact]
	public void settingsToggleAndSave () {
		launch ();
		// 414 755 opens settings; 120 186 toggles mute, 360 186 toggles quality, and 48 30 closes
		// the panel.
		play ("tap 414 755");
		Assert.True (drew ("mute") && drew ("no shadows"));
		int level = QualitySettings.level;
		play ("tap 120 186", "tap 360 186");
		Assert.Equal (1, PlayerPrefs.GetInt ("mute"));
		Assert.Equal (0f, AudioListener.volume);
		Assert.Equal ("orangeBtn", gui.styleMuteBtn.normal.background.name);
		Assert.Equal (1, PlayerPrefs.GetInt ("quality"));
		Assert.Equal (level + 1, QualitySettings.level);
		play ("tap 120 186");
		Assert.Equal (0, PlayerPrefs.GetInt ("mute"));
		Assert.Equal (1f, AudioListener.volume);
		play ("tap 48 30");
		Assert.False (drew ("mute"));
		Assert.True (drew ("accelerate"));
	}

	[Fact]
	public void chooseAnOwnedCarAndDriveIt () {
		// A price entry of 1 marks that car as owned, as the prize test also relies on.
		PlayerPrefs.SetInt ("price2", 1);
		launch ();
		play ("tap 66 755", "wait 1");
		Assert.True (drew ("Mini"));
		// ex3 grows once car 2 is chosen below, so ex2 shows car 1, which is not owned and gets
		// blackTex, and ex3 shows the owned car 2, which gets no texture.
		Assert.Equal ("blackTex", GameObject.Find ("ex2").renderer.material.mainTexture.name);
		Assert.Null (GameObject.Find ("ex3").renderer.material.mainTexture);
		// Each swipe -48 moves on one car: Mini (0), Pickup (1), Taxi (2); only an owned car is
		// saved to chooseCar, so Pickup leaves it at 0.
		play ("swipe -48", "wait 1");
		Assert.True (drew ("Pickup"));
		Assert.False (GUI.frame.Exists (d => d.style == "styleRE"));
		Assert.Equal (0, PlayerPrefs.GetInt ("chooseCar"));
		play ("swipe -48", "wait 2");
		Assert.True (drew ("Taxi"));
		Assert.True (GameObject.Find ("ex3").transform.localScale.x > 1.4f);
		Assert.Equal (2, PlayerPrefs.GetInt ("chooseCar"));
		// 240 750 confirms the choice, and the reloaded scene shows model 2 instead of model 0.
		play ("tap 240 750", "wait 1.2");
		Assert.True (drew ("accelerate"));
		Assert.True (car.GetComponent<moveCar> ().models [2].gameObject.activeSelf);
		Assert.False (car.GetComponent<moveCar> ().models [0].gameObject.activeSelf);
		play ("tap 240 550", "wait 1");
		Assert.True (car.position.z > 0);
	}

	// The prize is "new" when not owned yet and "try again" when it was.
	[Fact]
	public void winANewCarForTwoHundredCoins () {
		launch ();
		crash ();
		Assert.True (drew ("   Win a new car"));
		// 416 305 opens the prize and 240 750 buys it, so 300 - 200 leaves 100 coins.
		play ("tap 416 305", "tap 240 750", "wait 8");
		Assert.Equal (100, PlayerPrefs.GetInt ("money"));
		int won = PlayerPrefs.GetInt ("chooseCar");
		Assert.True (drew (sceneBuilder.carNames [won]) && drew ("new"));
		Assert.Equal (1, PlayerPrefs.GetInt ("price" + won));
		// With all 21 prices marked owned, any car won is one already owned.
		for (int i = 0; i < 21; i++) PlayerPrefs.SetInt ("price" + i, 1);
		PlayerPrefs.SetInt ("money", 200);
		launch ();
		crash ();
		play ("tap 416 305", "tap 240 750", "wait 8");
		Assert.True (drew ("try again"));
		Assert.Equal (0, PlayerPrefs.GetInt ("money"));
	}

	[Fact]
	public void adColonyVideoPaysFifty () {
		PlayerPrefs.SetInt ("first", 1);
		Environment.SetEnvironmentVariable ("ADCOLONY_VIDEO", "1");
		launch ();
		crash ();
		// With first set, money starts at 0, hence 200 to go.
		Assert.True (drew ("200 coins to go") && drew ("      Earn coins"));
		play ("tap 416 400", "wait 4");
		Assert.Equal (50, PlayerPrefs.GetInt ("money"));
		Assert.Equal (50, gui.money);
		Assert.True (drew ("50 coins earned"));
	}

	[Fact]
	public void unityAdsPayByResultAndNoAdShowsTheTimer () {
		// Each result pays its own amount: 30 when finished, 15 when skipped, 0 when failed;
		// PlayerPrefs is cleared every round so money starts from 0.
		foreach ((string result, int pay) in new[] { ("Finished", 30), ("Skipped", 15), ("Failed", 0) }) {
			PlayerPrefs.DeleteAll ();
			PlayerPrefs.SetInt ("first", 1);
			Environment.SetEnvironmentVariable ("UNITY_ADS", result);
			launch ();
			crash ();
			Assert.True (drew ("      Earn coins"));
			play ("tap 416 400", "wait 2");
			Assert.Equal (pay, PlayerPrefs.GetInt ("money"));
			Assert.Equal (pay, gui.money);
		}
		Environment.SetEnvironmentVariable ("UNITY_ADS", null);
		launch ();
		crash ();
		// With no ad available, the Earn coins button gives way to the free-coins timer.
		Assert.False (drew ("      Earn coins"));
		Assert.True (GUI.frame.Exists (d => d.text.StartsWith ("    free coins in ")));
	}

	[Fact]
	public void leaderboardShowsTheBestScoreSent () {
		launch ();
		scoreAndCrash ();
		// 107 745 opens the leaderboard, which is logged with the best score just sent.
		play ("tap 107 745");
		Assert.Contains ("leaderboard LEADERBOARD_ID: best " + gui.score, log.ToString ());
	}
}
