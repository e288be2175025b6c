// Stand-in for PlayerPrefsX (the project's PlayerPrefs wrapper): plain, kept in UnityEngine.PlayerPrefs.
using UnityEngine;

/// <summary>
/// Saved settings, read with a default when the key is missing.
/// </summary>
public static class PlayerPrefsX
{
	public static bool HasKey(string pKey)
	{
		return PlayerPrefs.HasKey(pKey);
	}

	public static string GetString(string pKey, string pDefaultValue)
	{
		return PlayerPrefs.GetString(pKey, pDefaultValue);
	}

	public static float GetFloat(string pKey, float pDefaultValue)
	{
		return PlayerPrefs.GetFloat(pKey, pDefaultValue);
	}

	public static void SetFloat(string pKey, float pValue)
	{
		PlayerPrefs.SetFloat(pKey, pValue);
	}
}
