// Stand-in for Unity's UI, events, scene loading, analytics and ads services, and the standard-assets joystick.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		private UnityAction _listeners;

		public void AddListener(UnityAction call) {
			_listeners += call;
		}

		public void Invoke() {
			_listeners?.Invoke();
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}

	public class Button : Component {
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static Dictionary<int, Action> builders = new Dictionary<int, Action>();
		public static int current = -1;
		private static int _pending = -1;

		public static void LoadScene(int sceneBuildIndex) {
			_pending = sceneBuildIndex;
		}

		internal static void LoadPending() {
			if (_pending < 0) {
				return;
			}
			Engine.Clear();
			current = _pending;
			_pending = -1;
			builders[current]();
		}
	}
}

namespace UnityEngine.Analytics {
	public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

	public static class Analytics {
		/// <summary>
		/// CustomEvent only prints and always returns Ok, with none of Unity Analytics' checks.
		/// </summary>
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			Console.WriteLine("analytics: " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
			return AnalyticsResult.Ok;
		}
	}
}

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool isInitialized = true;
		public static bool ready = true;

		public static bool IsReady() {
			return ready;
		}

		/// <summary>
		/// Show reports Finished at once without showing anything, unlike Unity Ads.
		/// </summary>
		public static void Show(string placementId, ShowOptions showOptions) {
			Console.WriteLine("ad: " + placementId + " shown");
			showOptions.resultCallback(ShowResult.Finished);
		}
	}
}

namespace UnityStandardAssets.CrossPlatformInput {
	public static class CrossPlatformInputManager {
		private static Dictionary<string, float> _axes = new Dictionary<string, float>();

		public static float GetAxis(string name) {
			return _axes.TryGetValue(name, out float value) ? value : 0;
		}

		public static void SetAxis(string name, float value) {
			_axes[name] = value;
		}
	}
}
