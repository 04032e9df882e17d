/*
 * Callback that takes the message string of an interstitial status error.
 */
namespace SponsorPay
{
	public delegate void InterstitialStatusErrorHandler( string message );
}
