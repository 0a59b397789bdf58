/*
 * Base device-info component that fills its properties in the constructor from Unity's SystemInfo,
 * Screen and Application.platform. It maps the runtime platform to one of the OS_ constants and
 * extracts an OS version on Android and iOS. It also presets connection state, which subclasses
 * may overwrite and refresh through CheckConnectionStatus.
 */
using UnityEngine;
using System.Text.RegularExpressions;

namespace Branono
{
    public class DeviceInfosBase : MonoBehaviour
    {
        /// <summary>
        /// These numbers do not match the codes returned by the Android helper, so
        /// DeviceInfosAndroid maps them explicitly.
        /// </summary>
        public enum ConnectionType
        {
            NONE = 0,
            WIFI = 1,
            WWAN = 2,
            UNKNOWN = 3
        };

        // OS_ANDROIDs
        public const string OS_ANDROID = "android";
        /// <summary>
        /// These strings are compared literally elsewhere, for example in Config.ApplicationID and
        /// in the choice of Insights tracker.
        /// </summary>
        public const string OS_IOS = "ios";
        public const string OS_WINDOWS = "windows";
        public const string OS_MAC = "mac";
        public const string OS_LINUX = "linux";
        public const string OS_WEB = "web";
        public const string OS_OTHER = "other";

        // OS_ANDROID_VERSION_REGEXP
        protected const string ANDROID_VERSION_REGEXP = @"OS \d+(\.\d+)*";
        /// <summary>
        /// Both patterns take the first "OS" followed by a dotted number, such as "OS 4.4.2" inside
        /// a longer system string.
        /// </summary>
        protected const string IOS_VERSION_REGEXP = @"OS \d+(\.\d+)*";

        protected bool _debug;

        public string UserAgent { get; protected set; }
        public string Locale { get; protected set; }

        public string OperatingSystemFull { get; protected set; }
        public string OperatingSystem { get; protected set; }
        public string OperatingSystemVersion { get; protected set; }
        
        public string DeviceID { get; protected set; }
        public string DeviceModel { get; protected set; }

        public string DeviceResolution { get; protected set; }
        
        public ConnectionType DeviceConnectionType { get; protected set; }

        public bool CanReachBranono { get; protected set; }
        public bool CanReachFacebook { get; protected set; }
        public bool CanReachGoogle { get; protected set; }

        public bool IsDeviceJailbroken { get; protected set; }

        public DeviceInfosBase ()
		{
            UserAgent = "unkkown";
            Locale = "en_US";
            DeviceID = SystemInfo.deviceUniqueIdentifier;
            DeviceModel = SystemInfo.deviceModel;
            // Uses the screen's current resolution, for example "1920x1080".
            DeviceResolution = Screen.currentResolution.width + "x" + Screen.currentResolution.height;
            DeviceConnectionType = ConnectionType.UNKNOWN;
            CanReachBranono = false;
            CanReachFacebook = false;
            CanReachGoogle = false;
            IsDeviceJailbroken = false;

            OperatingSystemFull = SystemInfo.operatingSystem;
            OperatingSystemVersion = "unknown";
            // Only the cases below set a specific OperatingSystem. Platforms without a case, such
            // as the editor, fall through to OS_OTHER.
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    OperatingSystem = OS_ANDROID;

                    Match match = Regex.Match(OperatingSystemFull, ANDROID_VERSION_REGEXP);
                    if (match.Success)
                    {
                        // The second space-separated part is the version: "OS 4.4.2" yields
                        // "4.4.2". Without a match the version stays "unknown".
                        OperatingSystemVersion = match.Value.Split(' ')[1];
                    }

                    break;
                case RuntimePlatform.IPhonePlayer:
                    OperatingSystem = OS_IOS;

                    match = Regex.Match(OperatingSystemFull, IOS_VERSION_REGEXP);
                    if (match.Success)
                    {
                        OperatingSystemVersion = match.Value.Split(' ')[1];
                    }

                    break;
                case RuntimePlatform.WindowsPlayer:
                    // Desktop players keep the version "unknown".
                    OperatingSystem = OS_WINDOWS;
                    break;
                case RuntimePlatform.OSXPlayer:
                    OperatingSystem = OS_MAC;
                    break;
                case RuntimePlatform.LinuxPlayer:
                   OperatingSystem = OS_LINUX;
                   break;
                // Web players are treated as on WiFi with every host reachable, without any check.
                case RuntimePlatform.WindowsWebPlayer:
                case RuntimePlatform.FlashPlayer:
                case RuntimePlatform.OSXWebPlayer:
                    OperatingSystem = OS_WEB;
                    DeviceConnectionType = ConnectionType.WIFI;
                    CanReachBranono = true;
                    CanReachFacebook = true;
                    CanReachGoogle = true;
                    break;
                default:
                    OperatingSystem = OS_OTHER;
                    break;
            }
        }

        public void EnableDebugMode()
        {
            _debug = true;
        }

        /// <summary>
        /// Does nothing here; subclasses override it to refresh connection type and reachability.
        /// </summary>
        public virtual void CheckConnectionStatus()
        {
        }
    }
}
