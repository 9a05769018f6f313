/*
 * Picks a graphics quality tier for the device at startup and exposes it, along with platform
 * flags, through a scene singleton that is found on first use. bootstrap must run before the
 * properties are read. It classifies the GPU name into Quality, derives ExplosionQuality from a
 * saved preference or from Quality, reads the build's marketplace flag to set the platform
 * booleans, and caps the frame rate. Separate device-model checks identify certain Amazon
 * hardware.
 */
using UnityEngine;


public class LODController : MonoBehaviour
{
	
	private static LODController sharedInstance = null;
	/// <summary>
	/// The getter searches the scene on first access and caches the result; if nothing is found it
	/// logs an error and returns null, so early callers must handle null.
	/// </summary>
	public static LODController instance
	{
		get
		{
			if (sharedInstance == null)
			{
				sharedInstance = FindObjectOfType(typeof(LODController)) as LODController;

				if (sharedInstance == null)
				{
					MDebug.LogError("Could not locate a LODController object. You have to have exactly one LODController in the scene.");
					return null;
				}
			}
			
			return sharedInstance;
		}
	}
	
	/// <summary>
	/// Declaration order gives the ints 0 to 3 that setExplosionQuality stores in and reads from
	/// PlayerPrefs.
	/// </summary>
	public enum DeviceQualityLevel
	{
		Low,
		Medium,
		High,
		Off
	}
	
	public BuildTimeConfig buildTimeConfigPrefab;
	private bool isIOS;
	
	private bool isGooglePlay;
	
	private bool isAmazon;
	
	public LODController.DeviceQualityLevel debugQualityOverride = LODController.DeviceQualityLevel.High;
	
	private LODController.DeviceQualityLevel quality = LODController.DeviceQualityLevel.High;
	
	private LODController.DeviceQualityLevel explosionQuality = LODController.DeviceQualityLevel.High;
	
	public LODController.DeviceQualityLevel Quality
	{
		get
		{
			return quality;
		}
		private set
		{
			quality = value;
		}
	}
	
	public LODController.DeviceQualityLevel ExplosionQuality
	{
		get
		{
			return explosionQuality;
		}
		// Setting this only changes the field; PlayerPrefs is written only by setExplosionQuality
		// when no key exists yet.
		set 
		{
			explosionQuality = value;
		}
	}
	
	public bool IsIOS
	{
		get { return isIOS; }
		private set { isIOS = value; }
	}
	
	public bool IsGooglePlay
	{
		get { return isGooglePlay; }
		private set { isGooglePlay = value; }
	}
	
	public bool IsAmazon
	{
		get { return isAmazon; }
		private set { isAmazon = value; }
	}
	
	public void bootstrap()
	{
		//getQualityLevel will break if the graphicsDeviceName returns null.
		Quality = getQualityLevel(SystemInfo.graphicsDeviceName);
		
		// Must follow the Quality assignment, because on a first run Quality is copied into
		// ExplosionQuality.
		setExplosionQuality();
		
		setupPlatform();
		
		// getQualityLevel never returns Off, so the else branch covers Medium and High.
		if (Quality == LODController.DeviceQualityLevel.Low)
		{
			Application.targetFrameRate = 30;
		}
		else
		{
			Application.targetFrameRate = 60;
		}
	}
	
	private void setupPlatform()
	{
		// Needs buildTimeConfigPrefab assigned; when the flag is absent, the empty default makes
		// both Android store flags false.
		string marketplaceForLinking = buildTimeConfigPrefab.argStringForFlag("marketplaceforlinking",string.Empty);
		
		IsIOS			= Application.platform == RuntimePlatform.IPhonePlayer;
		IsGooglePlay 	= Application.platform == RuntimePlatform.Android && marketplaceForLinking == "google";
		IsAmazon		= Application.platform == RuntimePlatform.Android && marketplaceForLinking == "amazon";
	}
	
	//sets the explosion quality
	private void setExplosionQuality()
	{
		//if has key explosion quality in the playerprefs. set it for that.
		if (PlayerPrefs.HasKey("ExplosionQuality"))
		{
			//convert between the int values.
			if (PlayerPrefs.GetInt("ExplosionQuality", 2) == 0)
			{
				// Stored values 0 to 3 follow the enum's declaration order, matching the cast used
				// when the key is first written.
				ExplosionQuality = DeviceQualityLevel.Low;
			}
			else if (PlayerPrefs.GetInt("ExplosionQuality", 2) == 1)
			{
				ExplosionQuality = DeviceQualityLevel.Medium;
			}
			else if (PlayerPrefs.GetInt("ExplosionQuality", 2) == 2)
			{
				ExplosionQuality = DeviceQualityLevel.High;
			}
			else if (PlayerPrefs.GetInt("ExplosionQuality", 2) == 3)
			{
				ExplosionQuality = DeviceQualityLevel.Off;
			}
			else
			{
				// Any other stored number, such as 7, falls back to High without rewriting the
				// preference.
				ExplosionQuality = LODController.DeviceQualityLevel.High;
			}
		}
		else
		{
			//the default setting will be the same as the device's quality.
			//set the playerpref to that setting
			ExplosionQuality = this.Quality;
			// Quality is never Off, so this stores 0 to 2; a Medium device, for example, saves 1.
			PlayerPrefs.SetInt("ExplosionQuality", (int)ExplosionQuality);
		}
	}
	
	public bool isFireTV()
	{
		// Substring match, so any model string containing that text counts.
		return SystemInfo.deviceModel.Contains("Amazon AFT");	
	}
	
