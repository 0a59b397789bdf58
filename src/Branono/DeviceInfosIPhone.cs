/*
 * Fills the shared device information fields on iOS by calling native functions linked into the
 * app, all at construction: user agent, locale, jailbreak flag, connection type and a bitmask of
 * reachable hosts.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using Branono;

namespace Branono
{
	public class DeviceInfosIPhone : DeviceInfosBase
	{
		[DllImport("__Internal")]
		private static extern string ALUDeviceInfos_GetUserAgent();
		[DllImport("__Internal")]
		private static extern string ALUDeviceInfos_GetLocale();
		[DllImport("__Internal")]
		private static extern string ALUDeviceInfos_GetConnectionType();
		[DllImport("__Internal")]
		private static extern int ALUDeviceInfos_GetConnectionStatus();
		[DllImport("__Internal")]
		private static extern bool ALUDeviceInfos_IsDeviceJailbroken();
		
		public DeviceInfosIPhone()
			: base()
		{
			UserAgent = ALUDeviceInfos_GetUserAgent();
			Locale = ALUDeviceInfos_GetLocale();
			IsDeviceJailbroken = ALUDeviceInfos_IsDeviceJailbroken();
			ConnectionStatusChanged();
		}
		
		private void ConnectionStatusChanged()
		{
			// A type string other than the four listed leaves DeviceConnectionType at whatever
			// value it already had.
			switch(ALUDeviceInfos_GetConnectionType())
			{
				case "wifi":
					DeviceConnectionType = ConnectionType.WIFI;
					break;

				case "wwan":
					DeviceConnectionType = ConnectionType.WWAN;
					break;
	
				case "unknown":
					DeviceConnectionType = ConnectionType.UNKNOWN;
					break;
				
				case "none":
					DeviceConnectionType = ConnectionType.NONE;
					break;
			}

			// Each bit marks one reachable host. For example, a status of 5 (binary 101) sets
			// CanReachBranono and CanReachGoogle and clears CanReachFacebook.
			int connectionStatus = ALUDeviceInfos_GetConnectionStatus();
			CanReachBranono		= (connectionStatus & 1) == 1;
			CanReachFacebook	= (connectionStatus & 2) == 2;
			CanReachGoogle		= (connectionStatus & 4) == 4;
		}
	}
}
