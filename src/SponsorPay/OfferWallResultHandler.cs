/*
 * Callback that takes a message string as the offer wall result.
 */
namespace SponsorPay
{
	public delegate void OfferWallResultHandler( string message );
}
