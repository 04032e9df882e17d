using System.Runtime.InteropServices;
using UnityEngine;
using Prime31;

	
	public class AmazonAssociatesBinding
	{
	
	#if UNITY_IPHONE

	[DllImport("__Internal")]
		private static extern void _amazonInit( string appKey );
	
	[DllImport("__Internal")]
		private static extern void _amazonOpenLink( string searchTerm, string category );
	#endif

	public AmazonAssociatesBinding ()
		{}

	public static void init( string appKey ) {
		if( Application.platform == RuntimePlatform.IPhonePlayer ) {
			#if UNITY_IPHONE
			_amazonInit(appKey);
			#else
			Debug.Log("Not on iOS so not compiling with extern method call +++=========");
			#endif
		}
	}
	
		public static void openLink( string searchTerm, string category ) {
			if( Application.platform == RuntimePlatform.IPhonePlayer ) {
				#if UNITY_IPHONE
				_amazonOpenLink(searchTerm, category);
				#else
				Debug.Log("Not on iOS so not compiling with extern method call +++=========");
				#endif
			}
		}
	
}
