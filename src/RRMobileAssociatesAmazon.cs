/*
 * Forwards Amazon Mobile Associates calls from C# to a Java plugin on Android. A static
 * constructor gets the plugin object once through its static instance method and keeps it in a
 * shared field. Each public method returns at once on other platforms; on Android it logs with
 * LOG_TAG and calls the Java method of the given name.
 */
using UnityEngine;

public class AmazonUnityConstants
{
	public static string LOG_TAG = "com.obrito.rrmobileassociatesamazon >> ";
}

public class RRMobileAssociatesAmazon
{
	
	/// <summary>
	/// This field is null off Android. If instance returns null on Android, the field stays null
	/// and every later Call throws NullReferenceException.
	/// </summary>
	private static AndroidJavaObject _amazonMobileAssociatesPlugin;
	static string bd = "com.obrito.mobileassociates >> ";
	
	/// <summary>
	/// Runs once, before the first use of any static member, so the plugin object already exists
	/// when init is called.
	/// </summary>
	static RRMobileAssociatesAmazon()
	{
		Debug.Log(AmazonUnityConstants.LOG_TAG + "RRMobileAssociatesAmazon Initialized!");
		
		
		if( Application.platform != RuntimePlatform.Android )
		return;
		
		// The using disposes only the Java class reference; the object returned by instance is
		// kept in the field.
		using( var pluginClass = new AndroidJavaClass( "com.obrito.mobileassociatesamazon.RRMobileAssociatesAmazon" ) )
			_amazonMobileAssociatesPlugin = pluginClass.CallStatic<AndroidJavaObject>( "instance" );
								   
		if (_amazonMobileAssociatesPlugin != null)
		{
			Debug.Log(AmazonUnityConstants.LOG_TAG + "_amazonMobileAssociatesPlugin Created! ");
		}
		
	}

	public static void init( string applicationKey )
	{
		if( Application.platform != RuntimePlatform.Android )
			return;
		
		Debug.Log(AmazonUnityConstants.LOG_TAG + "unity initialize method!");
		
		// Java methods are found by the string name and the argument types, so a rename on the
		// Java side must be matched here.
		_amazonMobileAssociatesPlugin.Call( "initialize", applicationKey);
				
	}

	public static void showInAppPreviewForProduct( string productId )
	{
		
		if( Application.platform != RuntimePlatform.Android )
			return;
		
		Debug.Log(AmazonUnityConstants.LOG_TAG + "unity showInAppPreviewForProduct method!"); 
		 _amazonMobileAssociatesPlugin.Call( "showInAppPreviewForProduct", productId );
	}
	
	public static void showInAppDetailForProduct( string productId )
	{
		
		if( Application.platform != RuntimePlatform.Android )
		return;
		
		Debug.Log(AmazonUnityConstants.LOG_TAG + "unity showInAppDetailForProduct method!"); 
		_amazonMobileAssociatesPlugin.Call( "showInAppDetailForProduct", productId );
	}


	public static void searchForProductsUsingKeywords()
	{
		
		if( Application.platform != RuntimePlatform.Android )
			return;
		
		Debug.Log(AmazonUnityConstants.LOG_TAG + "unity searchForProductsUsingKeywords method!"); 
		_amazonMobileAssociatesPlugin.Call( "searchForProductsUsingKeywords" );
		
		
	}

	public static void directLinkAmazomHomePage()
	{
		
		if( Application.platform != RuntimePlatform.Android )
		return;
		
		Debug.Log(AmazonUnityConstants.LOG_TAG + "unity directLinkAmazomHomePage method!"); 
		// The Java method name is spelled directLinkAmazonHomePage, which differs from this C#
		// method's name.
		_amazonMobileAssociatesPlugin.Call( "directLinkAmazonHomePage" );
		
		
	}
	
	public static void directLinkSearchUsingKeywords( string searchTerm, string category)
	{
		
		if( Application.platform != RuntimePlatform.Android )
			return;
		
		Debug.Log(AmazonUnityConstants.LOG_TAG + "unity directLinkSearchUsingKeywards method!"); 
		_amazonMobileAssociatesPlugin.Call( "directLinkSearch", searchTerm, category );
		
		
	}
	public static void directLinkProductDetailPage( string productId )
	{
		
		if( Application.platform != RuntimePlatform.Android )
			return;
		
		Debug.Log(AmazonUnityConstants.LOG_TAG + "unity directLinkProductDetailPage method!"); 
		_amazonMobileAssociatesPlugin.Call( "directLinkProductDetailPage", productId );
		
		
	}
	/// <summary>
	/// Uses the same Java name as the no-argument overload, and the four strings select the other
	/// Java overload. Here category comes before searchTerm, the reverse of
	/// directLinkSearchUsingKeywords.
	/// </summary>
	public static void searchForProductsUsingKeywords( string category, string searchTerm, string sortType, string filterString )
	{
		
		if( Application.platform != RuntimePlatform.Android )
			return;
		
		Debug.Log(AmazonUnityConstants.LOG_TAG + "unity searchForProductsUsingKeywords method!"); 
		_amazonMobileAssociatesPlugin.Call( "searchForProductsUsingKeywords", category, searchTerm, sortType, filterString );
		
		
	}
	
}
