// The host's part of the engine: builds level 0 (the splash) and level 1 ("Scene2") in code from
// the real scripts, as the engine would load them from scene files. Art is blank placeholders
// named after the fields that they fill.
using System.Reflection;
using UnityEngine;

public static class sceneBuilder {

	/// <summary>
	/// The 21 names are matched by index: car model i, prize prefab i and the chooser's name list
	/// all use carNames[i]. So the number saved as "chooseCar" picks the model of that name, which
	/// moveCar.Start shows and show() prints. This array itself goes to chooseCar and moveRad, not
	/// a copy.
	/// </summary>
	public static readonly string[] carNames = {
		"Mini", "Pickup", "Taxi", "Van", "Jeep", "Coupe", "Cabrio", "Bus", "Wagon", "Sedan", "Hatchback",
		"Buggy", "Rally", "Muscle", "Sport", "Limo", "Roadster", "Camper", "Hotrod", "Formula", "Tuk-tuk"
	};

	public static void register () {
		// Clearing first keeps a second boot from adding the levels again. levels and levelNames
		// are parallel lists, so a level's number is its position: splash is 0 and Scene2 is 1,
		// the number Application.LoadLevel("Scene2") gets from IndexOf.
		frameLoop.levels.Clear ();
		frameLoop.levelNames.Clear ();
		frameLoop.levels.Add (splash);
		frameLoop.levelNames.Add ("splash");
		frameLoop.levels.Add (scene2);
		frameLoop.levelNames.Add ("Scene2");
	}

	static GameObject obj (string name, string tag, Transform parent, float x, float y, float z) {
		// The constructor adds the object to frameLoop.objects, so it is in the scene at once. A
		// null tag leaves "Untagged".
		GameObject g = new GameObject (name);
		if (tag != null) g.tag = tag;
		// The parent is set before the position, so x, y and z are relative to the parent. For
		// example, a child at local x -5 under a road piece at z 40 sits at (-5, 0, 40).
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3 (x, y, z);
		return g;
	}

	// Fills every style and texture field with a blank placeholder named after the field.
	static T fill<T> (T script) where T : MonoBehaviour {
		// Only public fields are read. Only fields typed exactly GUIStyle, or Texture or a
		// subclass of it, are set; the rest keep their values. The texture's name is what GUI
		// reports as a background: moveCam's fadeTexture becomes a Texture2D named "fadeTexture",
		// so its fade prints as texture "alpha 0.50" /fadeTexture.
		foreach (FieldInfo f in typeof(T).GetFields ()) {
			if (f.FieldType == typeof(GUIStyle)) {
				f.SetValue (script, new GUIStyle { name = f.Name });
			} else if (typeof(Texture).IsAssignableFrom (f.FieldType)) {
				f.SetValue (script, new Texture2D (1, 1) { name = f.Name });
			}
		}
		// Returns the same script, so a caller can set more fields on it, as scene2 does with
		// moveCam.mainCar.
		return script;
	}

	static BoxCollider box (GameObject g, Vector3 center, Vector3 size) {
		BoxCollider b = g.AddComponent<BoxCollider> ();
		// Center and size are measured from the object's own position, so scene2 can shift a box
		// sideways from its object.
		b.center = center;
		b.size = size;
		return b;
	}

	static Transform with<T> (GameObject g) where T : Component, new() {
		// Returns the object's Transform, not the new component, for fields that hold the
		// Transform of an object carrying that component.
		g.AddComponent<T> ();
		return g.transform;
	}

	static void splash () {
		// Level 0 is a single object: the splash script with its styles and textures filled.
		fill (obj ("splash", null, null, 0, 0, 0).AddComponent<splashGUI> ());
	}

