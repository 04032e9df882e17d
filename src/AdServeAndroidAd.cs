/// <summary>
/// Android banner options valued 0 to 4; unlike AdMobAndroidAd, 728x90 comes before 468x60 here.
/// </summary>
public enum AdServeAndroidAd
{
	phone320x50,
	tablet300x250,
	tablet728x90,
	tablet468x60,
	smartBanner,
}
