/*
 * Concrete device-info component that takes all its behaviour from DeviceInfosAndroid.
 */
namespace Branono
{
    public class DeviceInfos : DeviceInfosAndroid
	{
		public DeviceInfos ()
		{
		}
	}
}
