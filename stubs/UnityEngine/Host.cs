// Stand-in for the Unity player's scene manager and loop: the host (the start program, the tests)
// registers the scenes, loads one and runs frames. Awake on load, Start before the first Update,
// Update each frame, then coroutines, then a requested scene load, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly SortedDictionary<int, KeyValuePair<string, Action>> scenes = new SortedDictionary<int, KeyValuePair<string, Action>>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<IEnumerator, float>> routines = new List<KeyValuePair<IEnumerator, float>>();
		static int requested = -1;

		/// <summary>
		/// Set once the game calls Application.Quit.
		/// </summary>
		public static bool quit;

		public static void AddScene(int index, string name, Action build)
		{
			scenes[index] = new KeyValuePair<string, Action>(name, build);
		}

		/// <summary>
		/// Replaces the scene now: its objects are built, then their scripts get Awake, and the
		/// scene runs its first frame.
		/// </summary>
		public static void Load(int index)
		{
			objects.Clear();
			routines.Clear();
			requested = -1;
			Application.loadedLevel = index;
			Console.WriteLine("LoadLevel " + index + " " + scenes[index].Key);
			scenes[index].Value();
			foreach (MonoBehaviour script in Scripts())
				if (script.gameObject.activeInHierarchy) Call(script, "Awake", null);
			Frame();
		}

		/// <summary>
		/// Runs one frame of 1/60 s with the key, or the mouse button, down.
		/// </summary>
		public static void Frame(KeyCode key = KeyCode.None, bool mouseDown = false)
		{
			Input.key = key;
			Input.mouseDown = mouseDown;
			Time.deltaTime = Time.timeScale / 60;
			foreach (MonoBehaviour script in Scripts())
				if (!script.started && script.enabled && script.gameObject.activeInHierarchy)
				{
					script.started = true;
					Call(script, "Start", null);
				}
			foreach (MonoBehaviour script in Scripts().FindAll(s => s.enabled && s.gameObject.activeInHierarchy))
				Call(script, "Update", null);
			foreach (KeyValuePair<IEnumerator, float> routine in routines.ToArray())
			{
				routines.Remove(routine);
				float left = routine.Value - Time.deltaTime;
				if (left > 0) routines.Add(new KeyValuePair<IEnumerator, float>(routine.Key, left));
				else StartRoutine(routine.Key);
			}
			Input.key = KeyCode.None;
			Input.mouseDown = false;
			EndFrame();
		}

		/// <summary>
		/// Loads the scene that the game asked for during this frame, if any.
		/// </summary>
		public static void EndFrame()
		{
			if (requested >= 0) Load(requested);
		}

		/// <summary>
		/// Any object of the scene by name, active or not.
		/// </summary>
		public static GameObject Find(string name)
		{
			return objects.Find(o => o.name == name);
		}

		/// <summary>
		/// A new process: no scenes, no objects, no saved values, time running, no ad SDK set up.
		/// </summary>
		public static void Reset()
		{
			scenes.Clear();
			objects.Clear();
			routines.Clear();
			requested = -1;
			quit = false;
			Time.timeScale = 1;
			PlayerPrefs.ints.Clear();
			Application.platform = RuntimePlatform.LinuxPlayer;
			SelteMex.TenlogixAds.tenlogixAdsSdk_initialized = false;
			MoPubAds.bannerShown = false;
		}

		internal static int IndexOf(string name)
		{
			foreach (KeyValuePair<int, KeyValuePair<string, Action>> scene in scenes)
				if (scene.Value.Key == name) return scene.Key;
			return -1;
		}

		internal static void Request(int index, string label)
		{
			if (scenes.ContainsKey(index)) requested = index;
			else Debug.Log("Level " + label + " couldn't be loaded because it has not been added to the build settings.");
		}

		/// <summary>
		/// Runs a coroutine up to its next yield; a WaitForSeconds holds it for that scaled time.
		/// </summary>
		internal static void StartRoutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				routines.Add(new KeyValuePair<IEnumerator, float>(routine, wait == null ? 0 : wait.seconds));
			}
		}

		/// <summary>
		/// Calls the named method if the component has it; an exception is reported, as Unity does,
		/// and the game goes on.
		/// </summary>
		internal static bool Call(Component target, string methodName, object value)
		{
			MethodInfo method = target.GetType().GetMethod(methodName, Methods);
			if (method == null) return false;
			try
			{
				ParameterInfo[] parameters = method.GetParameters();
				method.Invoke(target, parameters.Length == 0 ? null : new[] { Convert.ChangeType(value, parameters[0].ParameterType) });
			}
			catch (Exception e)
			{
				Debug.Log((e.InnerException ?? e).GetType().Name + ": " + (e.InnerException ?? e).Message);
			}
			return true;
		}

		static List<MonoBehaviour> Scripts()
		{
			return objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
		}
	}
}
