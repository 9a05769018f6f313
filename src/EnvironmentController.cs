/*
 * Holds fixed integer game settings looked up by exact key; an unknown key throws
 * KeyNotFoundException.
 */
using System.Collections.Generic;

// The game's settings.
public static class EnvironmentController
{
	private static Dictionary<string, int> settings = new Dictionary<string, int>()
	{
		{ "local notify after gift count", 3 },
		{ "local notify after hours", 24 }
	};
	
	public static int intForKey(string key)
	{
		return settings[key];
	}
}
