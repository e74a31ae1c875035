// Stand-in for the Unity engine: time, input, screen, scene loading, resources and the log.
using System;
using System.IO;

namespace UnityEngine {
	public enum KeyCode {
		Space,
		Escape
	}

	// A frame is 1/60 s; both times are scaled by timeScale.
	public static class Time {
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Input {
		public static bool GetKeyDown(KeyCode key) {
			return Host.key == key;
		}
	}

	public static class Screen {
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	public static class Application {
		public static string loadedLevelName;

		public static string persistentDataPath {
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "game"); }
		}
		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) {
			Host.loading = name;
		}
		public static void Quit() {
			Host.quit = true;
			Console.WriteLine("quit");
		}
		// No renderer here: the file is a blank 1x1 PNG.
		public static void CaptureScreenshot(string filename) {
			Directory.CreateDirectory(Path.GetDirectoryName(filename));
			File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGNgAAAAAgABSK+kcQAAAABJRU5ErkJggg=="));
		}
	}

	public static class Resources {
		public static Object Load(string path) {
			Object obj;
			Host.resources.TryGetValue(path, out obj);
			return obj;
		}
		public static Object Load(string path, Type systemTypeInstance) {
			Object obj = Load(path);
			return systemTypeInstance.IsInstanceOfType(obj) ? obj : null;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine("log: " + message);
		}
	}
}
