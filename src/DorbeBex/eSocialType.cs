namespace DorbeBex
{
	/// <summary>
	/// Facebook is 0 and the default; qty stays last and equals 3.
	/// </summary>
	public enum eSocialType
	{
		Facebook,
		Twitter,
		Email,
	    qty	 // Keep at bottom
	}
}
