/*
 * Callback that takes a single SuccessfulCurrencyResponse argument.
 */
namespace SponsorPay
{
	public delegate void SuccessfulCurrencyResponseReceivedHandler( SuccessfulCurrencyResponse response );
}
