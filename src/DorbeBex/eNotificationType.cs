namespace DorbeBex
{
	/// <summary>
	/// qty, at 2, counts the notification kinds only while it stays last.
	/// </summary>
	public enum eNotificationType
	{
		Once = 0, // Is notification repeat or not
		Repeated = 1,
		qty	 // Keep at bottom
	}
}
