// Stands in for the Unity engine: Time, Input, Touch, Screen, Application and Debug, driven by the host.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }

		internal static void Advance(float delta)
		{
			deltaTime = delta;
			time += delta;
			realtimeSinceStartup += delta;
		}

		internal static void Reset() { time = 0f; deltaTime = 0f; realtimeSinceStartup = 0f; }
	}

	public struct Touch
	{
		public int fingerId { get; set; }
	}

	/// The pointer as a phone gives it: one finger (fingerId 0) that is also mouse button 0.
	public static class Input
	{
		private static Vector2 postedPosition;
		private static bool postedPressed;
		private static float postedScroll;
		private static bool pressed;
		private static bool down;
		private static bool up;
		private static float scroll;

		/// Posts the pointer for the next frame: where it is and whether it is pressed. Not a Unity API.
		public static void PostPointer(Vector2 screenPosition, bool isPressed)
		{
			postedPosition = screenPosition;
			postedPressed = isPressed;
		}

		/// Posts a turn of the scroll wheel for the next frame. Not a Unity API.
		public static void PostScroll(float amount) { postedScroll += amount; }

		internal static void BeginFrame()
		{
			down = postedPressed && !pressed;
			up = !postedPressed && pressed;
			pressed = postedPressed;
			mousePosition = postedPosition;
			scroll = postedScroll;
			postedScroll = 0f;
		}

		internal static void EndFrame() { down = false; up = false; scroll = 0f; }

		internal static void Reset()
		{
			postedPosition = Vector2.zero;
			mousePosition = Vector3.zero;
			postedPressed = pressed = down = up = false;
			postedScroll = scroll = 0f;
		}

		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButton(int button) { return button == 0 && pressed; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? scroll : 0f; }

		public static int touchCount { get { return pressed || up ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			if (index >= touchCount) throw new ArgumentException("Index out of bounds.");
			return new Touch
			{
				fingerId = 0
			};
		}

		public static Touch[] touches { get { return touchCount == 1 ? new[] { GetTouch(0) } : new Touch[0]; } }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Application
	{
		public static bool isPlaying { get { return true; } }

		/// The save folder: the setting PERSISTENT_DATA_PATH (an environment variable), made if missing.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CastawayHome");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// Prints the address: the stand-in has no browser.
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception exception)
		{
			Console.WriteLine("Exception: " + exception);
		}
	}
}