	public bool isKindle2ndGenCheck()
	{
		// Exact, case-sensitive matches against four model codes.
		return (SystemInfo.deviceModel.Equals("KFJWA") || SystemInfo.deviceModel.Equals("KFJWI") || SystemInfo.deviceModel.Equals("KFTT") || SystemInfo.deviceModel.Equals("KFOT"));
	}
	
	
	public static bool IsWeakAmazonDeviceCheck()
	{
		// Exact matches; getQualityLevel uses this as the fallback for GPU names that no branch
		// decided.
		return (SystemInfo.deviceModel == "Amazon AFTM" || SystemInfo.deviceModel == "Amazon KFOT" || SystemInfo.deviceModel == "Amazon Kindle Fire");
	}
	
	/// <summary>
	/// Keeps every digit in order and drops everything else, so "adreno(tm)330" becomes "330" and
	/// digits from all parts of the name are joined.
	/// </summary>
	private string onlyDigits(string source)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		
		for (int i=0; i<source.Length; i++)
		{
			if (char.IsDigit(source[i]))
			{
				sb.Append(source[i]);
			}	    
		}		
		
		return sb.ToString();
	}
	
	private DeviceQualityLevel getQualityLevel(string graphicsName)
	{
		// Lowercasing and then removing spaces lets the lowercase substring tests below match
		// names such as "PowerVR SGX 540".
		graphicsName = graphicsName.ToLower();
		MDebug.Log("[LODCONTROLLER] This device is coming up as a - " + graphicsName);
		
		//remove any spaces in the string
		graphicsName = graphicsName.Replace(" ", string.Empty);
		MDebug.Log("[LODCONTROLLER] This device is coming up as a - " + graphicsName);
		
		//if its a qualcomm we check for these device models know to be fast.
		if (graphicsName.Contains("adreno"))
		{
			string filteredNumber = (onlyDigits(graphicsName));
			int result = int.Parse(filteredNumber);
			
			// 320 is tested before the ranges because it would otherwise land in Medium; for
			// example, 330 gives High, 305 Medium and 130 Low.
			if(result == 320)
			{
				return (DeviceQualityLevel.Low);	
			}
			if(result >= 330)
			{
				return (DeviceQualityLevel.High);
			}
			if(result >= 200)
			{
				return (DeviceQualityLevel.Medium);	
			}
			return (DeviceQualityLevel.Low);
		}
		else if (graphicsName.Contains("mali"))
		{
			string filteredNumber = (onlyDigits(graphicsName));
			int resultMali = int.Parse(filteredNumber);
			
			// All digits in the name feed resultMali, so a suffix such as "mp6" adds digits to the
			// number.
			bool g7Detected = graphicsName.Contains("g7");
			bool g5Detected = graphicsName.Contains("g5"); 
			bool t6Detected = graphicsName.Contains("t6");
			bool t7Detected = graphicsName.Contains("t7");
			bool t8Detected = graphicsName.Contains("t8");						
			
			// For "mali-t628" the digits give 628: t6 matches but 628 exceeds 622, and neither
			// later range applies, so it leaves this branch and ends at the Amazon check or High.
			if(g7Detected)
			{	
				return DeviceQualityLevel.High;
			}
			if(g5Detected)
			{	
				return DeviceQualityLevel.Medium;
			}
			if(t6Detected)
			{	
				if(resultMali <= 622)
				{
					return(DeviceQualityLevel.Medium);
				}
			}
			if(t7Detected)
			{	
				if(resultMali <= 720)
				{
					return(DeviceQualityLevel.Medium);
				}
			}
			if(t8Detected)
			{	
				if(resultMali <= 830)
				{
					return(DeviceQualityLevel.Medium);
				}
			}
			// Names with no matching series fall to these ranges, so "mali-400" gives Low; values
			// above 600 drop out to the fallback.
			if(resultMali <= 500)
			{	
				return DeviceQualityLevel.Low;
			}
			if(resultMali <= 600)
			{	
				return DeviceQualityLevel.Medium;
			}
		}
		else if (graphicsName.Contains("tegra") && graphicsName.Contains("2"))
		{
			// Any tegra name with a 2 anywhere in it, including inside a larger number, counts as
			// Medium.
			return (DeviceQualityLevel.Medium);
		}
		else if (graphicsName.Contains("vivante"))
		{
			string filteredNumber = onlyDigits(graphicsName);
			
			int result = int.Parse(filteredNumber);
			
			
			// For example, digits 1000 give Low and 4000 Medium; anything above 7000 falls through
			// to the fallback.
			if(result <= 2000)
			{
				return DeviceQualityLevel.Low;
			}
			else if (result <= 7000)
			{
				return DeviceQualityLevel.Medium;
			}
		}
		else if (graphicsName.Contains("powervr"))
		{
			// PowerVR chips not listed here fall through to the fallback.
			if(graphicsName.Contains("VXD370".ToLower()))
			{
				return DeviceQualityLevel.Low;
			}
			else if(graphicsName.Contains("SGX540".ToLower()))
			{
				return DeviceQualityLevel.Low;
			}
			else if(graphicsName.Contains("SGX544MP2".ToLower()))
			{
				return DeviceQualityLevel.Medium;
			}
			else if(graphicsName.Contains("SGX544MP3".ToLower()))
			{
				return DeviceQualityLevel.Medium;
			}
		}
		
		// Every branch that did not return reaches here, so an unknown GPU on one of the listed
		// Amazon models still gets Low.
		if (IsWeakAmazonDeviceCheck())
		{
			return DeviceQualityLevel.Low;		
		}
		//default to high for devices we don't know.
		return DeviceQualityLevel.High;
	}
	
	
}
