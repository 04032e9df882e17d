/*
 * Callback that takes an AmazonGetUserDataResponse through its eventName parameter.
 */
namespace com.amazon.device.iap.cpt
{
	public delegate void AmazonGetUserDataResponseDelegate(AmazonGetUserDataResponse eventName);
}
