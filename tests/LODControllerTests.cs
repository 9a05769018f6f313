/*
 * Checks LODController's device rating, frame-rate cap, explosion quality, platform and store
 * flags, device-model checks and instance lookup. Each test starts the example scene through
 * Scene.start on a faked device, with its own empty PlayerPrefs file.
 */
using System;
using System.IO;
using Xunit;
using Quality = LODController.DeviceQualityLevel;

public class LODControllerTests : Scene
{
	[Theory]
	[InlineData("Adreno (TM) 320", Quality.Low)]
	[InlineData("Adreno (TM) 330", Quality.High)]
	[InlineData("Adreno (TM) 205", Quality.Medium)]
	[InlineData("Adreno (TM) 130", Quality.Low)]
	[InlineData("Mali-G76", Quality.High)]
	[InlineData("Mali-G52", Quality.Medium)]
	[InlineData("Mali-T604", Quality.Medium)]
	[InlineData("Mali-T720", Quality.Medium)]
	[InlineData("Mali-T830", Quality.Medium)]
	[InlineData("Mali-400", Quality.Low)]
	[InlineData("Mali-550", Quality.Medium)]
	[InlineData("Mali-T880", Quality.High)]
	[InlineData("NVIDIA Tegra 2", Quality.Medium)]
	[InlineData("Vivante GC1000", Quality.Low)]
	[InlineData("Vivante GC4000", Quality.Medium)]
	[InlineData("Vivante GC8000", Quality.High)]
	[InlineData("PowerVR VXD370", Quality.Low)]
	[InlineData("PowerVR SGX 540", Quality.Low)]
	[InlineData("PowerVR SGX 544MP2", Quality.Medium)]
	[InlineData("PowerVR SGX 544MP3", Quality.Medium)]
	[InlineData("PowerVR SGX 543MP2", Quality.High)]
	[InlineData("Adreno (TM) 330", Quality.High, "Amazon AFTM")]
	[InlineData("Unknown GPU", Quality.Low, "Amazon KFOT")]
	[InlineData("Unknown GPU", Quality.High)]
	public void ratesTheGraphicsDevice(string graphicsDevice, Quality expected, string deviceModel = "")
	{
		// The model can change the result: an unknown GPU rates Low on Amazon KFOT but High with
		// no model.
		start("Android", graphicsDevice, deviceModel);
		Assert.Equal(expected, LODController.instance.Quality);
	}

	[Theory]
	[InlineData("Adreno (TM) 320", 30)]
	[InlineData("Adreno (TM) 330", 60)]
	public void capsLowDevicesAt30Fps(string graphicsDevice, int frameRate)
	{
		// Low rates give a 30 fps target and High rates give 60, read from the stub's static
		// targetFrameRate.
		start("Android", graphicsDevice);
		Assert.Equal(frameRate, UnityEngine.Application.targetFrameRate);
	}

	[Fact]
	public void explosionQualityTakesTheFirstDevicesQualityAndKeepsIt()
	{
		start("Android", "Adreno (TM) 320");
		Assert.Equal(Quality.Low, LODController.instance.ExplosionQuality);
		end();
		// Both starts share this test's prefs file, so the second run on a High device still
		// reports the Low explosion quality taken from the first run.
		start("Android", "Adreno (TM) 330");
		Assert.Equal(Quality.High, LODController.instance.Quality);
		Assert.Equal(Quality.Low, LODController.instance.ExplosionQuality);
	}

	[Theory]
	[InlineData(0, Quality.Low)]
	[InlineData(1, Quality.Medium)]
	[InlineData(2, Quality.High)]
	[InlineData(3, Quality.Off)]
	[InlineData(7, Quality.High)]
	public void loadsASavedExplosionQuality(int saved, Quality expected)
	{
		// The value is saved as a bare integer line. 3 maps to Off and an unlisted 7 gives High,
		// while with nothing saved this device gives Low.
		File.WriteAllText(prefs, "ExplosionQuality=" + saved);
		start("Android", "Adreno (TM) 320");
		Assert.Equal(expected, LODController.instance.ExplosionQuality);
	}

	[Theory]
	[InlineData("IPhonePlayer", "-marketplaceforlinking google", true, false, false)]
	[InlineData("Android", "-marketplaceforlinking google", false, true, false)]
	[InlineData("Android", "-marketplaceforlinking amazon", false, false, true)]
	[InlineData("Android", "", false, false, false)]
	[InlineData("LinuxEditor", "-marketplaceforlinking amazon", false, false, false)]
	public void setsPlatformAndStoreFlags(string platform, string buildArgs, bool ios, bool googlePlay, bool amazon)
	{
		// Build arguments are split on spaces, so "-marketplaceforlinking amazon" becomes a flag
		// and its value. In these cases the two store flags are true only on Android.
		start(platform, "", "", buildArgs);
		LODController lod = LODController.instance;
		Assert.Equal((ios, googlePlay, amazon), (lod.IsIOS, lod.IsGooglePlay, lod.IsAmazon));
	}

	[Theory]
	[InlineData("Amazon AFTM", true, false, true)]
	[InlineData("Amazon AFTS", true, false, false)]
	[InlineData("KFTT", false, true, false)]
	public void checksTheDeviceModel(string deviceModel, bool fireTV, bool kindle2ndGen, bool weakAmazon)
	{
		// The graphics device is empty, so only the model differs. Both AFTM and AFTS count as
		// Fire TV, but only AFTM counts as a weak Amazon device.
		start("Android", "", deviceModel);
		LODController lod = LODController.instance;
		Assert.Equal((fireTV, kindle2ndGen, weakAmazon), (lod.isFireTV(), lod.isKindle2ndGenCheck(), LODController.IsWeakAmazonDeviceCheck()));
	}

	[Fact]
	public void instanceFindsTheScenesControllerElseLogsAndGivesNull()
	{
		start("Android");
		Assert.Same(game, LODController.instance.gameObject);
		// Destroy removes the game from the stub's live list, so no LODController can be found
		// afterwards.
		end();
		// The stub's Debug.LogError writes to Console.Error, so a StringWriter captures the
		// message; it is put back before the last assertion.
		TextWriter stderr = Console.Error;
		StringWriter errors = new StringWriter();
		Console.SetError(errors);
		Assert.Null(LODController.instance);
		Console.SetError(stderr);
		Assert.Contains("Could not locate a LODController object", errors.ToString());
	}
}