	static void scene2 () {
		// The GUI object is made first because the car, the traffic, the police, the coins and the
		// notification sender all keep its transform.
		GameObject gui = obj ("GUI", "GUI", null, 0, 0, 0);
		GUIscript g = fill (gui.AddComponent<GUIscript> ());
		notificationSender n = obj ("notificationSender", null, null, 0, 0, 0).AddComponent<notificationSender> ();
		// 5 * 3600 is 18000 seconds, five hours. repetition stays 0.
		n.notification = new ELANNotification { delay = 5 * 3600 };
		n.GUIObject = gui.transform;

		g.adCoinSound = with<AudioSource> (obj ("adCoinSound", null, null, 0, 0, 0));
		g.btnBeep = with<AudioSource> (obj ("btnBeep", null, null, 0, 0, 0));
		g.btnPrize = with<AudioSource> (obj ("btnPrize", null, null, 0, 0, 0));
		g.btnCoins = with<AudioSource> (obj ("btnCoins", null, null, 0, 0, 0));
		g.soundAf = with<AudioSource> (obj ("soundAf", null, null, 0, 0, 0));
		g.machineSound = with<AudioSource> (obj ("machineSound", null, null, 0, 0, 0));

		// the player's car, lane 0, with its 21 models
		GameObject car = obj ("mainCar", "mainCar", null, 0.5f, 0, 0);
		// moveCar.Update sets rigidbody.velocity on every frame, so the car must have a Rigidbody.
		// Its x of 0.5 is lane 0 plus 0.5, moveCar's rule for lanes.
		car.AddComponent<Rigidbody> ();
		box (car, new Vector3 (0, 0.5f, 0), new Vector3 (0.8f, 1, 2));
		moveCar mc = car.AddComponent<moveCar> ();
		mc.models = new Transform[21];
		// The models are children at the car's own position. They are named from carNames so that
		// the status line can name the active one.
		for (int i = 0; i < 21; i++) mc.models [i] = obj (carNames [i], null, car.transform, 0, 0, 0).transform;
		mc.GUIObject = gui.transform;
		g.mainCar = car.transform;

		GameObject camm = obj ("camm", "MainCamera", null, 0.5f, 3, -6);
		camm.AddComponent<Camera> ();
		// moveCam.Start keeps this x of 0.5, this y of 3 and the z offset of -6 to the car, so the
		// camera trails six behind it.
		fill (camm.AddComponent<moveCam> ()).mainCar = car.transform;
		g.camm = camm.transform;

		Camera share = obj ("shareCam", null, null, 0.5f, 3, -6).AddComponent<Camera> ();
		share.enabled = false;
		// 240 x 400 is half of the 480 x 800 screen on each side.
		share.targetTexture = new RenderTexture (240, 400, 24) { name = "shareTexture" };
		g.shareCam = share;

		// Prefabs stay out of the scene. Each Instantiate runs the builder again, and the builder
		// makes its objects with obj, so every copy is a new tree that is in the scene.
		g.startGPGS = GameObject.prefab ("startGPGS", () => obj ("startGPGS", "startGpgs", null, 0, 0, 0)).transform;
		g.chooseCarManager = GameObject.prefab ("chooseCarManager", chooseCarManager).transform;
		g.winPriceManager = GameObject.prefab ("winPriceManager", winPriceManager).transform;

		// traffic in the lanes x 0, -1, -3 and -4, its colliders 0.5 to the right, and the truck
		GameObject traffic = obj ("carManager", null, null, 0, 0, 0);
		carManager cm = traffic.AddComponent<carManager> ();
		cm.speed = new float[4];
		cm.canCount = new bool[11];
		cm.mainCar = car.transform;
		cm.GUIObject = gui.transform;
		// Entry i of lanes and zs places car i. Index 10, past both arrays, is the truck at x -3
		// and z 100, 4 long instead of 2. canCount gets one flag per vehicle, 11 in all, truck
		// included.
		int[] lanes = { 0, 0, -1, -1, -1, -3, -3, -3, -4, -4 };
		float[] zs = { 25, 55, 15, 40, 70, 20, 45, 75, 30, 60 };
		// obstacles is laid out as cars 0-9, the truck at 10, tree rows at 11-16 (left then right
		// for each road piece) and rocks at 17-20. movePolice gets all 21; carManager gets the
		// first ten as car and index 10 as truck.
		Transform[] obstacles = new Transform[21];
		for (int i = 0; i < 11; i++) {
			float length = i < 10 ? 2 : 4;
			// The "car" tag is one of the tags that make moveCar.OnCollisionEnter end the run.
			GameObject v = obj (i < 10 ? "car" + i : "truck", "car", null, i < 10 ? lanes [i] : -3, 0, i < 10 ? zs [i] : 100);
			v.AddComponent<Rigidbody> ();
			box (v, new Vector3 (0.5f, 0.5f, 0), new Vector3 (0.8f, 1, length));
			obstacles [i] = v.transform;
			cm.canCount [i] = true;
		}
		cm.car = new Transform[10];
		System.Array.Copy (obstacles, cm.car, 10);
		cm.truck = obstacles [10];
		mc.carManagerObject = traffic.transform;

		// road pieces 40 apart with rows of trees on both sides, and rocks beside the road
		for (int i = 0; i < 3; i++) {
			// The pieces sit at z 0, 40 and 80, and each tree box is 40 long, so the rows join end
			// to end.
			GameObject piece = obj ("road" + i, null, null, 0, 0, 40 * i);
			piece.AddComponent<moveOmgeving> ().car = car.transform;
			GameObject left = obj ("boomlinks", "boomlinks", piece.transform, -5, 0, 0);
			GameObject right = obj ("boomrechts", "boomrechts", piece.transform, 1, 0, 0);
			// With center x 0.5, the left box spans x -5 to -4 and the right box spans 1 to 2. The
			// car's x of lane + 0.5 stays between them for lanes -4 to 0, and falls inside a box
			// at lane -5 (x -4.5) or lane 1 (x 1.5).
			box (left, new Vector3 (0.5f, 1, 0), new Vector3 (1, 2, 40));
			box (right, new Vector3 (0.5f, 1, 0), new Vector3 (1, 2, 40));
			obstacles [11 + 2 * i] = left.transform;
			obstacles [12 + 2 * i] = right.transform;
		}
		for (int i = 0; i < 4; i++) {
			// Rocks alternate between x 3 and -8, outside both tree rows, at z 10, 30, 50 and 70.
			// They get no collider.
			GameObject rock = obj ("rock" + i, null, null, i % 2 == 0 ? 3 : -8, 0, 10 + 20 * i);
			rock.AddComponent<moveRock> ().mainCar = car.transform;
			obstacles [17 + i] = rock.transform;
		}

		// The "police" tag is read by show() and is among moveCar's run-ending tags. The police
		// car starts 15 behind the player in lane 0.
		GameObject police = obj ("police", "police", null, 0.5f, 0, -15);
		police.AddComponent<Rigidbody> ();
		box (police, new Vector3 (0, 0.5f, 0), new Vector3 (0.8f, 1, 2));
		police.AddComponent<AudioSource> ();
		movePolice mp = police.AddComponent<movePolice> ();
		mp.mainCar = car.transform;
		mp.car = obstacles;
		mp.camm = camm.transform;
		mp.GUIObject = gui.transform;
		mp.brakePower = 2;
		mp.leftLight = with<Light> (obj ("leftLight", null, police.transform, -0.3f, 1, 0));
		mp.rightLight = with<Light> (obj ("rightLight", null, police.transform, 0.3f, 1, 0));
		mp.rightLight.gameObject.AddComponent<AudioSource> ();
		mp.trail1 = with<ParticleSystem> (obj ("trail1", null, police.transform, -0.3f, 0, -1));
		mp.trail2 = with<ParticleSystem> (obj ("trail2", null, police.transform, 0.3f, 0, -1));
		mc.police = police.transform;

		// coins, hidden below the road until the run starts
		GameObject munt = obj ("moveMunt", null, null, 0, 0, 0);
		moveMunt mm = munt.AddComponent<moveMunt> ();
		mm.mainCar = car.transform;
		mm.munt = new Transform[5];
		// Each coin's x is a lane plus 0.5: -3.5 is lane -4, -2.5 is lane -3, -0.5 is lane -1 and
		// 0.5 is lane 0. The coins are 10 apart, starting at z 10.
		float[] xs = { -3.5f, -2.5f, -0.5f, 0.5f, -2.5f };
		for (int i = 0; i < 5; i++) {
			GameObject coin = obj ("munt" + i, "munt", null, xs [i], -5, 10 + 10 * i);
			coin.AddComponent<AudioSource> ();
			box (coin, Vector3.zero, new Vector3 (0.5f, 0.5f, 0.5f)).isTrigger = true;
			coin.AddComponent<muntTrigger> ().GUIObject = gui.transform;
			mm.munt [i] = coin.transform;
		}
		mc.muntObject = munt.transform;
	}

