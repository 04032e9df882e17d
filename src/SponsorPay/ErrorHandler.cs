/*
 * Callback that takes a single RequestError argument describing the error.
 */
namespace SponsorPay
{
	public delegate void ErrorHandler( RequestError error );
}
