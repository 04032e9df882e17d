/*
 * Callback that takes the message string of a brand engage request error.
 */
namespace SponsorPay
{
	public delegate void BrandEngageRequestErrorReceivedHandler( string message );
}
