/*
 * Four orientation choices valued 0 to 3, with unknown last at 3.
 */
namespace SponsorPay
{
	public enum SPUserSexualOrientation
	{
		straight,
		bisexual,
		gay,
		unknown
	}
}
