/*
 * Nine ethnicity choices valued 0 to 8, with other placed last at 8.
 */
namespace SponsorPay
{
	public enum SPUserEthnicity
	{
		asian,
		black,
		hispanic,
		indian,
		middle_eastern,
		native_american,
		pacific_islander,
		white,
		other
	}
}
