/*
 * Sets the device through environment variables the stubs read, then builds the scene. Tests run
 * one at a time because this state is process-wide.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's scene on the device a test picks, with a PlayerPrefs file of its own.
public class Scene : IDisposable
{
	/// <summary>
	/// GetTempFileName creates an empty file, so each test starts with no saved prefs.
	/// </summary>
	protected string prefs = Path.GetTempFileName();
	protected GameObject game;

	protected void start(string platform, string graphicsDevice = "", string deviceModel = "", string buildArgs = "")
	{
		Environment.SetEnvironmentVariable("UNITY_PLATFORM", platform);
		Environment.SetEnvironmentVariable("UNITY_GRAPHICS_DEVICE", graphicsDevice);
		Environment.SetEnvironmentVariable("UNITY_DEVICE_MODEL", deviceModel);
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
		game = Program.startScene(buildArgs.Split(' ', StringSplitOptions.RemoveEmptyEntries));
	}

	protected void end()
	{
		UnityEngine.Object.Destroy(game);
	}

	public void Dispose()
	{
		end();
		File.Delete(prefs);
	}
}
