/*
 * Callback that takes a message string as the brand engage result.
 */
namespace SponsorPay
{
	public delegate void BrandEngageResultHandler( string message );
}
