// The host's part of the game: builds each level's objects when that level loads, as its scene would,
// runs frames at 50 a second, presses what a player would press and prints what the scripts do.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Drives one play-through from outside the scripts. Main registers a builder per level name in
/// Application.levels, and the engine runs the matching builder at the end of the frame in which a
/// load was asked for, after dropping the old level's objects. Main then steps frames through Frame
/// and Run. It presses menu buttons by SendMessage, holds the Vertical axis at 1 and prints Report
/// every 50 frames until a result panel shows, then presses Escape and sends MainMenu.
/// </summary>
static class Program
{
	/// <summary>
	/// At 0.02 s a frame, 50 frames make one game second while Time.timeScale is 1, which Run's
	/// report on every 50th frame relies on.
	/// </summary>
	const float frameTime = 0.02f;
	static string level = "";

	static void Main()
	{
		Application.levels["Preloader"] = Preloader;
		Application.levels["First"] = First;
		Application.levels["MainMenu"] = MainMenu;
		Application.levels["HighWay"] = HighWay;

		Application.streamProgress["HighWay"] = 0;
		Application.LoadLevel("Preloader");
		for (int i = 0; Application.loadedLevelName != "First"; i++)
		{
			// Progress climbs 0.25 a frame and stops at 1: i = 2 gives 0.5 and 2,000,000 bytes,
			// and i = 4 and later give 1 and 4,000,000.
			Application.streamProgress["HighWay"] = Math.Min(1, i * 0.25f);
			Application.streamedBytes = (int)(Application.streamProgress["HighWay"] * 4000000);
			Frame();
		}
		Run(5, () => level == "MainMenu");

		GameObject menu = GameObject.Find("_MenuManager");
		// Each name goes as a message to every component of _MenuManager, and a name that no
		// method matches is ignored; the frame after each press lets a requested load finish.
		foreach (string button in new[] { "GameModes", "CopsAndRobbers", "Medium" })
		{
			Console.WriteLine("Pressed " + button);
			menu.SendMessage(button);
			Frame();
		}

		Input.SetAxis("Vertical", 1);
		// Only the HighWay builder creates _Mustang, so one of the menu messages must have loaded
		// HighWay; otherwise Find gives null and this line throws.
		WinLoseCondition race = GameObject.Find("_Mustang").GetComponent<WinLoseCondition>();
		Run(120, () => race.busted.activeSelf || race.finished.activeSelf, Report);
		Console.WriteLine(race.finished.activeSelf ? "Finished: the finished panel is up" : "Busted: the busted panel is up");

		Input.PressKey(KeyCode.Escape);
		Frame();
		GameObject hud = GameObject.Find("InGameMenu");
		Console.WriteLine("Escape: pause menu up " + hud.GetComponent<InGameManager>().pauseMenu.activeSelf + ", time scale " + Time.timeScale);
		Console.WriteLine("Pressed MainMenu");
		hud.SendMessage("MainMenu");
		Frame();
	}

	static void Frame()
	{
		Engine.Frame(frameTime);
		if (Application.loadedLevelName != level)
		{
			level = Application.loadedLevelName;
			Console.WriteLine("Level loaded: " + level);
		}
	}

	/// <summary>
	/// Runs until the condition holds or seconds / frameTime frames have passed, 250 for 5 s; the
	/// condition is checked before each frame, so one that is already true runs none.
	/// </summary>
	static void Run(float seconds, Func<bool> until, Action everySecond = null)
	{
		for (int i = 1; i <= seconds / frameTime && !until(); i++)
		{
			Frame();
			if (i % 50 == 0)
				everySecond?.Invoke();
		}
	}

	static void Report()
	{
		GameObject player = GameObject.Find("_Mustang");
		CarAI[] awake = UnityEngine.Object.FindObjectsOfType(typeof(CarAI)).Cast<CarAI>().Where(c => c.GetComponent<CarControl>().enabled).ToArray();
		string nearest = awake.Length == 0 ? "-" : awake.Min(c => Vector3.Distance(c.transform.position, player.transform.position)).ToString("F0") + " m";
		Console.WriteLine($"t={Time.time,4:F0}s  road {player.transform.position.z,6:F0} m  speed {player.GetComponent<CarControl>().forwardSpeed,3:F0} m/s  police awake {awake.Length}, nearest {nearest,6}  busted bar {GameObject.Find("BustedBar").GetComponent<UISlider>().sliderValue:F2}");
	}

	static GameObject Make(string name, Vector3 position, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.transform.parent = parent;
		return go;
	}

	/// <summary>
	/// AddComponent wakes each component at once, so fields set after it are in place before Start,
	/// which runs on the next frame, but not yet during Awake or OnEnable.
	/// </summary>
	static void Preloader()
	{
		LoadingScreen loading = Make("LoadingScreen", new Vector3()).AddComponent<LoadingScreen>();
		loading.label = Make("Label", new Vector3()).AddComponent<UILabel>();
		loading.progressBar = Make("ProgressBar", new Vector3()).AddComponent<UISlider>();
	}

	static void First()
	{
		GameObject splash = Make("Splash", new Vector3());
		splash.AddComponent<Renderer>();
		splash.AddComponent<PlayVideo>().movTexture = new MovieTexture();
		LoadLevel next = splash.AddComponent<LoadLevel>();
		next.name = "MainMenu";
		next.time = 2;
	}

