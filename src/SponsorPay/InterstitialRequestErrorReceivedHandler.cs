/*
 * Callback that takes the message string of an interstitial request error.
 */
namespace SponsorPay
{
	public delegate void InterstitialRequestErrorReceivedHandler( string message );
}
