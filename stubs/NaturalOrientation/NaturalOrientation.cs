// Stand-in for the NaturalOrientation plug-in (device's natural orientation), written from the project's calls.
// The device is held in its natural orientation here: it is a portrait device (a phone)
// when its screen is taller than wide, else a landscape one (a tablet).
using UnityEngine;

public enum DeviceDefaultOrientation
{
	Portrait,
	PortraitUpsideDown,
	Landscape
}

public class NaturalOrientation : MonoBehaviour
{
	public DeviceDefaultOrientation GetDeviceDefaultOrientation()
	{
		return Screen.height > Screen.width ? DeviceDefaultOrientation.Portrait : DeviceDefaultOrientation.Landscape;
	}
}
