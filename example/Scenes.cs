// The three scenes the scripts load (0 menu, 1 game, 2 scores), built in code as the Unity scenes would hold them; a blank renderer stands for each sprite.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// Besides the Play and Scores buttons wired to LevelController, the menu gets moving bodies
	/// whose tuning values are set here.
	/// </summary>
	public static void Menu() {
		LevelController levels = Make("LevelController").AddComponent<LevelController>();
		Press("Play", levels.OnStartGame);
		Press("Scores", levels.OnScores);
		// Body takes y before the trigger flag and x last, so this one sits at x -2, y 2.
		DronePilot pilot = Body("DronePilot", null, 2, true, -2).AddComponent<DronePilot>();
		pilot.speed = 0.05f;
		pilot.thrust = 0.2f;
		pilot.gravity = 0.1f;
		Body("DroneController", null, 3, false).AddComponent<DroneController>().speed = 0.05f;
		GameObject faller = Body("PlayerController", null, 4, false, 2);
		faller.AddComponent<Rigidbody2D>();
		PlayerController player = faller.AddComponent<PlayerController>();
		player.drag = 5;
		player.horizontalForceMuliplier = 5;
		Body("Boundary", null, 0, true, 3).tag = "Boundary";
		Body("Obstacle", null, -4, false).tag = "Obstacle";
	}

	/// <summary>
	/// Every field is filled in here before any Start runs, because the builder runs inside
	/// LoadPending and Engine.Frame calls Start on new scripts afterwards.
	/// </summary>
	public static void Game() {
		GameObject drone = Make("Drone");
		drone.tag = "Player";
		drone.AddComponent<Collider2D>();
		drone.AddComponent<Rigidbody2D>();
		DronePhysics physics = drone.AddComponent<DronePhysics>();
		physics.thrustY = 12;
		physics.thrustXMultiplier = 1;
		physics.maxThrust = 0.5f;
		physics.recoveryTime = 2;
		physics.flashInterval = 0.2f;
		Sprite("DroneBody", drone, 0);
		// The drone sits at the origin, so these world positions equal the props' offsets from it;
		// Prop1 ends up at (-0.5, 0.3).
		Sprite("Prop1", drone, 0.3f, -0.5f);
		Sprite("Prop2", drone, 0.3f, 0.5f);

		GameObject camera = Make("Main Camera", null, 3);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		PlayerCam cam = camera.AddComponent<PlayerCam>();
		cam.player = drone;
		cam.playerInitYPos = -3;
		Sprite("Blast", null, 0).AddComponent<BlastController>().player = drone;
		Make("DieAnimObject").AddComponent<Animator>();

		GameObject healthHud = Make("HealthHUD");
		HealthController health = healthHud.AddComponent<HealthController>();
		health.healthObjects = new[] { Sprite("Health1", healthHud, 0), Sprite("Health2", healthHud, 0, 0.5f), Sprite("Health3", healthHud, 0, 1) };
		health.posX = -2;
		health.posY = 7;

		GameObject hudPanel = Make("HUDPanel");
		HUDScript hud = hudPanel.AddComponent<HUDScript>();
		hud.txtGameFinished = Label("GameFinished", hudPanel, "You finished the game!");
		hud.txtLoading = Label("Loading", hudPanel, "Loading");
		hud.restartsBetweenAds = 3;
		hud.adTimeOut = 5;

		GameObject canvas = Make("HUDCanvas");
		HudCanvasController canvasController = canvas.AddComponent<HudCanvasController>();
		canvasController.panel = Make("Panel", canvas);
		canvasController.btnRetry = Press("Retry", hud.OnRetry, canvasController.panel);
		canvasController.btnNext = Press("Next", hud.OnNext, canvasController.panel);
		// Next starts switched off, so Find and the printed screen skip it until a script turns it
		// on.
		canvasController.btnNext.gameObject.SetActive(false);
		Press("Home", hud.OnHome, canvasController.panel);

		GameObject controller = Make("GameController");
		foreach (string clip in new[] { "drone", "explosion", "hit", "health" }) {
			// GetComponents returns the four sources in this order: drone, explosion, hit, health.
			controller.AddComponent<AudioSource>().clip = clip;
		}
		GameController game = controller.AddComponent<GameController>();
		game.player = drone;
		game.levels = new[] { Level(1), Level(2), Level(3) };
		game.txtLevel = Label("Level");
		game.txtDistance = Label("Distance");
		game.txtTime = Label("Time");
		game.txtLevelComplete = Label("LevelComplete");
		game.txtBestResult = Label("BestResult");
		game.tutorialObject = Label("Tutorial", null, "Hold a finger on the screen to fly").gameObject;
		game.tutorialObject.AddComponent<TutorialController>();
		game._hudPanel = hudPanel;
	}

	public static void Scores() {
		ScoresController scores = Make("ScoresController").AddComponent<ScoresController>();
		scores.txtScores = Label("Scores");
		Press("Home", scores.OnHome);
	}

	/// <summary>
	/// Each level is built as a template: Obstacle at y 20n, trigger HealthPickup at 30 + 10n,
	/// Ledge at 60 + 10n, so level 2 gives 40, 50 and 80. Engine.Prefab takes the level and its
	/// children out of the live list, so it neither updates nor shows until Instantiate makes a
	/// copy.
	/// </summary>
	private static GameObject Level(int number) {
		GameObject level = Make("Level" + number);
		Body("Obstacle", level, 20 * number, false).AddComponent<ObstacleCollider>().gameObject.tag = "Obstacle";
		Body("HealthPickup", level, 30 + 10 * number, true).AddComponent<HealthCollider>();
		Sprite("Ledge", level, 60 + 10 * number).AddComponent<CollidingLedgeScript>();
		return Engine.Prefab(level);
	}

	/// <summary>
	/// Position is set after the parent, so x and y are world coordinates that Transform turns into
	/// an offset from the parent.
	/// </summary>
	private static GameObject Make(string name, GameObject parent = null, float y = 0, float x = 0) {
		GameObject g = new GameObject(name);
		g.transform.parent = parent?.transform;
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	private static GameObject Sprite(string name, GameObject parent, float y, float x = 0) {
		GameObject g = Make(name, parent, y, x);
		g.AddComponent<Renderer>();
		return g;
	}

	private static GameObject Body(string name, GameObject parent, float y, bool trigger, float x = 0) {
		GameObject g = Sprite(name, parent, y, x);
		g.AddComponent<Collider2D>().isTrigger = trigger;
		return g;
	}

	private static Text Label(string name, GameObject parent = null, string text = "") {
		Text label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The name given here is what the click command looks up with GameObject.Find.
	/// </summary>
	private static Button Press(string name, UnityAction onClick, GameObject parent = null) {
		Button button = Make(name, parent).AddComponent<Button>();
		button.onClick.AddListener(onClick);
		return button;
	}
}
