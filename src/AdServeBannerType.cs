/// <summary>
/// Seven banner types valued 0 to 6: five fixed pixel sizes, then portrait and landscape smart
/// banners.
/// </summary>
public enum AdServeBannerType
{
	BannerTypeiPhone_300x50,
	BannerTypeiPhone_320x50,
	BannerTypeTabletBanner_468x60,
	BannerTypeTabletBanner_320x250,
	BannerTypeLeaderboard_728x90,
	BannerTypeSmartPortrait,
	BannerTypeSmartLandscape
}
