/*
 * Shows the same RRAmazonAd banner test menu through immediate-mode GUI. Initialize passes appId
 * with true, each create button asks for a TopLeft banner of a single size, and both Destroy
 * Banner and Back remove the banner. Back also switches to the AdServeDemo scene.
 */
using UnityEngine;
using Prime31;

public class AmazonAdUIRenreNor : MonoBehaviourGUI
{
	public GUIText tabletText;

	public string appId = "YOUR_AMAZON_APP_ID";
	
	void OnGUI()
	{
		beginColumn();
		if( GUILayout.Button( "Initialize" ) )
		{
			RRAmazonAd.init( appId, true );
		}


		// Nothing in this script stops a banner button from being pressed before Initialize, so
		// the order of presses is left to the user.
		if( GUILayout.Button( "Create 300x50 Banner" ) )
		{
			RRAmazonAd.createBanner( eAmazonAdSize.SIZE_300x50, eAmazonAdPlacement.TopLeft, false );
		}
		
		if( GUILayout.Button( "Create 320x50 Banner" ) )
		{
			RRAmazonAd.createBanner( eAmazonAdSize.SIZE_320x50, eAmazonAdPlacement.TopLeft, false);
		}
		
		if( GUILayout.Button( "Create 300x250 Banner" ) )
		{
			RRAmazonAd.createBanner( eAmazonAdSize.SIZE_300x250, eAmazonAdPlacement.TopLeft, false);
		}
		
		if( GUILayout.Button( "Create 600x90 Banner" ) )
		{
			RRAmazonAd.createBanner( eAmazonAdSize.SIZE_600x90, eAmazonAdPlacement.TopLeft, false);
		}
		
		if( GUILayout.Button( "Create 728x90 Banner" ) )
		{
			RRAmazonAd.createBanner( eAmazonAdSize.SIZE_728x90, eAmazonAdPlacement.TopLeft, false);
		}
		
		if( GUILayout.Button( "Create 1024x50 Banner" ) )
		{
			RRAmazonAd.createBanner( eAmazonAdSize.SIZE_1024x50, eAmazonAdPlacement.TopLeft, false);
		}
	
		endColumn(true);
		if( GUILayout.Button( "Destroy Banner" ) )
		{
			RRAmazonAd.destroyBanner();
		}
		
		if( GUILayout.Button( "Back" ) )
		{
			// The banner is destroyed first, and then the scene is loaded, on the same click.
			RRAmazonAd.destroyBanner();
			Application.LoadLevel("AdServeDemo");
		}
		endColumn();
	}
	
}
