/*
 * Callback that takes the close reason string of an interstitial.
 */
namespace SponsorPay
{
	public delegate void InterstitialStatusCloseHandler( string closeReason );
}
