// Stand-in for the Unity engine's static services: time, input, level loading, resources,
// screen, gizmos and the log, with the small types the scripts name beside them.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>One frame is one fixed step.</summary>
		public const float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;

		public static float time { get; internal set; }

		/// <summary>The fixed step inside FixedUpdate, else the frame's scaled time (0 while timeScale is 0).</summary>
		public static float deltaTime { get { return Host.inFixed ? fixedDeltaTime : fixedDeltaTime * timeScale; } }
	}

	public enum KeyCode { A, D, E, H, I, N, S, W, UpArrow, DownArrow, LeftArrow, RightArrow, LeftShift, RightShift, RightControl, Escape, Backspace }

	/// <summary>Reads what the host set: axes, held buttons and held keys.</summary>
	public static class Input
	{
		public static float GetAxis(string axisName)
		{
			float v;
			return Host.axes.TryGetValue(axisName, out v) ? v : 0;
		}

		public static bool GetKey(KeyCode key) { return Host.held.Contains(key); }
		public static bool GetKey(string name) { return GetKey(Key(name)); }
		public static bool GetKeyDown(KeyCode key) { return Host.down.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown(Key(name)); }

		public static bool GetButton(string buttonName) { return Host.held.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return Host.down.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return Host.up.Contains(buttonName); }

		static KeyCode Key(string name)
		{
			switch (name)
			{
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
			}
			return (KeyCode)System.Enum.Parse(typeof(KeyCode), name, true);
		}
	}

	public static class Application
	{
		public static bool isPlaying { get { return true; } }

		public static string loadedLevelName { get; internal set; }

		/// <summary>At the end of the frame every object not kept by DontDestroyOnLoad goes; the new level is empty.</summary>
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Host.levelLoad = true;
		}
	}

	public static class Resources
	{
		/// <summary>What the host registered under the path (any case), or null.</summary>
		public static Object Load(string path)
		{
			Object o;
			return Host.resources.TryGetValue(path, out o) ? o : null;
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
	}

	/// <summary>Draws nothing.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static Matrix4x4 matrix;

		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}

	/// <summary>Logs nothing.</summary>
	public static class Debug
	{
		public static void Log(object message) { }
	}

	public enum HideFlags { None, HideAndDontSave }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class PropertyAttribute : System.Attribute { }

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForFixedUpdate { }
}
