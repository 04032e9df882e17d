/*
 * Social message fields keyed 0 to 6, with qty equal to 7, their count.
 */
namespace DorbeBex
{
	public enum eSocialMessageKeys
	{
		Message = 0,
		Link = 1,
		LinkName = 2,
		ImageLink = 3,
		ImageCaption = 4,
		EmailSubject = 5,
		EmailBody = 6,
		qty
	}
}
