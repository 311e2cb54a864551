/*
 * These tests check the rules beneath the jobs one at a time: the save file round trip, when a
 * best is replaced, the interval timer, hit recovery, the last level, ad frequency and time-out,
 * and posting to the server. Some build GameState, IntervalTimer or WebServices directly to reach
 * branches that no command reaches.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;
using JLabs.Enum;
using JLabs.Utilities;
using JLabs.Web;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests : Session {
	[Fact]
	public void GameStateKeepsScoresAndIgnoresForeignFile() {
		GameState state = new GameState();
		state.BestScores[1] = new BestScore { Level = 2, Height = 42.5f, Time = TimeSpan.FromSeconds(3) };
		state.Save();
		// Emptying the array before Load proves the scores come from disk; slot 0 was never set
		// and stays null.
		state.BestScores = new BestScore[3];
		state.Load();
		Assert.Null(state.BestScores[0]);
		Assert.Equal((2, 42.5f, TimeSpan.FromSeconds(3)), (state.BestScores[1].Level, state.BestScores[1].Height, state.BestScores[1].Time));
		// Load must leave the loaded scores unchanged when the file begins with a different
		// string.
		using (BinaryWriter writer = new BinaryWriter(File.Create(Application.persistentDataPath + "/gameInfo.dat"))) {
			writer.Write("Other");
			writer.Write(0);
		}
		state.Load();
		Assert.Equal(42.5f, state.BestScores[1].Height);
	}

	[Fact]
	public void BestIsReplacedOnlyByHigherOrFasterRun() {
		// A 50 m best survives a run that dies, a 100 m best with a one-tick time survives a
		// slower finish, and a 100 m best of one hour is replaced by any faster finish.
		Save(50, TimeSpan.FromHours(1));
		Play("click Play");
		Play(Die);
		Play("click Home");
		Assert.Equal(50, Saved()[0].Height);
		Save(100, TimeSpan.FromTicks(1));
		Play("click Play", "hold 600", "click Home");
		Assert.Equal(TimeSpan.FromTicks(1), Saved()[0].Time);
		Save(100, TimeSpan.FromHours(1));
		Play("click Play", "hold 600");
		Assert.True(Saved()[0].Time < TimeSpan.FromHours(1));
	}

	[Fact]
	public void IntervalTimerRaisesOncePerIntervalAndNotWhilePaused() {
		IntervalTimer timer = new IntervalTimer(0.25f);
		int raised = 0;
		timer.IntervalReached += () => raised++;
		// With 0.125 s per update and a 0.25 s interval, ten updates raise the event five times;
		// paused updates add none, and two updates after Resume add one.
		Time.deltaTime = 0.125f;
		Action<int> run = updates => { for (int i = 0; i < updates; i++) timer.Update(); };
		run(10);
		Assert.Equal(5, raised);
		timer.Pause();
		run(10);
		Assert.Equal(5, raised);
		timer.Resume();
		run(2);
		Assert.Equal(6, raised);
	}

	[Fact]
	public void SecondHitWhileRecoveringCostsNoHealth() {
		// The second hit lands 60 frames after the first, inside recovery, so health stays at 2; a
		// hit 70 frames later counts.
		Play("click Play", "contact Drone Obstacle", "wait 60", "contact Drone Obstacle");
		GameController game = Find<GameController>("GameController");
		Assert.Equal(2, game.GetHealth());
		Play("wait 70", "contact Drone Obstacle");
		Assert.Equal(1, game.GetHealth());
	}

	[Fact]
	public void NextStopsAtLastLevelWhichShowsGameFinished() {
		PlayerPrefs.SetInt("Level", 3);
		// Level 3 is the last level: completing it shows GameFinished, and Next stays on level 3.
		Assert.Contains("GameFinished: You finished the game!", Play("click Play", "hold 600"));
		Assert.Contains("Level: Level 3", Play("click Next"));
	}

	[Fact]
	public void EveryThirdRetryShowsAdThenReloads() {
		// Starting at 1, the first retry raises the counter to 2 with no ad; the second retry
		// shows the ad, resets the counter to 0 and reloads.
		PlayerPrefs.SetInt("Restarts", 1);
		Play("click Play");
		Play(Die);
		Assert.DoesNotContain("ad:", Play("click Retry"));
		Play(Die);
		string screen = Play("click Retry");
		Assert.Contains("ad: video shown", screen);
		Assert.Contains("Tutorial:", screen);
		Assert.Equal(0, PlayerPrefs.GetInt("Restarts"));
	}

	[Fact]
	public void AdNeverReadyAddsDotsThenReloadsAfterTimeOut() {
		// When the ad never becomes ready, the retry shows loading dots within 30 frames, has not
		// reloaded after 290, and reloads by 310 without an ad.
		Advertisement.ready = false;
		PlayerPrefs.SetInt("Restarts", 2);
		Play("click Play");
		Play(Die);
		Assert.Contains("Loading: Loading.\n", Play("click Retry", "wait 30"));
		Assert.DoesNotContain("Tutorial", Play("wait 260"));
		string screen = Play("wait 20");
		Assert.Contains("Tutorial:", screen);
		Assert.DoesNotContain("ad:", screen);
	}

	[Fact]
	public async Task WebServicesLogsReplyAndSurvivesNoServer() {
		TcpListener server = Listen();
		Task<string> request = Receive(server);
		// While the listener runs, the post logs the reply body; after Stop, the same kind of post
		// logs a failure and the test still finishes.
		new WebServices(true, true).PostDataToServer(WebServices.CreatePostData(4, EPostAction.HighScore, "1-100.00-9520"));
		Assert.Contains("gameId=4&action=HighScore&data=1-100.00-9520", await request.WaitAsync(TimeSpan.FromSeconds(5)));
		Assert.Contains("log: OK", Play());
		server.Stop();
		new WebServices(true, false).PostDataToServer(WebServices.CreatePostData(4, EPostAction.StartGame, "1"));
		Assert.Contains("log: Post failed", Play());
	}
}
