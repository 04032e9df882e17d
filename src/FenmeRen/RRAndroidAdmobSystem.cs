namespace FenmeRen
{
	/// <summary>
	/// The same AdMob network as RRAndroidAdSystem, added under the AndroidAdmob mediator name.
	/// </summary>
	public class RRAndroidAdmobSystem : RRAndroidAdSystem
	{
	}
}
