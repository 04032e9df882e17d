/*
 * Starts at AdSize_300x50 as 0, so shared names can differ from ePlacementId: AdSize_Tablet_468x60
 * is 5 here but 4 there.
 */
namespace FenmeRen
{
	public enum ePlacementIdOld
	{
		AdSize_300x50 = 0,
		AdSize_320x50,
		AdSize_320x250,
		AdSize_Tablet_320x50,
		AdSize_Tablet_320x250,
		AdSize_Tablet_468x60,
		AdSize_Tablet_728x90,
		AdSize_Tablet_1024x768,
		AdSize_Tablet_768x1024,
		AdServeInterstitial,
		AdMobPublisherId,
		AdMobBannerId,
		AdMobInterstitialId,
		AmazonPublisherId,
		qty
	} 
}
