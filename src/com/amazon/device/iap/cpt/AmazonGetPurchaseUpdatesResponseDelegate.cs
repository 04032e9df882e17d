/*
 * Callback that takes an AmazonGetPurchaseUpdatesResponse through its eventName parameter.
 */
namespace com.amazon.device.iap.cpt
{
	public delegate void AmazonGetPurchaseUpdatesResponseDelegate(AmazonGetPurchaseUpdatesResponse eventName);
}
