/*
 * Callback that reports by bool whether an interstitial request found offers.
 */
namespace SponsorPay
{
	public delegate void InterstitialRequestResponseReceivedHandler( bool offersAvailable );
}
