namespace FenmeRen
{
	/// Various ad networks used to source ads
	public enum eAdNetwork
	{
		/// <summary>
		/// None is 5 and qty is 6, so qty also counts None.
		/// </summary>
		Smaato,
		InMobi,
        PubCenter,
        AdMob,
        AdDuplex,
		None,
		qty
	}
}