	// The car chooser: models ex1 to ex21 2 apart from x 0 down, and its camera under a parent
	// that puts local x 24 at world x 0.
	static GameObject chooseCarManager () {
		GameObject root = obj ("chooseCarManager", null, null, 0, 0, 0);
		chooseCar c = fill (root.AddComponent<chooseCar> ());
		c.car = new Transform[21];
		// The models go at x 0, -2, and so on down to -40, each with a Renderer; index i holds
		// ex(i+1).
		for (int i = 0; i < 21; i++) c.car [i] = with<Renderer> (obj ("ex" + (i + 1), null, root.transform, -2 * i, 0, 0));
		GameObject rig = obj ("chooseCarRig", null, root.transform, -24, 1, -4);
		c.chooseCarCam = with<Camera> (obj ("chooseCarCam", "chooseCarCam", rig.transform, 24, 0, 0));
		c.targetScale = new Vector3 (1.5f, 1.5f, 1.5f);
		c.targetScaleBasis = new Vector3 (1, 1, 1);
		c.carNameSet = carNames;
		return root;
	}

	// The prize wheel with its gift and the 21 prize cars.
	static GameObject winPriceManager () {
		GameObject root = obj ("winPriceManager", "winPrice", null, 0, 0, 0);
		moveRad r = root.AddComponent<moveRad> ();
		r.nameCar = carNames;
		r.price = new Transform[21];
		for (int i = 0; i < 21; i++) {
			string name = carNames [i];
			// Copying carNames[i] into a local made inside the loop body gives each builder its
			// own name. A builder that captured i would read i after the loop ends, which is 21.
			r.price [i] = GameObject.prefab (name, () => obj (name, "price", null, 0, 1, 0)).transform;
		}
		r.kado = obj ("kado", null, root.transform, 0, 2, 0).transform;
		r.kadoDrop = with<Rigidbody> (obj ("kadoDrop", null, root.transform, 0, 2, 0));
		r.moveKadoTarget = obj ("moveKadoTarget", null, root.transform, 0, 1, -3).transform;
		r.staander = obj ("staander", null, root.transform, 0, 0, 0).transform;
		r.rad1 = obj ("rad1", null, root.transform, 0, 1, 0).transform;
		r.rad2 = obj ("rad2", null, root.transform, 0, 1, 0).transform;
		r.kadotjes = new Transform[8];
		for (int i = 0; i < 8; i++) r.kadotjes [i] = obj ("kadotje" + i, null, root.transform, 0, 1, 0).transform;
		r.targetScaleBasis = new Vector3 (1, 1, 1);
		return root;
	}
}
