// Stand-in for the Unity engine's runtime services (not the engine itself): time, screen, input
// and stored preferences, with only the members that the game's scripts and the host call. The
// host sets the time step, the mouse and the levels (Host.cs); nothing here opens a browser.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// The host's step times timeScale.
		/// </summary>
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	/// <summary>
	/// The mouse, as the host sets it.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;

		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		/// <summary>
		/// Waits in scaled game time.
		/// </summary>
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Application
	{
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}

		/// <summary>
		/// The level is loaded at the end of this frame.
		/// </summary>
		public static void LoadLevel(int index)
		{
			Host.levelToLoad = index;
		}
	}

	/// <summary>
	/// Save writes the values to a file beside the program, so that they outlast a restart.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				return values;
			}
		}

		public static int GetInt(string key)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value) { Values[key] = value; }

		public static void Save()
		{
			File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll()
		{
			Values.Clear();
			File.Delete(file);
		}
	}
}
