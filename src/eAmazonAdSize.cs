/// <summary>
/// Ad sizes valued 0 to 5, then NONE at 6 and qty at 7.
/// </summary>
public enum eAmazonAdSize
{
	SIZE_300x50,
	SIZE_320x50,
	SIZE_300x250,
	SIZE_600x90,
	SIZE_728x90,
	SIZE_1024x50,
	NONE,
	qty
}
