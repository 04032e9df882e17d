/*
 * Mediators valued 0 to 5 in listed order, with qty equal to 6, their count.
 */
namespace FenmeRen
{
	public enum eMediator
	{
		AdMob,
		Fyber,
		RRMed,
		TestMed,
		AmazonMed,
		AndroidAdmob,
		qty
	}
}
