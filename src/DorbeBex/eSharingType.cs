namespace DorbeBex
{
	/// <summary>
	/// None is 0 and the default; qty is 3, which counts None.
	/// </summary>
	public enum eSharingType
	{
		None = 0, 
		SharingPost = 1, 
		SharingIamge = 2,
		qty	 // Keep at bottom
		
	}
}
