// Stand-in for the Unity engine (not Unity itself): time, levels, saved settings, resources and the
// device. Quit, OpenURL, the activity indicator and sounds only say on the console what was asked.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;

		/// <summary>The frame's time times timeScale; time adds them up.</summary>
		public static float deltaTime, time;
	}

	public enum RuntimePlatform { WindowsEditor, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static int loadedLevel;

		/// <summary>At the end of the frame the scene is cleared and the host lays out scene index.</summary>
		public static void LoadLevel(int index) => Host.levelToLoad = index;

		public static void Quit() => Console.WriteLine("quit asked");

		public static void OpenURL(string url) => Console.WriteLine("open " + url);
	}

	public enum AndroidActivityIndicatorStyle { Large }

	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) => Console.WriteLine("activity indicator style " + style);

		public static void StartActivityIndicator() => Console.WriteLine("activity indicator on");
	}

	public static class AudioSource
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine($"sound {clip?.name} at {position}");
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static void SetInt(string key, int value) => prefs[key] = value;
		public static int GetInt(string key) => prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static string GetString(string key) => prefs.TryGetValue(key, out var v) && v is string s ? s : "";
		public static void Save() { }
		public static void DeleteAll() => prefs.Clear();
	}

	public static class Resources
	{
		/// <summary>A texture for the PNG of that name in the Resources folder beside the build, else null.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			if (!File.Exists(file)) return null;
			var png = File.ReadAllBytes(file);
			return new Texture2D(BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))) { name = path };
		}
	}
}
