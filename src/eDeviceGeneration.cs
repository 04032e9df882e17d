/// <summary>
/// Device generations with none at -1 and deviceUnknown at 0. The models then count upward in
/// listed order, and the three New members come last, so deviceiPadNew is 26.
/// </summary>
public enum eDeviceGeneration {
	none = -1,
	deviceUnknown = 0,
	deviceiPhone1G,
	deviceiPhone3G,
	deviceiPhone3GS,
	deviceiPhone4,
	deviceiPhone4S,
	deviceiPhone5,
	deviceiPhone5S,
	deviceiPhone6,
	deviceiPhone6Plus,
	deviceiPod1stGen,
	deviceiPod2ndGen,
	deviceiPod3rdGen,
	deviceiPod4thGen,
	deviceiPod5thGen,
	deviceiPad1Gen,
	deviceiPad2ndGen,
	deviceiPad3rdGen,
	deviceiPad4thGen,
	deviceiPadMini1stGen,
	deviceiPadMini2ndGen,
	deviceiPadMini3rdGen,
	deviceiPadAiri1stGen,
	deviceiPadAiri2ndGen,
	deviceiPodNew,
	deviceiPhoneNew,
	deviceiPadNew
}
