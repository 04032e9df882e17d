/*
 * Values are explicit codes, not positions, and qty is assigned 12 directly rather than counted.
 */
namespace FenmeRen
{
	public enum eInMobiSize
	{
		AD_320x50 = 15,
		AD_468x60 = 12,
		AD_480x75 = 21,
		AD_500x130 = 27,
		AD_720x90 = 11,
		qty = 12
	
	}
}
