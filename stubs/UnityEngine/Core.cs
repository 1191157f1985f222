// Stand-in for the Unity engine: time, input, log, application, screen and player prefs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double exactTime;

		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)exactTime; } }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Input
	{
		internal static Vector3 position;
		internal static bool pressed;
		static bool wasPressed, down, up;

		internal static void beginFrame()
		{
			down = pressed && !wasPressed;
			up = !pressed && wasPressed;
			wasPressed = pressed;
		}

		public static Vector3 mousePosition { get { return position; } }
		/// <summary>
		/// Only the left button (0) is simulated; buttons 1 and 2 always read false here, unlike
		/// Unity.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && pressed; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		internal static void reset()
		{
			position = Vector3.zero;
			pressed = wasPressed = down = up = false;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.log.Add(message + "");
			if (Host.echo) Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Host.errors.Add(message + "");
			Log(message);
		}
	}

	public enum RuntimePlatform
	{
		Android
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// The platform is always Android in this stub, whatever machine runs it.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
			Host.openedUrls.Add(url);
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 800;
		public static int height { get; internal set; } = 480;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values are kept only in memory for the run; nothing is written to disk as Unity's
		/// PlayerPrefs are.
		/// </summary>
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static T get<T>(string key, T defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue) { return get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return get(key, defaultValue); }
		public static string GetString(string key, string defaultValue) { return get(key, defaultValue); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
	}
}
