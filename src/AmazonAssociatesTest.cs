/*
 * Two-button menu that initializes AmazonAssociatesBinding with a fixed key and then opens a link
 * for a fixed search term and category.
 */
using UnityEngine;
using Prime31;


public class AmazonAssociatesTest : MonoBehaviourGUI
{

	void OnGUI()
	{
		beginColumn();
		if( GUILayout.Button( "Initialize" ) )
		{
			AmazonAssociatesBinding.init("YOUR_AMAZON_APP_KEY");
		}

		if( GUILayout.Button( "OpenLink" ) )
		{
			AmazonAssociatesBinding.openLink("Powell-Peralta deck", "SportsAndOutdoors");
		}
		
	
		endColumn();
	}
	
}
