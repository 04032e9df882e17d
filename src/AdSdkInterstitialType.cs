/// <summary>
/// Interstitial kinds valued 0 to 3, with AdSdkNotDefine last as the not-defined choice.
/// </summary>
public enum AdSdkInterstitialType
{
	AdSdkStatic,
	AdSdkVideo,
	AdSdkFullScreen,
	AdSdkNotDefine
}
