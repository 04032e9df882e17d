/// <summary>
/// Three placements valued 0 to 2: bottom banner, top banner and full screen.
/// </summary>
public enum FlurryAdPlacement
{
	BannerBottom,
	BannerTop,
	FullScreen
}
