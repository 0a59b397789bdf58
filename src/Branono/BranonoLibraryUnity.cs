/*
 * Bootstraps the library by building GameObjects under one root and registering each service
 * component in ServiceLocator.Instance. Init must run before anything reads those locator entries,
 * and before CloudFactory.createCloudService, which parents its object under BranonoLibrary. Each
 * call creates a new set of objects and replaces the static references.
 */
using UnityEngine;

using Branono.Services;

namespace Branono
{
	public class BranonoLibraryUnity
	{
		private const string VERSION_NUMBER = "0.1.6.1";
		
		/// <summary>
		/// Root object that every service object below is parented to, so destroying it removes
		/// them all.
		/// </summary>
		public static GameObject BranonoLibrary { get; private set; }
        public static GameObject DeviceInfos { get; private set; }
        public static GameObject Localizations { get; private set; }
        public static GameObject Insights { get; private set; }
        public static GameObject AppCenter { get; private set; }
        public static GameObject MoPub { get; private set; }
		public static GameObject Notification { get; private set; }
        public static GameObject Facebook { get; private set; }
		
		public static void Init ()
		{
			BranonoLibrary = new GameObject();
			BranonoLibrary.name = "BranonoLibrary";

            DeviceInfos = new GameObject();
            DeviceInfos.name = "BranonoLibrary_DeviceInfos";
            // DeviceInfos is created first because the Insights setup below reads its
            // OperatingSystem.
            ServiceLocator.Instance.DeviceInfos = DeviceInfos.AddComponent<Branono.DeviceInfos>();
            DeviceInfos.transform.parent = BranonoLibrary.transform;

            Localizations = new GameObject();
            Localizations.name = "BranonoLibrary_Localizations";
            ServiceLocator.Instance.Localization = Localizations.AddComponent<LocalizationService>();
            Localizations.transform.parent = BranonoLibrary.transform;

            Insights = new GameObject();
            Insights.name = "BranonoLibrary_Insights";
            Insights.transform.parent = BranonoLibrary.transform;
            ServiceLocator.Instance.Insights = Insights.AddComponent<InsightsTracker>();
            // Web builds get the web tracker and every other platform gets the mobile tracker,
            // based on the OS string set in DeviceInfosBase.
            System.Type InsightsType = (ServiceLocator.Instance.DeviceInfos.OperatingSystem == DeviceInfosBase.OS_WEB) ? typeof(InsightsWebTracker) : typeof(InsightsMobileTracker);
            
            Debug.Log("Insights Tracker type: " + InsightsType);
            ServiceLocator.Instance.Insights.Initialize(InsightsType, string.Empty);

            AppCenter = new GameObject();
            AppCenter.name = "BranonoLibrary_AppCenter";
            AppCenter.transform.parent = BranonoLibrary.transform;
            ServiceLocator.Instance.AppCenter = AppCenter.AddComponent<AppCenterService>();

            // This object keeps Unity's default name, unlike its siblings.
            MoPub = new GameObject();
            MoPub.transform.parent = BranonoLibrary.transform;
            ServiceLocator.Instance.MoPub = MoPub.AddComponent<MoPubService>();
			
			Notification = new GameObject();
			Notification.name = "BranonoLibrary_Notification";
			// The Android notification component is registered whatever platform was detected
			// above.
			ServiceLocator.Instance.Notification = Notification.AddComponent<NotificationServiceAndroid>();
			Notification.transform.parent = BranonoLibrary.transform;

            Facebook = new GameObject();
            Facebook.name = "BranonoLibrary_Facebook";
            Facebook.transform.parent = BranonoLibrary.transform;
            ServiceLocator.Instance.Facebook = Facebook.AddComponent<FacebookService>();
		}
		
		
	}
}