	static void MainMenu()
	{
		MenuManager menu = Make("_MenuManager", new Vector3()).AddComponent<MenuManager>();
		menu.mainMenu = Make("MainPanel", new Vector3());
		menu.credits = Make("Credits", new Vector3());
		menu.options = Make("Options", new Vector3());
		menu.gameModes = Make("GameModes", new Vector3());
		menu.carSelection = Make("CarSelection", new Vector3());
		menu.qualityMenu = Make("Quality", new Vector3());
		foreach (GameObject panel in new[] { menu.credits, menu.options, menu.gameModes, menu.carSelection, menu.qualityMenu })
			panel.SetActive(false);
		menu.qualText = Make("QualityLabel", new Vector3()).AddComponent<UILabel>();
		menu.inputText = Make("InputLabel", new Vector3()).AddComponent<UILabel>();
		menu.inputText.text = "Keyboard";
		menu.slider = Make("Volume", new Vector3()).AddComponent<UISlider>();
	}

	static void HighWay()
	{
		GameObject player = Make("_Mustang", new Vector3());
		// A trigger pair needs a Rigidbody on at least one side, and zones have none, so this body
		// is what lets zone triggers reach the player.
		player.AddComponent<Rigidbody>();
		player.AddComponent<Collider>().radius = 2;
		player.AddComponent<CarControl>().maxSpeed = 40;
		AIControl ai = player.AddComponent<AIControl>();
		CheckPoint checkPoint = player.AddComponent<CheckPoint>();
		checkPoint.checkPoint = Make("CheckPointMarker", new Vector3());
		checkPoint.timeToSet = 5;
		WinLoseCondition winLose = player.AddComponent<WinLoseCondition>();
		player.AddComponent<FinishGame>();

		GameObject camera = Make("Main Camera", new Vector3(0, 2, -10));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		CamSmoothLookAtFromPos follow = camera.AddComponent<CamSmoothLookAtFromPos>();
		follow.pos = follow.target = player.transform;
		Spawner spawner = camera.AddComponent<Spawner>();
		spawner.enabled = false;
		spawner.checkpoint = checkPoint;
		spawner.player = player;
		// The template is inactive, so it gets no Start, Update or triggers; a copy made by
		// Instantiate starts active.
		spawner.carToSpawn = Police("PoliceCar", new Vector3(), false);

		GameObject hud = Make("InGameMenu", new Vector3());
		GameObject centre = Make("Centre", new Vector3(), Make("Panel", new Vector3(), hud.transform).transform);
		Make("BustedBar", new Vector3(), centre.transform).AddComponent<UISlider>();
		winLose.busted = Make("Busted", new Vector3(), centre.transform);
		winLose.finished = Make("Finished", new Vector3(), centre.transform);
		hud.AddComponent<InGameManager>().pauseMenu = Make("PauseMenu", new Vector3(), centre.transform);
		winLose.busted.SetActive(false);
		winLose.finished.SetActive(false);
		Make("START", new Vector3()).AddComponent<Node>();

		ai.firstCars = new[] { Police("Police1", new Vector3(-4, 0, -40), true), Police("Police2", new Vector3(4, 0, -60), true) };
		ai.secondCars = new[] { Police("Police3", new Vector3(-4, 0, 500), false), Police("Police4", new Vector3(4, 0, 480), false) };
		ai.mediumCars = ai.firstCars;
		// Overlap needs centres closer than the summed radii, 15 + 2 here, so the player touches
		// zone One from z = 43 to z = 77 while x stays 0.
		Zone("One", 60);
		Zone("Two", 600);
		Zone("FinishLine", 1500);
	}

	/// <summary>
	/// The car is built active, so each component gets Awake and OnEnable as it is added; for an
	/// inactive car, the closing SetActive(false) then sends OnDisable to its enabled behaviours.
	/// </summary>
	static GameObject Police(string name, Vector3 position, bool active)
	{
		GameObject car = Make(name, position);
		car.AddComponent<CarControl>();
		GameObject explosion = Make("Explosion", position);
		explosion.SetActive(false);
		car.AddComponent<CarAI>().explosion = explosion;
		car.AddComponent<CarSettings>();
		car.AddComponent<CarVisuals>();
		car.AddComponent<CarDamage>();
		car.AddComponent<Rigidbody>();
		Collider body = car.AddComponent<Collider>();
		body.isTrigger = true;
		body.radius = 4;
		car.tag = "cop";
		PoliceLights lights = car.AddComponent<PoliceLights>();
		lights.speed = 360;
		lights.light1 = Make("Light1", position, car.transform);
		lights.light2 = Make("Light2", position, car.transform);
		lights.flash = Make("Flash", position, car.transform);
		lights.flash.AddComponent<Light>();
		lights.flash1 = Make("Flash1", position, car.transform);
		lights.flash1.AddComponent<Light>();
		car.SetActive(active);
		return car;
	}

	static void Zone(string tag, float road)
	{
		GameObject zone = Make(tag + "Zone", new Vector3(0, 0, road));
		zone.tag = tag;
		Collider trigger = zone.AddComponent<Collider>();
		trigger.isTrigger = true;
		trigger.radius = 15;
	}
}
