/*
 * None is 0, the eight sizes and IDs take 1 to 8, and qty is 9.
 */
namespace FenmeRen
{
	public enum ePlacementId
	{
		None = 0,
		AdSize_320x50,
		AdSize_320x250,
		AdSize_Tablet_320x50,
		AdSize_Tablet_468x60,
		AdSize_Tablet_320x250,
		AdSize_Tablet_728x90,
		AdSize_Tablet_1024x768,
		AdMobInterstitialId,
		qty
	} 
}
