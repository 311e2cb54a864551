// Stand-in for Unity's player loop and its static services (time, saving, input, the log), driven by the host one frame a call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace UnityEngine {
	public static class Engine {
		internal class Routine {
			public MonoBehaviour owner;
			public System.Collections.IEnumerator steps;
			public float wait;
		}

		public static bool paced;
		internal static List<GameObject> _objects = new List<GameObject>();
		internal static List<Object> _dying = new List<Object>();
		private static List<Routine> _routines = new List<Routine>();
		private static DateTime _nextFrame = DateTime.Now;

		public static GameObject[] objects { get { return _objects.ToArray(); } }

		public static void Frame() {
			// Each frame counts a fixed 1/60 s scaled by timeScale, and FixedUpdate runs once per
			// frame; Unity measures real frame time and runs FixedUpdate on its own fixed step.
			Time.deltaTime = Time.timeScale / 60f;
			StartNew();
			if (Time.timeScale > 0) {
				Each("FixedUpdate");
				foreach (Rigidbody2D rb in Active<Rigidbody2D>()) {
					rb.Step();
				}
			}
			Each("Update");
			foreach (Routine r in _routines.ToArray()) {
				if ((r.wait -= Time.deltaTime) <= 0) {
					Advance(r);
				}
			}
			_dying.ForEach(o => o.Kill());
			_dying.Clear();
			_routines.RemoveAll(r => r.owner == null);
			SceneManagement.SceneManager.LoadPending();
			StartNew();
			if (paced) {
				Thread.Sleep(Math.Max(0, (int)(_nextFrame - DateTime.Now).TotalMilliseconds));
				_nextFrame = DateTime.Now.AddSeconds(1 / 60f);
			}
		}

		public static GameObject Prefab(GameObject g) {
			_objects.Remove(g);
			foreach (Transform child in g.transform._children) {
				Prefab(child.gameObject);
			}
			return g;
		}

		private static void StartNew() {
			while (Active<MonoBehaviour>().FirstOrDefault(s => !s._started) is MonoBehaviour b) {
				b._started = true;
				b.Call("Start");
			}
		}

		internal static void StartRoutine(Routine r) {
			_routines.Add(r);
			Advance(r);
		}

		private static void Advance(Routine r) {
			if (!r.steps.MoveNext()) {
				_routines.Remove(r);
				return;
			}
			r.wait = (r.steps.Current as WaitForSeconds)?._seconds ?? 0;
		}

		internal static void Clear() {
			_objects.ToList().ForEach(g => g.Kill());
			_routines.Clear();
		}

		private static IEnumerable<T> Active<T>() {
			return _objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>());
		}

		private static void Each(string method) {
			foreach (MonoBehaviour b in Active<MonoBehaviour>().ToArray()) {
				b.Call(method);
			}
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Application {
		public static int targetFrameRate = -1;
		private static string _dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DroneGame");

		public static string persistentDataPath {
			get { return Directory.CreateDirectory(_dataPath).FullName; }
			set { _dataPath = value; }
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// PlayerPrefs here hold only ints, in a text file, and each call rereads that file;
		/// Unity's also stores floats and strings.
		/// </summary>
		private static string FilePath { get { return Application.persistentDataPath + "/PlayerPrefs.txt"; } }

		private static Dictionary<string, int> Read() {
			return File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}

		public static int GetInt(string key, int defaultValue = 0) {
			return Read().TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine("log: " + message);
		}

		public static void LogWarning(object message) {
			Console.WriteLine("warning: " + message);
		}

		public static void LogError(object message) {
			Console.WriteLine("error: " + message);
		}
	}

	public static class Screen {
		/// <summary>
		/// The screen size is fixed here, unlike Unity, which reports the real display.
		/// </summary>
		public static int width = 1080;
		public static int height = 1920;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { A, D, LeftArrow, RightArrow, UpArrow, DownArrow }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) {
			return touches[index];
		}

		public static bool GetKey(KeyCode key) {
			return keys.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key) {
			return keysDown.Contains(key);
		}
	}
}
