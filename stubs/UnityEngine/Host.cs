// Stand-in for the Unity engine (a host program, not rebuilt): GUI, input, screen, time, level
// loading, resources and player preferences. GUI calls are recorded, not drawn; input is fed by the
// host through Engine.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class GUI
	{
		/// <summary>One recorded GUI call of the current frame.</summary>
		public sealed class Draw
		{
			public string kind, content;
			public Rect rect;
			public Color color;

			public override string ToString() => $"{kind} {rect} {color} {content?.Replace("\n", "\\n")}";
		}

		internal static readonly List<Draw> draws = new List<Draw>();
		public static Color color = new Color(1, 1, 1, 1);

		static void Record(string kind, Rect rect, string content) => draws.Add(new Draw { kind = kind, rect = rect, content = content, color = color });

		public static void DrawTexture(Rect position, Texture image) => Record("DrawTexture", position, image?.name);
		public static void Box(Rect position, string text) => Record("Box", position, text);

		public static string TextArea(Rect position, string text, GUIStyle style)
		{
			Record("TextArea", position, text);
			return text;
		}
	}

	/// <summary>
	/// Keys and buttons are held by name ("a", "left", "Fire1"); "Horizontal" and "Vertical" come
	/// from the held keys as Unity's default input settings map them.
	/// </summary>
	public static class Input
	{
		internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		static string Name(KeyCode key) => key.ToString().Replace("Arrow", "").ToLowerInvariant();
		static float Either(string a, string b) => held.Contains(a) || held.Contains(b) ? 1 : 0;

		public static bool GetKey(string name) => held.Contains(name);
		public static bool GetKey(KeyCode key) => GetKey(Name(key));
		public static bool GetKeyDown(KeyCode key) => down.Contains(Name(key));
		public static bool GetButton(string buttonName) => held.Contains(buttonName);
		public static bool GetButtonUp(string buttonName) => up.Contains(buttonName);

		public static float GetAxisRaw(string axisName)
		{
			if (axisName == "Horizontal") return Either("d", "right") - Either("a", "left");
			if (axisName == "Vertical") return Either("w", "up") - Either("s", "down");
			return axes.GetValueOrDefault(axisName);
		}
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 600;
		public static bool lockCursor;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime => 0.02f;
	}

	public static class Application
	{
		public static void LoadLevel(string name) => Engine.LoadLevel(name);
	}

	public static class Resources
	{
		public static Object Load(string path) => Load(path, typeof(Texture2D));

		/// <summary>Only textures are shipped: Resources/path.png beside the program.</summary>
		public static Object Load(string path, Type systemTypeInstance) =>
			File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Texture2D(1, 1) { name = path } : null;
	}

	/// <summary>
	/// Kept in PlayerPrefs.txt in the current folder, a key a line, escaped: read on first use and
	/// written on each change.
	/// </summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs => prefs ??= !File.Exists(file) ? new Dictionary<string, string>() :
			File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => Uri.UnescapeDataString(p[0]), p => Uri.UnescapeDataString(p[1]));

		public static string GetString(string key) => Prefs.GetValueOrDefault(key, "");

		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
			File.WriteAllLines(file, Prefs.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
		}
	}
}
