/*
 * Each test drives one fresh Session with typed commands through Play, then checks the printed
 * screen text, components fetched with Find, or best scores read back from disk with Saved.
 * Session boots the menu on a new save folder, so a test starts with no saved bests unless it sets
 * PlayerPrefs or calls Save first. Play returns only the text printed since its previous call, so
 * each assertion sees just the steps in that call.
 */
using System;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One test a job of shared/JOBS.md, in its order.
public class JobTests : Session {
	[Fact]
	public void MenuPlaysSavedLevelAndOpensScores() {
		// The saved level decides which level the menu's Play button starts, and it still applies
		// after a trip to the scores screen, which prints as scene 2.
		PlayerPrefs.SetInt("Level", 2);
		Assert.Contains("scene 2", Play("click Scores"));
		Assert.Contains("Level: Level 2", Play("click Home", "click Play"));
	}

	[Fact]
	public void MenuOptionsSetLevel() {
		PlayerPrefs.SetInt("Level", 3);
		// Replacing builder 0 changes how every later menu load is built; this flag makes Play
		// ignore the saved level 3 and start at level 1.
		SceneManager.builders[0] = () => { Scenes.Menu(); Find<LevelController>("LevelController").startAtFirstLevel = true; };
		Assert.Contains("Level: Level 1", Play("click Scores", "click Home", "click Play"));
		// The second builder makes Play start at levelToTest instead, and LoadScene(0) rebuilds
		// the menu at once so the new builder takes effect.
		SceneManager.builders[0] = () => { Scenes.Menu(); LevelController menu = Find<LevelController>("LevelController"); menu.testaLevel = true; menu.levelToTest = 2; };
		SceneManager.LoadScene(0);
		Assert.Contains("Level: Level 2", Play("wait 1", "click Play"));
	}

	[Fact]
	public void FingerThrustsDroneAndJoystickPushesItWithinMaxThrust() {
		Play("click Play", "hold 60 1");
		Vector3 drone = GameObject.Find("Drone").transform.position;
		// After 60 held frames the drone must have risen and moved sideways only 0.2 to 0.3 units,
		// while the camera, blast and health HUD follow it at offsets of 3, 0 and 7 units.
		Assert.True(drone.y > 0.5f);
		Assert.InRange(drone.x, 0.2f, 0.3f);
		Assert.Equal(drone.y + 3, Camera.main.transform.position.y, 3);
		Assert.Equal(drone.x, GameObject.Find("Blast").transform.position.x);
		Assert.Equal(drone.y + 7, GameObject.Find("HealthHUD").transform.position.y, 3);
	}

	[Fact]
	public void FirstTouchRemovesTutorialAndHudShowsProgress() {
		// The tutorial shows on entry; after 60 held frames it is gone and the HUD shows distance
		// under one metre and time under one second, each with two decimals.
		Assert.Contains("Tutorial:", Play("click Play"));
		string screen = Play("hold 60");
		Assert.DoesNotContain("Tutorial", screen);
		Assert.Contains("Level: Level 1", screen);
		Assert.Matches(@"Distance: 0\.\d\dm\n  Time: 00:00\.\d\d\n", screen);
	}

	[Fact]
	public void ReachingTargetCompletesLevelAndSavesBest() {
		// 600 held frames reach level 1's target, saved as height 100; level 1 is not the last, so
		// Next appears and GameFinished does not.
		string screen = Play("click Play", "hold 600");
		Assert.Contains("LevelComplete: Level 1 Complete!", screen);
		Assert.Contains("BestResult: 100.00m", screen);
		Assert.Contains("buttons: Next Home", screen);
		Assert.DoesNotContain("GameFinished", screen);
		Assert.Equal(100, Saved()[0].Height);
		Assert.True(Saved()[0].Time > TimeSpan.Zero);
	}

