/*
 * Callback that takes a message string describing a native exception.
 */
namespace SponsorPay
{
	public delegate void NativeExceptionHandler( string message );
}
