/*
 * Callback that reports by bool whether a brand engage request found offers.
 */
namespace SponsorPay
{
	public delegate void BrandEngageRequestResponseReceivedHandler( bool offersAvailable );
}