	[Fact]
	public void ObstacleCostsHealthAndLastHitDestroysDrone() {
		// Only the text after the last scene dump is checked, so Health3 must be missing from the
		// current state, not from earlier output.
		string screen = Play("click Play", "hold 30", "contact Drone Obstacle", "wait 12");
		Assert.Contains("sound: GameController hit", screen);
		Assert.DoesNotContain("Health3", screen.Substring(screen.LastIndexOf("scene")));
		Assert.Matches(@"DroneBody \([^)]*\) hidden", screen);
		// Hits 121 frames apart fall outside the recovery window, unlike the 60-frame gap in
		// SecondHitWhileRecoveringCostsNoHealth, so each one costs health.
		screen = Play("wait 121", "contact Drone Obstacle", "wait 121", "contact Drone Obstacle", "wait 85");
		Assert.Contains("sound: GameController explosion", screen);
		Assert.Contains("animation: DieAnimObject TriggerDieAnim", screen);
		Assert.DoesNotContain("DroneBody", screen.Substring(screen.LastIndexOf("scene")));
		// 85 frames after the last hit the height is already saved but Retry is not shown yet; 10
		// more frames bring up the Retry and Home buttons.
		Assert.DoesNotContain("Retry", screen);
		Assert.True(Saved()[0].Height > 0);
		Assert.Contains("buttons: Retry Home", Play("wait 10"));
	}

	[Fact]
	public void PickupRestoresFullHealth() {
		// One hit first drops health below full, so the pickup has health to restore.
		Play("click Play", "contact Drone Obstacle");
		string screen = Play("contact Drone HealthPickup");
		Assert.Contains("sound: GameController health", screen);
		Assert.Contains("Health3", screen);
		Assert.DoesNotContain("HealthPickup", screen);
		Assert.Equal(3, Find<GameController>("GameController").GetHealth());
	}

	[Fact]
	public void PanelButtonsRetryNextAndHome() {
		Play("click Play");
		Play(Die);
		string screen = Play("click Retry");
		Assert.Contains("Tutorial:", screen);
		Assert.Contains("Level: Level 1", screen);
		// Retry reloads level 1 with its tutorial; completing it and pressing Next moves to level
		// 2, and completing that and pressing Home returns to scene 0.
		Assert.Contains("Level: Level 2", Play("hold 600", "click Next"));
		Assert.Contains("scene 0", Play("hold 600", "click Home"));
	}

	[Fact]
	public void ScoresScreenListsSavedBests() {
		Save(100, TimeSpan.FromMilliseconds(9520));
		// 9520 ms is shown as 00m 09.52s, and the height is shown with two decimals.
		Assert.Contains("Scores: Level 1: 100.00m (in 00m 09.52s)", Play("click Scores"));
		Assert.Contains("scene 0", Play("click Home"));
	}

	[Fact]
	public void ProgressLastsBetweenRuns() {
		Play("click Play", "hold 600", "click Next");
		// Clearing the static state and booting again acts as a fresh launch, so the scores and
		// level must come back from disk.
		GameState._gs = new GameSettings();
		Program.Boot(false);
		Assert.Contains("Level 1: 100.00m", Play("click Scores"));
		Assert.Contains("Level: Level 2", Play("click Home", "click Play"));
	}

	[Fact]
	public async Task StartsAndBestsGoToAnalyticsAndServer() {
		// Listen points the posts at this listener, and each Receive accepts one connection, so a
		// new Receive starts before each expected post; WaitAsync fails the test after five
		// seconds instead of letting it hang.
		TcpListener server = Listen();
		Task<string> request = Receive(server);
		Assert.Contains("analytics: StartLevel level=1", Play("click Play"));
		Assert.Contains("gameId=4&action=StartGame&data=1", await request.WaitAsync(TimeSpan.FromSeconds(5)));
		request = Receive(server);
		Assert.Contains("analytics: HighScore level=1, height=100", Play("hold 600"));
		Assert.Contains("action=HighScore&data=1-100.00-", await request.WaitAsync(TimeSpan.FromSeconds(5)));
		request = Receive(server);
		// Calling AnalyticsManager directly covers events that no command triggers; the empty Play
		// only collects what GameCompleted printed.
		new AnalyticsManager().OnSplashScreenEntered();
		Assert.Contains("action=OpenGame&data=", await request.WaitAsync(TimeSpan.FromSeconds(5)));
		new AnalyticsManager().GameCompleted();
		Assert.Contains("analytics: GameCompleted", Play());
		server.Stop();
	}

