/// <summary>
/// Crosses to the Java plug-in as its int value, so the order here is the plug-in's numbering.
/// </summary>
public enum eAmazonAdPlacement
{
	TopLeft,
	TopCenter,
	BottomCenter,
	Centered
}
