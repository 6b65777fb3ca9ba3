// A stand-in for the Unity engine: its values, statics and frame loop, with only the members that
// the game's scripts and the example host call. It is not Unity.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;

		public float y;

		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", this.x, this.y, this.z);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity
		{
			get { return new Quaternion(); }
		}
	}

	public struct Color
	{
		public float r;

		public float g;

		public float b;

		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", this.r, this.g, this.b, this.a);
		}
	}

	public enum KeyCode
	{
		Escape
	}

	/// <summary>Ints kept in memory for the process, 0 when unset.</summary>
	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, int> Stored = new SortedDictionary<string, int>();

		public static int GetInt(string key)
		{
			return Stored.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Stored[key] = value;
		}

		public static void DeleteAll()
		{
			Stored.Clear();
		}
	}

	public static class Random
	{
		private static readonly System.Random generator = new System.Random();

		/// <summary>Lies in [0, 1].</summary>
		public static float value
		{
			get { return (float)generator.NextDouble(); }
		}

		/// <summary>Includes both bounds.</summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		public static float RandomRange(float min, float max)
		{
			return Range(min, max);
		}

		/// <summary>Excludes the upper bound.</summary>
		public static int RandomRange(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Host.Pressed == key;
		}
	}

	/// <summary>Stands in for the device.</summary>
	public static class Handheld
	{
		public static void Vibrate()
		{
			Console.WriteLine("Handheld.Vibrate: the device would vibrate here");
		}
	}

	public static class Application
	{
		public static int loadedLevel
		{
			get { return 0; }
		}

		/// <summary>Destroys every object of the scene and has the host build it again.</summary>
		public static void LoadLevel(int index)
		{
			Host.Load(Host.Build);
		}
	}

	/// <summary>
	/// The part of the stand-in that the host drives: it loads a scene, presses keys and runs
	/// frames. PlayerPrefs and static fields stay across loads, as in Unity.
	/// </summary>
	public static class Host
	{
		public static readonly List<GameObject> Objects = new List<GameObject>();

		internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();

		internal static readonly List<(MonoBehaviour target, string method, double due)> Invokes = new List<(MonoBehaviour, string, double)>();

		internal static double Clock;

		public static Action Build;

		public static KeyCode? Pressed;

		/// <summary>Destroys the scene there is and builds a new one.</summary>
		public static void Load(Action build)
		{
			foreach (GameObject gameObject in Objects)
			{
				gameObject.Destroy();
			}
			Objects.Clear();
			Behaviours.Clear();
			Invokes.Clear();
			Build = build;
			build();
		}

		/// <summary>
		/// Starts each behaviour before its first Update, updates those whose object is active,
		/// then runs the invokes that have come due. A pressed key counts for this frame only.
		/// </summary>
		public static void RunFrame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Clock += deltaTime;
			foreach (MonoBehaviour behaviour in Behaviours.ToArray())
			{
				if (behaviour != null && behaviour.gameObject.active)
				{
					if (!behaviour.started)
					{
						behaviour.started = true;
						behaviour.Call("Start");
					}
					behaviour.Call("Update");
				}
			}
			Pressed = null;
			List<(MonoBehaviour target, string method, double due)> due = Invokes.FindAll(call => call.due <= Clock);
			Invokes.RemoveAll(call => call.due <= Clock);
			foreach ((MonoBehaviour target, string method, double _) in due)
			{
				if (target != null)
				{
					target.Call(method);
				}
			}
		}
	}
}

