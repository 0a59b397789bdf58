/*
 * Fills device information from a Java helper object through Unity's Android bridge, after the
 * base constructor has set platform-independent defaults. Connection type and reachability are
 * read at construction and again on each CheckConnectionStatus call.
 */
using UnityEngine;

namespace Branono
{
    public class DeviceInfosAndroid : DeviceInfosBase
    {
        private AndroidJavaObject _deviceInfos;
        
        public DeviceInfosAndroid() : base()
        {
            // Locale and UserAgent then replace the base defaults with values from the Java side.
            _deviceInfos = new AndroidJavaObject("com.branono.services.deviceinfos.DeviceInfos");
            Locale = _deviceInfos.Call<string>("getLocale");
            UserAgent = _deviceInfos.Call<string>("getUserAgent");
            CheckConnection();
        }

        public override void CheckConnectionStatus()
        {
            CheckConnection();
        }

        private void CheckConnection()
        {
            int connectionIndex = _deviceInfos.Call<int>("getConnectionType");
            // The Java codes are mapped one by one because they differ from the enum's numbers:
            // Java 3 means WIFI, but ConnectionType.WIFI is 1. Any other code leaves the previous
            // type in place.
            switch(connectionIndex)
            {
                case 3:
                    DeviceConnectionType = ConnectionType.WIFI;
                    break;
                case 2:
                    DeviceConnectionType = ConnectionType.WWAN;
                    break;
                case 1:
                    DeviceConnectionType = ConnectionType.UNKNOWN;
                    break;
                case 0:
                    DeviceConnectionType = ConnectionType.NONE;
                    break;
            }
            // Reachability is refreshed on every connection check, whatever code was returned.
            UpdateReachabilityStatus();
        }

        private void UpdateReachabilityStatus()
        {
            CanReachBranono = _deviceInfos.Call<bool>("isBranonoReachable");
            CanReachFacebook = _deviceInfos.Call<bool>("isFacebookReachable");
            CanReachGoogle = _deviceInfos.Call<bool>("isGoogleReachable");
        }

        private void UpdateUserAgent()
        {
            UserAgent = _deviceInfos.Call<string>("getUserAgent");
        }
    }
}
