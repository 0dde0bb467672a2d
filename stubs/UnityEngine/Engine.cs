// Stand-in for Unity 4's engine services: Input, Time, Application, PlayerPrefs, Debug, WaitForSeconds, KeyCode.
// The host side sets what they answer (see Host.cs). Not Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		public static Vector3 mousePosition { get { return Host.pointer; } }
		/// <summary>
		/// Only button 0 ever reads as held here; Unity also reports other buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && Host.held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Host.down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Host.up; }
		public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
	}

	public static class Time
	{
		public static float deltaTime { get { return Host.FrameTime; } }
		public static float time { get { return Host.frame * Host.FrameTime; } }
		public static int frameCount { get { return Host.frame; } }
	}

	public static class Application
	{
		/// <summary>
		/// Always false here; in Unity this is true inside the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static string loadedLevelName { get; internal set; }

		// There are no scene files: at the end of the frame every object not kept is destroyed, and the name recorded.
		public static void LoadLevel(string name) { Host.pendingLevel = name; }

		public static void Quit()
		{
			foreach (MonoBehaviour mb in Host.Scripts()) mb.Call("OnApplicationQuit");
			Host.QuitRequested = true;
			foreach (GameObject g in Host.Live().Where(g => g.transform.parent == null)) Object.Destroy(g);
		}
	}

	// Kept in a plain text file, PlayerPrefs.txt, in Host.PrefsFolder; a later run reads what Save wrote.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;
		static string FilePath { get { return Path.Combine(Host.PrefsFolder, "PlayerPrefs.txt"); } }
		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(FilePath)
						? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
						: new Dictionary<string, int>();
				return values;
			}
		}
		internal static void Forget() { values = null; }

		public static int GetInt(string key) { int v; return Values.TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void Save() { File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value)); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
