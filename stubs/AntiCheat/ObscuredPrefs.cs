// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs: plain PlayerPrefs under the caller's own key, so HasKey sees PlayerPrefsX keys too.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }

		public static int GetInt(string key) { return PlayerPrefs.GetInt(key, 0); }
		public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }

		public static string GetString(string key) { return PlayerPrefs.GetString(key, ""); }
		public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }

		public static bool GetBool(string key) { return PlayerPrefs.GetInt(key, 0) == 1; }
		public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
	}
}