	[Fact]
	public void BackgroundDronesMoveWithFingerAndJoystick() {
		Play("click Play", "hold 600", "click Home");
		DronePilot pilot = Find<DronePilot>("DronePilot");
		DroneController glider = Find<DroneController>("DroneController");
		Rigidbody2D faller = Find<Rigidbody2D>("PlayerController");
		// A touch held for 31 frames should make all three menu drones respond: the pilot climbs
		// to the right, the glider rises to 2.5 to 3, and the faller falls slower than 2.5.
		Play("hold 31 1");
		Assert.True(pilot.velocityY > 0 && pilot.velocityX > 0);
		Assert.InRange(glider.transform.position.y, 2.5f, 3);
		Assert.True(faller.velocity.y > -2.5f);
		// An obstacle contact turns the pilot's vertical speed to between -1.2 and -1; a second
		// contact later turns it upward to 0.8 to 1.
		Play("contact DronePilot Obstacle");
		Assert.InRange(pilot.velocityY, -1.2f, -1);
		// A Boundary contact reverses the glider, and the faller survives its first obstacle
		// contact but not its second.
		Play("contact DroneController Boundary", "contact PlayerController Obstacle");
		Assert.True(glider.velocityX < 0);
		Assert.NotNull(GameObject.Find("PlayerController"));
		Play("wait 60");
		Assert.True(pilot.velocityY < -1);
		Assert.InRange(glider.transform.position.y, 0, 1);
		Play("contact DronePilot Obstacle");
		Assert.InRange(pilot.velocityY, 0.8f, 1);
		Assert.DoesNotContain("PlayerController", Play("contact PlayerController Obstacle"));
	}

	[Fact]
	public void BestTimeIsStoredTimeOfCurrentLevel() {
		Play("click Play");
		GameController game = Find<GameController>("GameController");
		// Before any run completes no time is stored, so the best time is zero.
		Assert.Equal(TimeSpan.Zero, game.GetBestTime());
		Play("hold 600");
		Assert.Equal(Saved()[0].Time, game.GetBestTime());
	}

	[Fact]
	public void InputQueriesAnswerFromEngineInputAndCamera() {
		Play("click Play");
		InputController input = new InputController();
		// Input's key set and touch array can be written directly; these six keys answer all six
		// key queries.
		Input.keysDown.UnionWith(new[] { KeyCode.A, KeyCode.D, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.DownArrow });
		Assert.True(input.IsCycleDownPressed() && input.IsCycleUpPressed() && input.IsMoveLeftPressed() && input.IsMoveRightPressed() && input.IsMoveUpPressed() && input.IsMoveDownPressed());
		Input.keysDown.Clear();
		Assert.False(input.IsCycleDownPressed() || input.IsMoveUpPressed());
		Input.touches = new[] { new Touch { position = new Vector2(540, 960), phase = TouchPhase.Began } };
		Assert.True(input.IsScreenTouchedClicked(out Vector2 touch));
		Assert.Equal(540, touch.x);
		Assert.Equal(0.5f, input.GetViewportTouchPosX());
		// Update must run before GetWorldTouchPos, whose y is then the camera's y.
		input.Update();
		Assert.Equal(Camera.main.transform.position.y, input.GetWorldTouchPos().y, 3);
		Assert.False(input.IsShapeTouched(null));
	}
}
