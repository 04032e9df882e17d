/*
 * Nine education levels valued 0 to 8, with other first and doctorate last.
 */
namespace SponsorPay
{
	public enum SPUserEducation
	{
		other,
		none,
		high_school,
		in_college,
		some_college,
		associates,
		bachelors,
		masters,
		doctorate
	}
}
