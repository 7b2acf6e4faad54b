/*
 * Wraps Unity PlayerPrefs in static methods with the same names, passing each call straight
 * through. Getters return PlayerPrefs defaults when a key is missing. Setters are persisted only
 * when Save runs or when Unity saves on its own.
 */
using UnityEngine;

public static class UniversalPlayerPrefs
{
	public static void SetString (string key, string value)
	{
		PlayerPrefs.SetString(key,value);
	}

	public static string GetString (string key)
	{
		return PlayerPrefs.GetString(key);
	}
	
	public static void SetInt (string key, int value)
	{
		PlayerPrefs.SetInt(key,value);
	}
	
	public static int GetInt (string key)
	{
		return PlayerPrefs.GetInt(key);
	}
	
	public static void SetFloat (string key, float value)
	{
		PlayerPrefs.SetFloat(key,value);
	}
	
	public static float GetFloat (string key)
	{
		return PlayerPrefs.GetFloat(key);
	}

	public static void Save ()
	{
		PlayerPrefs.Save();
	}
	
	public static void DeleteAll ()
	{
		PlayerPrefs.DeleteAll();
	}
	
	public static void DeleteKey (string key)
	{
		PlayerPrefs.DeleteKey(key);
	}

	public static bool HasKey (string key)
	{
		return PlayerPrefs.HasKey(key);
	}
}
