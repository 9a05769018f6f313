using UnityEngine;

// The player's saved data, kept in PlayerPrefs.
public static class EconomyController
{
	public static int playerTotalFreeGifts()
	{
		// The gift code keeps this count; it is only read here.
		return PlayerPrefs.GetInt("PlayerTotalFreeGifts", 0);
	}
	
	public static string playerStringForKey(string key, string defaultValue)
	{
		return PlayerPrefs.GetString(key, defaultValue);
	}
	
	public static void setPlayerStringForKey(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}
	
	public static void save()
	{
		PlayerPrefs.Save();
	}
}
