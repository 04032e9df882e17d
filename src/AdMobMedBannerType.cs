/// <summary>
/// Six banner layouts valued 0 to 5: four fixed sizes, then two smart orientations.
/// </summary>
public enum AdMobMedBannerType
{
	iPhone_320x50,
	iPad_728x90,
	iPad_468x60,
	iPad_320x250,
	SmartBannerPortrait,
	SmartBannerLandscape
}
