/*
 * Has the same test menu as AmazonAdUIDMC1, but it creates banners with the default arguments of
 * RRAmazonAd.createBanner, so autoRefresh is false and cpValue is an empty string. The 300x250
 * banner goes to BottomCenter, and the other sizes go to TopLeft.
 */
using UnityEngine;
using Prime31;

public class AmazonAdUIDMC2 : MonoBehaviourGUI
{

	public GUIText tabletText;
	public string appId = "YOUR_AMAZON_APP_ID";
	void OnGUI()
	{
		beginColumn();
		if ( GUILayout.Button( "Initialize" ) )
		{
			// Passing true for isTest makes the plugin's setKey receive the test flag.
			RRAmazonAd.init(appId, true);
		}
		if ( GUILayout.Button( "Create 300x50 Banner" ) )
		{
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_300x50, eAmazonAdPlacement.TopLeft);
		}
		if ( GUILayout.Button( "Create 320x50 Banner" ) )
		{
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_320x50, eAmazonAdPlacement.TopLeft);
		}
		if ( GUILayout.Button( "Create 300x250 Banner" ) )
		{
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_300x250, eAmazonAdPlacement.BottomCenter);
		}
		if ( GUILayout.Button( "Create 600x90 Banner" ) )
		{
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_600x90, eAmazonAdPlacement.TopLeft);
		}
		if ( GUILayout.Button( "Create 728x90 Banner" ) )
		{
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_728x90, eAmazonAdPlacement.TopLeft);
		}
		if ( GUILayout.Button( "Create 1024x50 Banner" ) )
		{
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_1024x50, eAmazonAdPlacement.TopLeft);
		}
		
		endColumn( true );
		
		if ( GUILayout.Button( "Destroy Banner" ) )
		{
			RRAmazonAd.destroyBanner();
		}
		if ( GUILayout.Button( "Back" ) )
		{
			// Destroying the banner before LoadLevel means no banner created on this screen stays
			// up after Back.
			RRAmazonAd.destroyBanner();
			Application.LoadLevel("AdServeDemo");
		}
		endColumn();
	}
}
