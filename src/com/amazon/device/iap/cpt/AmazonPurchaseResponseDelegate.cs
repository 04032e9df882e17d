/*
 * Callback that takes an AmazonPurchaseResponse through its eventName parameter.
 */
namespace com.amazon.device.iap.cpt
{
	public delegate void AmazonPurchaseResponseDelegate(AmazonPurchaseResponse eventName);
}
