using UnityEngine;

/// <summary>
/// Thin pass-throughs to PlayerPrefs; missing keys return the type's default, such as 0 or an empty
/// string.
/// </summary>
public static class UniversalPlayerPrefs
{
	public static void SetString (string s, string s1)
	{
		PlayerPrefs.SetString(s,s1);
	}

	public static string GetString (string s)
	{
		return PlayerPrefs.GetString(s);
	}
	
	public static void SetInt (string s, int s1)
	{
		PlayerPrefs.SetInt(s,s1);
	}
	
	public static int GetInt (string s)
	{
		return PlayerPrefs.GetInt(s);
	}
	
	public static void SetFloat (string s, float s1)
	{
		PlayerPrefs.SetFloat(s,s1);
	}
	
	public static float GetFloat (string s)
	{
		return PlayerPrefs.GetFloat(s);
	}

	/// <summary>
	/// Writes pending changes to disk.
	/// </summary>
	public static void Save ()
	{
		PlayerPrefs.Save();
	}
	
	public static void DeleteAll ()
	{
		PlayerPrefs.DeleteAll();
	}
	
	public static void DeleteKey (string s)
	{
		PlayerPrefs.DeleteKey(s);
	}

	public static bool HasKey (string s)
	{
		return PlayerPrefs.HasKey(s);
	}
}
