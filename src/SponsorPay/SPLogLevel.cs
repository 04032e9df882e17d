/*
 * Log levels valued 0 to 6, with Verbose first and Off last.
 */
namespace SponsorPay
{
	public enum SPLogLevel
	{
		Verbose,
		Debug,
		Info,
		Warn,
		Error,
		Fatal,
		Off,
	}
}
