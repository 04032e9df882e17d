/// <summary>
/// Device classes with None at -1, so SlowDevice is 0 and qty is 19. That count covers the plain,
/// Android, Metro, MacOS and PSVita members.
/// </summary>
public enum eDeviceClass
{
	None = -1,
	SlowDevice,
	MediumDevice,
	FastDevice,
	FastDevice_Large,
	UltraDevice,
	UltraDevice_Large,
	AndroidSlowDevice,
	AndroidSlowLargeDevice,
	AndroidMediumDevice,
	AndroidMediumLargeDevice,
	AndroidFastDevice,
	AndroidFastLargeDevice,
	AndroidUltraDevice,
	MetroSlow,
	MetroMedium,
	MetroFast,
	MetroUltra,
	MacOSDevice,
	PSVitaFastDevice,
	qty
}
