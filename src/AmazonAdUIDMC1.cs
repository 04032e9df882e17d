/*
 * Draws an immediate-mode test menu in which each button calls one RRAmazonAd method: initialize
 * with appId in test mode, create a banner in one of six sizes, or destroy it. Nothing here makes
 * the user press Initialize before a Create button, because RRAmazonAd passes each call straight
 * to the plugin.
 */
using UnityEngine;
using Prime31;

public class AmazonAdUIDMC1 : MonoBehaviourGUI
{
	public GUIText tabletText;
	public string appId = "YOUR_AMAZON_APP_ID";
	/// <summary>
	/// Unity may call OnGUI several times per frame, but GUILayout.Button returns true only for the
	/// event where the click lands, so each action runs once per click.
	/// </summary>
	void OnGUI()
	{
		beginColumn();
		if ( GUILayout.Button( "Initialize" ) )
		{
			RRAmazonAd.init(appId, true);
		}
		if ( GUILayout.Button( "Create 300x50 Banner" ) )
		{
			// Every banner button in this file passes autoRefresh false and the string "25000" as
			// cpValue.
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_300x50, eAmazonAdPlacement.TopLeft, false, "25000");
		}
		if ( GUILayout.Button( "Create 320x50 Banner" ) )
		{
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_320x50, eAmazonAdPlacement.TopLeft, false, "25000");
		}
		if ( GUILayout.Button( "Create 300x250 Banner" ) )
		{
			// Only the 300x250 banner is placed TopCenter, and the other sizes use TopLeft.
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_300x250, eAmazonAdPlacement.TopCenter, false, "25000");
		}
		if ( GUILayout.Button( "Create 600x90 Banner" ) )
		{
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_600x90, eAmazonAdPlacement.TopLeft, false, "25000");
		}
		if ( GUILayout.Button( "Create 728x90 Banner" ) )
		{
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_728x90, eAmazonAdPlacement.TopLeft, false, "25000");
		}
		if ( GUILayout.Button( "Create 1024x50 Banner" ) )
		{
			RRAmazonAd.createBanner(eAmazonAdSize.SIZE_1024x50, eAmazonAdPlacement.TopLeft, false, "25000");
		}
		
		endColumn( true );
		
		if ( GUILayout.Button( "Destroy Banner" ) )
		{
			RRAmazonAd.destroyBanner();
		}
		if ( GUILayout.Button( "Back" ) )
		{
			// The banner is removed through the plugin before the scene changes, because loading a
			// level does not call destroyBanner itself.
			RRAmazonAd.destroyBanner();
			Application.LoadLevel("AdServeDemo");
		}
		endColumn();
	}
}
