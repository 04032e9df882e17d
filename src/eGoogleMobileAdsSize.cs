/// <summary>
/// Five ad sizes valued 0 to 4: four fixed dimensions, then SMART_BANNER.
/// </summary>
public enum eGoogleMobileAdsSize
{
	BANNER_SIZE_320x50,
	MEDIUM_RECTANGLE_SIZE_300x250,
	FULL_BANNER_SIZE_468x60,
	LEADERBOARD_SIZE_728x90,
	SMART_BANNER
}
