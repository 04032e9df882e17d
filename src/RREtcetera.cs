using UnityEngine;
 
/// <summary>
/// RREtcetera is a C# wrapper for a Java library that gets some low level device information that Unity doesn't
/// make quite available. If it can be found and done on Android, it's in RREtcetera:
/// 
/// DeviceModel()
/// DeviceManufacturer()
/// getCPUInfo() // more CPU info
/// 
/// Use RREtcetera like RREtcetera.DeviceModel()
/// </summary>
 
public class RREtcetera
{
	private static AndroidJavaObject _deviceInfoPlugin;
	
	static RREtcetera()
	{
		Debug.Log("RREtcetera Initialized!");
		
		// Off Android the plugin object stays null, so each public method checks the platform
		// itself and returns its own default.
		if (Application.platform !=RuntimePlatform.Android) return;

    
		if (Application.platform ==RuntimePlatform.Android)
		{
			// create java class object
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.obrito.RREtcetera"))
			{
				if (jc != null)
				{
					// create singleton instance
					_deviceInfoPlugin = jc.CallStatic<AndroidJavaObject> ("instance");
				}
			}
			
			if (_deviceInfoPlugin != null) Debug.Log("RREtcetera Created! ");
		}
	}
	
	// -----------------------------------------------------------------------------------------
	// Public 
	// -----------------------------------------------------------------------------------------
	
	/// <summary>
	/// Returns the device IMEI string.
	/// </summary>
	static public string getAndroidIMEI() 
	{
		if (Application.platform !=RuntimePlatform.Android) return System.String.Empty;
		
		return _deviceInfoPlugin.Call<string>("getDeviceIMEI");
	}
	
	/// <summary>
	/// Returns whether the device is a tablet.
	/// </summary>
	static public bool isTablet() 
	{
		if (Application.platform !=RuntimePlatform.Android) return false;
		
		return _deviceInfoPlugin.Call<bool>("isTabletDevice");
	}
	
	/// <summary>
	/// Returns a basic CPU info string.
	/// </summary>
	static public string getCPUInfo() 
	{
		if (Application.platform !=RuntimePlatform.Android) return System.String.Empty;
		
		return _deviceInfoPlugin.Call<string>("getCPUInfo");
	}
	
	/// <summary>
	/// Returns the Android OS SDK Version
	/// </summary>
	static public int OSSDKVersion() 
	{
		// Off Android this is 0, which no real SDK level uses.
		if (Application.platform !=RuntimePlatform.Android) return 0;
		
		return _deviceInfoPlugin.Call<int>("OSSDKVersion");
	}
	
	/// <summary>
	/// Returns the device's current IP address string on the local WiFi.
	/// </summary>
	static public string getIPAddress() 
	{
		// Unlike the other string getters, this returns null rather than empty off Android.
		if (Application.platform !=RuntimePlatform.Android) return null;

		return _deviceInfoPlugin.Call<string>("getIPAddress", true);
	}
	
		
	/// <summary>
	/// Returns DeviceModel if it can be had.
	/// </summary>
	static public string DeviceModel() 
	{
		if (Application.platform !=RuntimePlatform.Android) return System.String.Empty;
		
		return _deviceInfoPlugin.Call<string>("DeviceModel");
		
	}
	
	/// <summary>
	/// Returns DeviceManufacturer if it can be had.
	/// </summary>
	static public string DeviceManufacturer() 
	{
		if (Application.platform !=RuntimePlatform.Android) return System.String.Empty;
		
		return _deviceInfoPlugin.Call<string>("DeviceManufacturer");
		
	}
	
	
	
	/// <summary>
	/// Returns whether it's an Amazon Fire TV with more detailed model & manufacturer string match
	/// </summary>
	static public bool IsAmazonFireTV() 
	{
		if (Application.platform !=RuntimePlatform.Android) return false;
		
		string mod = DeviceModel();
		string man = DeviceManufacturer();
		
		// The length guard keeps Substring from throwing on short models; a null or empty model or
		// maker returns false.
		if (!string.IsNullOrEmpty(mod) && !string.IsNullOrEmpty(man) && mod.Length >= 3)
		{
			// Both checks ignore case, so any model beginning with these three letters passes when
			// the maker string matches.
			if (mod.Substring(0,3).ToLower() == "aft" && man.ToLower() == "amazon") return true;
		}
		
		return false;

	}
	
	/// <summary>
	/// Returns whether it's an Amazon Fire TV Lite with more detailed model & manufacturer string match
	/// </summary>
	static public bool IsAmazonFireTVLite() 
	{
		if (Application.platform !=RuntimePlatform.Android) return false;
		
		string mod = DeviceModel();
		string man = DeviceManufacturer();
		
		Debug.Log("Model: "+mod+" Manu: "+man);
		
		// Four characters are needed here, so a three-letter model returns false instead of
		// throwing.
		if (!string.IsNullOrEmpty(mod) && !string.IsNullOrEmpty(man) && mod.Length >= 4)
		{
			if (mod.Substring(0,4).ToLower() == "aftm" && man.ToLower() == "amazon") return true;
		}
		
		return false;

	}

	/// <summary>
	/// Returns whether it's any Amazon Fire TV or not
	/// </summary>
	static public bool IsAmazonTV() 
	{
		// No platform check is needed because both calls return false off Android.
		if (IsAmazonFireTV() || IsAmazonFireTVLite()) return true;
		
		return false;
	}
	
	/// <summary>
	/// Returns whether it's Android TV
	/// </summary>
	static public bool IsGoogleTV() 
	{
		if (Application.platform !=RuntimePlatform.Android) return false;
		
		return _deviceInfoPlugin.Call<bool>("IsGoogleTV");
	}
}
