/*
 * Acts as a static bridge from C# to a Java object obtained from the Android plugin class. Each
 * public method forwards its arguments by Java method name through AndroidJavaObject.Call. Every
 * method checks the runtime platform first, so in the editor and on non-Android targets the calls
 * do nothing and both size queries return false. The static constructor runs once, before the
 * first member access, and fills _amazonAdPlugin, which all the other methods share.
 */
using UnityEngine;

public class RRAmazonAd
{
    /// <summary>
    /// The static constructor sets this once. Off Android it stays null, and the platform check in
    /// each method keeps it from being dereferenced.
    /// </summary>
    private static AndroidJavaObject _amazonAdPlugin;

    static RRAmazonAd()
    {
        Debug.Log("AmazonAd Initialized!");
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        // find the plugin instance
        using (var pluginClass = new AndroidJavaClass("com.obrito.amazonad.RRAmazonAd"))
            _amazonAdPlugin = pluginClass.CallStatic<AndroidJavaObject>("instance");

        if (_amazonAdPlugin != null)
        {
            Debug.Log("_amazonAdPlugin Created! ");
        }
    }
    public static void init(string publisherId, bool isTest = false)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        _amazonAdPlugin.Call("setKey", publisherId, isTest);
    }
    /// <summary>
    /// Behaves the same as init with isTest left at false.
    /// </summary>
    public static void setPubliserKey(string publisherId)
    {
        init(publisherId);
    }

    public static void createBanner(eAmazonAdSize type, eAmazonAdPlacement placement, bool autoRefresh = false, string cpValue = "")
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        // The enums cross to Java as their underlying int values, and a cpValue left at its
        // default is sent as an empty string.
        _amazonAdPlugin.Call("createBanner", (int)type, (int)placement, autoRefresh, cpValue);
    }
    public static void requestInterstital()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        _amazonAdPlugin.Call("requestInterstital");
    }
    public static void displayInterstitial()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        _amazonAdPlugin.Call("displayInterstitial");
    }
    public static void destroyInterstitial()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        _amazonAdPlugin.Call("destroyInterstitial");
    }
    public static void destroyBanner()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        // The Java method invoked here is destroyAd, not destroyBanner.
        _amazonAdPlugin.Call("destroyAd");
    }
    public static bool isLargeDevice() {
        if (Application.platform != RuntimePlatform.Android)
        {
            return false;
        }
        return _amazonAdPlugin.Call<bool> ("isLargeDevice");
    }
    public static bool isXLargeDevice() {
        if (Application.platform != RuntimePlatform.Android)
        {
            return false;
        }
        return _amazonAdPlugin.Call<bool> ("isXLargeDevice");
    }
}
