// Stand-in for the Unity engine: input, time, the log and the player application.
// The start and the tests say what goes down in the next frame; it reads as input for that frame only.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode { None, Backspace, Tab, Return, Escape, Space }

	public static class Input {
		static readonly HashSet<int> mouseButtons = new HashSet<int>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly HashSet<string> buttons = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>
		/// The object under the mouse, as the start and the tests place it.
		/// </summary>
		public static GameObject mouseOver;

		public static bool GetMouseButtonDown(int button) { return Input.mouseButtons.Contains(button); }
		public static bool GetKeyDown(KeyCode key) { return Input.keys.Contains(key); }
		public static bool GetButtonDown(string buttonName) { return Input.buttons.Contains(buttonName); }

		public static float GetAxis(string axisName) {
			float value;
			return Input.axes.TryGetValue(axisName, out value) ? value : 0;
		}

		public static void PressMouseButton(int button) { Input.mouseButtons.Add(button); }
		public static void PressKey(KeyCode key) { Input.keys.Add(key); }
		public static void PressButton(string buttonName) { Input.buttons.Add(buttonName); }
		public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

		internal static void Clear() {
			Input.mouseButtons.Clear();
			Input.keys.Clear();
			Input.buttons.Clear();
			Input.axes.Clear();
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogWarning(object message) {
			Console.WriteLine("Warning: " + message);
		}

		internal static void LogError(object message) {
			Console.WriteLine("Error: " + message);
		}
	}

	/// <summary>
	/// Answers as a standalone player; only a test's own call sets it otherwise.
	/// </summary>
	public static class Application {
		public static bool isWebPlayer;
		public static bool genuineCheckAvailable;
		public static bool genuine = true;
		public static string srcValue = "";
		public static string absoluteURL = "";
		public static int loadedLevel = -1;

		/// <summary>
		/// Clears the scene at the end of the frame and builds the level that the start registered.
		/// </summary>
		public static void LoadLevel(int index) {
			Engine.levelToLoad = index;
		}

		public static void Quit() {
			Engine.quit = true;
		}
	}
}
