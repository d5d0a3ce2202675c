// Stand-in for the Unity engine's services (UnityEngine 4.x): only the members the game and its
// start program call. Each effect that leaves the game prints one line on standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

	public enum KeyCode { None, Escape }

	public static class Application
	{
		/// <summary>
		/// Set by the host.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		public static int loadedLevel { get; internal set; }

		/// <summary>
		/// The scene is replaced at the end of the frame.
		/// </summary>
		public static void LoadLevel(int index) { Host.Request(index, index.ToString()); }

		public static void LoadLevel(string name) { Host.Request(Host.IndexOf(name), "'" + name + "'"); }

		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

		public static void Quit()
		{
			Console.WriteLine("Quit");
			Host.quit = true;
		}
	}

	public static class Time
	{
		/// <summary>
		/// Kept across scene loads.
		/// </summary>
		public static float timeScale = 1;

		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		internal static KeyCode key;
		internal static bool mouseDown;

		/// <summary>
		/// Set by the host.
		/// </summary>
		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode key) { return key == Input.key; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
	}

	public static class Physics
	{
		/// <summary>
		/// Hits the nearest enabled collider, on an object active in hierarchy, whose box around its
		/// position (its scale wide and high) holds the ray's x and y, in front of the ray.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (GameObject candidate in Host.objects)
			{
				Vector3 position = candidate.transform.position, scale = candidate.transform.localScale;
				float distance = position.z - ray.origin.z;
				if (!candidate.activeInHierarchy || distance < 0 || distance >= nearest
					|| Math.Abs(position.x - ray.origin.x) > scale.x / 2 || Math.Abs(position.y - ray.origin.y) > scale.y / 2)
					continue;
				Collider collider = candidate.GetComponents<Collider>().FirstOrDefault(c => c.enabled);
				if (collider == null) continue;
				hitInfo.collider = collider;
				nearest = distance;
			}
			return hitInfo.collider != null;
		}
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Resources
	{
		/// <summary>
		/// Loads from the Resources folder beside the game; null when the file is missing.
		/// </summary>
		public static T Load<T>(string path) where T : Object, new()
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			if (!Directory.Exists(folder) || Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Length == 0)
				return null;
			return new T { name = Path.GetFileName(path) };
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public readonly float min, max;

		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}
}
