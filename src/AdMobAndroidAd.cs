/// <summary>
/// Five Android banner options valued 0 to 4, ending with smartBanner.
/// </summary>
public enum AdMobAndroidAd
{
	phone320x50,
	tablet300x250,
	tablet468x60,
	tablet728x90,
	smartBanner,
}
