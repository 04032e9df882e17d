/*
 * Callback that takes a coin delta as a double plus a transaction ID string.
 */
namespace SponsorPay
{
	public delegate void DeltaOfCoinsResponseReceivedHandler( double deltaOfCoins, string transactionId );
}
