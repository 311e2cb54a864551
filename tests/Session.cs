/*
 * The constructor resets all static state a test could see (save folder, server URL, ad readiness,
 * touches and keys) and sends console output to a buffer before booting the menu. Because that
 * state is shared, parallel test runs are disabled.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A player's session: the example's scenes and typed commands on the unpaced frame loop, saving to a fresh folder.
public abstract class Session {
	/// <summary>
	/// Three hits 121 frames apart, each one past recovery, then 100 frames for the destruction to
	/// finish.
	/// </summary>
	protected static readonly string[] Die = { "hold 30", "contact Drone Obstacle", "wait 121", "contact Drone Obstacle", "wait 121", "contact Drone Obstacle", "wait 100" };
	private readonly StringWriter _screen = new StringWriter();

	protected Session() {
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		// A null value clears any listener address left by an earlier test.
		Environment.SetEnvironmentVariable("WEB_SERVICES_URL", null);
		Advertisement.ready = true;
		Input.touches = new Touch[0];
		Input.keysDown.Clear();
		Console.SetOut(_screen);
		Program.Boot(false);
	}

	// What the commands printed, and anything printed since the last call.
	protected string Play(params string[] commands) {
		foreach (string command in commands) {
			Program.Run(command);
		}
		string screen = _screen.ToString();
		// Clearing the buffer makes the next call return only new output.
		_screen.GetStringBuilder().Clear();
		return screen;
	}

	protected static T Find<T>(string name) {
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static BestScore[] Saved() {
		GameState state = new GameState();
		state.Load();
		return state.BestScores;
	}

	protected static void Save(float height, TimeSpan time) {
		GameState state = new GameState();
		state.BestScores[0] = new BestScore { Level = 1, Height = height, Time = time };
		state.Save();
	}

	// A listener on 127.0.0.1 that WebServices posts to.
	protected static TcpListener Listen() {
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		Environment.SetEnvironmentVariable("WEB_SERVICES_URL", "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/");
		return server;
	}

	// The next request's text, answered OK.
	protected static async Task<string> Receive(TcpListener server) {
		using TcpClient client = await server.AcceptTcpClientAsync();
		NetworkStream stream = client.GetStream();
		byte[] buffer = new byte[4096];
		string request = "";
		int read = 1;
		// Reading continues until the header end has arrived with bytes after it, so a body sent
		// in a later packet is still captured; a read of 0 means the client closed.
		while (read > 0 && (!request.Contains("\r\n\r\n") || request.EndsWith("\r\n\r\n"))) {
			read = await stream.ReadAsync(buffer);
			request += Encoding.ASCII.GetString(buffer, 0, read);
		}
		await stream.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nConnection: close\r\nContent-Length: 2\r\n\r\nOK"));
		return request;
	}
}
