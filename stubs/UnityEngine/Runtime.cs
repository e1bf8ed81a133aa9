// Stand-in for the Unity engine, not the engine itself: time, input, saved prefs, scene loading,
// screen and log, with the host's part of input.
using System;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1;

		public static float deltaTime { get { return Engine.frameTime * timeScale; } }
	}

	public enum KeyCode {
		None,
		Escape
	}

	public static class Input {
		public static Vector3 mousePosition;
		static KeyCode key;
		static bool held, pressed;

		public static bool GetKeyDown (KeyCode k) {
			return key == k;
		}

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && pressed;
		}

		public static bool GetMouseButton (int button) {
			return button == 0 && held;
		}

		// The host's part: a key down for the next frame, and the left button and pointer.
		public static void Press (KeyCode k) {
			key = k;
		}

		public static void Mouse (bool down, Vector3 position) {
			pressed = down && !held;
			held = down;
			mousePosition = position;
		}

		internal static void EndFrame () {
			key = KeyCode.None;
			pressed = false;
		}
	}

	// Kept in a text file in the working folder, one key=value a line.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs {
			get {
				if (prefs == null) {
					prefs = new Dictionary<string, string> ();
					if (File.Exists (file)) {
						foreach (string line in File.ReadAllLines (file)) {
							int i = line.IndexOf ('=');
							prefs [line.Substring (0, i)] = line.Substring (i + 1);
						}
					}
				}
				return prefs;
			}
		}

		public static int GetInt (string key) {
			return Prefs.TryGetValue (key, out string value) ? int.Parse (value) : 0;
		}

		public static float GetFloat (string key) {
			return Prefs.TryGetValue (key, out string value) ? float.Parse (value, CultureInfo.InvariantCulture) : 0;
		}

		/// <summary>
		/// This stub writes the whole file on every call, whereas Unity keeps changes in memory
		/// until PlayerPrefs.Save or quit.
		/// </summary>
		public static void SetInt (string key, int value) {
			Prefs [key] = value.ToString ();
			Save ();
		}

		public static void DeleteAll () {
			Prefs.Clear ();
			Save ();
		}

		static void Save () {
			File.WriteAllLines (file, Prefs.Select (p => p.Key + "=" + p.Value));
		}
	}

	public static class Application {
		public static string loadedLevelName { get { return Engine.sceneName; } }

		public static void LoadLevel (string name) {
			Engine.Load (Engine.SceneIndex (name));
		}

		/// <summary>
		/// This stub only logs, whereas Unity saves a screenshot image under that file name.
		/// </summary>
		public static void CaptureScreenshot (string filename) {
			Debug.Log ("Screenshot " + filename + " asked for; there is no renderer here");
		}
	}

	public static class Screen {
		/// <summary>
		/// The size is fixed in this stub, whereas Unity reports the real screen or window size.
		/// </summary>
		public const int width = 800, height = 600;
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.Error.WriteLine (message);
		}
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public int buildIndex;
	}

	public static class SceneManager {
		public static Scene GetActiveScene () {
			return new Scene { buildIndex = Engine.sceneIndex };
		}

		public static void LoadScene (int sceneBuildIndex) {
			Engine.Load (sceneBuildIndex);
		}
	}
}
