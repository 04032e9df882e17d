/*
 * Callback that takes an AmazonGetProductDataResponse through its eventName parameter.
 */
namespace com.amazon.device.iap.cpt
{
	public delegate void AmazonGetProductDataResponseDelegate(AmazonGetProductDataResponse eventName);
}
