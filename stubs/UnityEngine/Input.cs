// Stand-in for the Unity engine's Input, Time, Debug and Resources. The host sets the input
// (SetButton, SetAxis, SetTouches, mousePosition) before each frame; Resources reads the folder
// Resources/ beside the assembly: a .txt as a TextAsset, a .prefab as a template GameObject.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition { get; set; }

		public static bool GetButton(string buttonName) => held.Contains(buttonName);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];

		public static void SetButton(string buttonName, bool down)
		{
			if (down) held.Add(buttonName); else held.Remove(buttonName);
		}

		public static void SetAxis(string axisName, float value) => axes[axisName] = value;
		public static void SetTouches(params Touch[] current) => touches = current;

		internal static void Reset()
		{
			held.Clear();
			axes.Clear();
			touches = new Touch[0];
			mousePosition = Vector3.zero;
		}
	}

	public static class Time
	{
		public static float time => Engine.frameCount * Engine.Step;
		/// <summary>
		/// Fixed at 1/60 s, while Unity measures each frame's real duration.
		/// </summary>
		public static float deltaTime => Engine.Step;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine("ERROR: " + message);
	}

	public static class Resources
	{
		public static Object Load(string path) => Load(path, typeof(Object));

		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file + ".txt"))
				return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
			if (type.IsAssignableFrom(typeof(GameObject)) && File.Exists(file + ".prefab"))
				return new GameObject(Path.GetFileName(path), false);
			return null;
		}
	}
}
