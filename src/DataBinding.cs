using UnityEngine;

/// <summary>
/// The game's save access; values live in PlayerPrefs, so a saved value is there at the next launch.
/// </summary>
public class DataBinding {
	public static int GetInt(string key) {
		return PlayerPrefs.GetInt(key);
	}

	public static void SetInt(string key, int value) {
		PlayerPrefs.SetInt(key, value);
	}
}
