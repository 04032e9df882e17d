/*
 * Three gender choices valued 0 to 2: male, female and other.
 */
namespace SponsorPay
{
	public enum SPUserGender
	{
		male,
		female,
		other
	}
}
