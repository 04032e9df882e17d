namespace FenmeRen
{
	/// Various ad types served by the mediators
	public enum eMediatorAdType
	{
		/// <summary>
		/// qty is 5, the number of ad types listed before it.
		/// </summary>
		Banner,
		Medium,
		Video,
		Offer,
		Interstitial,
		qty
	}
}
