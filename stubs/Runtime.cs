// Stand-in for the game engine's runtime services (UnityEngine): PlayerPrefs kept in a file,
// Debug, keyboard Input, Resources and the inspector attributes. A plain replacement.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
		static string s_path;

		/// <summary>Where the values are written through; null keeps them in memory only.</summary>
		public static string FilePath
		{
			get { return s_path; }
			set
			{
				s_path = value;
				s_values.Clear();
				if (s_path == null || !File.Exists(s_path))
					return;
				foreach (string line in File.ReadAllLines(s_path))
				{
					string[] parts = line.Split('\t');
					string key = Uri.UnescapeDataString(parts[1]), text = Uri.UnescapeDataString(parts[2]);
					if (parts[0] == "i")
						s_values[key] = int.Parse(text);
					else if (parts[0] == "f")
						s_values[key] = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
					else
						s_values[key] = text;
				}
			}
		}

		static void Save()
		{
			if (s_path == null)
				return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in s_values)
			{
				string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string text = pair.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : pair.Value.ToString();
				lines.Add(kind + "\t" + Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(text));
			}
			File.WriteAllLines(s_path, lines);
		}

		static T Get<T>(string key, T defaultValue) { return s_values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
		/// <summary>
		/// Every set rewrites the whole file at once, whereas Unity holds changes until
		/// PlayerPrefs.Save is called or the game quits.
		/// </summary>
		static void Set(string key, object value) { s_values[key] = value; Save(); }

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static bool HasKey(string key) { return s_values.ContainsKey(key); }
		public static void DeleteKey(string key) { s_values.Remove(key); Save(); }
		public static void DeleteAll() { s_values.Clear(); Save(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public enum KeyCode { None = 0, L = 108, LeftControl = 306 }

	public static class Input
	{
		static readonly Dictionary<KeyCode, int> s_held = new Dictionary<KeyCode, int>();

		public static bool GetKey(KeyCode key) { return s_held.ContainsKey(key); }

		/// <summary>True in the first frame the key is held.</summary>
		public static bool GetKeyDown(KeyCode key) { return s_held.TryGetValue(key, out int frame) && frame == Time.frameCount; }

		/// <summary>Host side: the player holds the key from the next frame on.</summary>
		public static void Hold(KeyCode key)
		{
			if (!s_held.ContainsKey(key))
				s_held[key] = Time.frameCount + 1;
		}

		public static void Release(KeyCode key) { s_held.Remove(key); }

		internal static void Reset() { s_held.Clear(); }
	}

	public static class Resources
	{
		static readonly string[] s_imageExtensions = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp", ".gif" };

		/// <summary>Host side: the folder that stands for Assets/Resources.</summary>
		public static string Root { get; set; }

		/// <summary>A Sprite named after the path when an image with that path stands under Root, else null.</summary>
		public static T Load<T>(string path) where T : Object
		{
			// Any type other than Sprite gives null, unlike Unity, which loads any asset type kept
			// under Resources. The returned Sprite carries only a name.
			if (Root == null || typeof(T) != typeof(Sprite))
				return null;
			foreach (string ext in s_imageExtensions)
				if (File.Exists(Path.Combine(Root, path + ext)))
					return new Sprite { name = path } as T;
			return null;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type argument is ignored, so adding the component adds nothing else. Unity adds the
		/// required component as well.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}
}
