/*
 * Five marital statuses valued 0 to 4, from single through engaged.
 */
namespace SponsorPay
{
	public enum SPUserMaritalStatus
	{
		single,
		relationship,
		married,
		divorced,
		engaged
	}
}
