// Stand-in for PlayerPrefsX (ArrayPrefs2 wiki script): arrays kept in PlayerPrefs as a JSON string under the caller's key.
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool SetIntArray(string key, int[] intArray)
	{
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(intArray));
		return true;
	}

	public static int[] GetIntArray(string key)
	{
		return PlayerPrefs.HasKey(key) ? JsonSerializer.Deserialize<int[]>(PlayerPrefs.GetString(key, "[]")) : new int[0];
	}

	public static bool SetStringArray(string key, string[] stringArray)
	{
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(stringArray));
		return true;
	}

	public static string[] GetStringArray(string key)
	{
		return PlayerPrefs.HasKey(key) ? JsonSerializer.Deserialize<string[]>(PlayerPrefs.GetString(key, "[]")) : new string[0];
	}
}
