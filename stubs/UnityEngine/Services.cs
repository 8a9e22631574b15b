// Stand-in for Unity's services: Time, Screen, Input, Application, Debug, PlayerPrefs and the inspector's
// attributes. The frame loop sets the times; PlayerPrefs is a plain text file, one key=value a line.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, unscaledDeltaTime;
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public enum KeyCode { U }

	public static class Input
	{
		// True in the frame after the start pressed the key.
		public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
	}

	public static class Application
	{
		// There is no browser here: the address is printed.
		public static void OpenURL(string url) => Debug.Log("open url " + url);
	}

	public static class Debug
	{
		public static void Log(object message) => System.Console.WriteLine(message);
		public static void LogError(object message) => System.Console.WriteLine("error: " + message);
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(FileName)
						? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
						: new Dictionary<string, int>();
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue) => key != null && Values.TryGetValue(key, out int v) ? v : defaultValue;

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		static void Save() => File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
	}

	[System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : System.Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : System.Attribute
	{
		public RequireComponent(System.Type type) { }
	}
}

namespace UnityEngine.Assertions
{
	// Radar.cs only names this namespace.
	public static class Assert { }
}
