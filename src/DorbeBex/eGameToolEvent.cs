namespace DorbeBex
{
	/// <summary>
	/// qty must stay last to equal the number of events, here 3.
	/// </summary>
	public enum eGameToolEvent
	{
		LoggedIn = 0, 
		Notavailable = 1, 
		Notauthenticated = 2,
		qty	 // Keep at bottom
	}
}
