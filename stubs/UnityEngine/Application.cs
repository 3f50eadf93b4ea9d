// Stand-in for Unity's Application, PlayerPrefs, Time, Input, Screen, Debug, JsonUtility and GUIUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine {
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		// 1×1 の透明な PNG（スクリーンショットの代わり）
		static readonly byte[] blankPng = Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");

		/// <summary>
		/// Settable here, starting as local-network access; in Unity it is read-only and reflects
		/// the device's real connection.
		/// </summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string identifier { get { return "com.zennenix.monotone"; } }
		public static string loadedLevelName { get { return Engine.ActiveScene; } }
		public static void LoadLevel(string name) { Engine.RequestLoad(name, false); }
		public static void OpenURL(string url) { Console.Error.WriteLine("OpenURL: " + url); }

		// 相対パスは端末の保存先の代わりに一時フォルダの下へ
		public static void CaptureScreenshot(string filename) {
			string path = Path.Combine(Path.GetTempPath(), "UnityScreenshots", filename);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, blankPng);
			Console.Error.WriteLine("CaptureScreenshot: " + path);
		}
	}

	// メモリ上の型付きの値。FilePath があれば変わるたびに JSON へ書く
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string filePath;

		public static string FilePath {
			get { return filePath; }
			set {
				filePath = value;
				if (value == null || !File.Exists(value)) return;
				values.Clear();
				var root = JsonNode.Parse(File.ReadAllText(value)).AsObject();
				foreach (var p in root["int"].AsObject()) values[p.Key] = p.Value.GetValue<int>();
				foreach (var p in root["float"].AsObject()) values[p.Key] = p.Value.GetValue<float>();
				foreach (var p in root["string"].AsObject()) values[p.Key] = p.Value.GetValue<string>();
			}
		}

		/// <summary>
		/// With FilePath set, each setter and delete rewrites the file at once; Unity holds changes
		/// in memory until Save or quit.
		/// </summary>
		public static void SetInt(string key, int value) { values[key] = value; Save(); }
		public static void SetFloat(string key, float value) { values[key] = value; Save(); }
		public static void SetString(string key, string value) { values[key] = value; Save(); }
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }

		public static void Save() {
			if (filePath == null) return;
			var ints = new JsonObject();
			var floats = new JsonObject();
			var strings = new JsonObject();
			foreach (var p in values) {
				if (p.Value is int i) ints[p.Key] = i;
				else if (p.Value is float f) floats[p.Key] = f;
				else strings[p.Key] = (string)p.Value;
			}
			var root = new JsonObject { ["int"] = ints, ["float"] = floats, ["string"] = strings };
			File.WriteAllText(filePath, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
		}

		internal static void Clear() { values.Clear(); filePath = null; }
	}

	// 仮想の時計。Engine.Step が 1 フレームずつ進める
	public static class Time {
		public static float deltaTime { get { return Engine.FrameTime; } }
		public static float time { get { return (float)Engine.time; } }
		public static float realtimeSinceStartup { get { return (float)Engine.time; } }
	}

	public static class Input {
		public static Vector3 mousePosition { get; set; }
	}

	public static class Screen {
		/// <summary>
		/// Always 750 here, whatever the display; Unity reports the real screen width.
		/// </summary>
		public static int width { get { return 750; } }
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	public static class JsonUtility {
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true }); }
	}

	public static class GUIUtility {
		/// <summary>
		/// A plain string here; in Unity this reads and writes the system clipboard.
		/// </summary>
		public static string systemCopyBuffer { get; set; } = "";
	}
}
