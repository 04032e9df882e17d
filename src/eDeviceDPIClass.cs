/// <summary>
/// Three DPI classes valued 0 to 2, with qty equal to 3, their count.
/// </summary>
public enum eDeviceDPIClass
{
	LowDpi,
	MediumDpi,
	HighDpi,
	qty
}
