/*
 * Holds one process-wide registry of app services. Instance creates the single object lazily with
 * double-checked locking. Each property is a plain settable reference that stays null until
 * startup code assigns it, so readers must run after that assignment.
 */
using Branono.Services;

namespace Branono
{
    public class ServiceLocator
    {
        #region SINGLETON

        /// <summary>
        /// Private, so Instance is the only way to get an object.
        /// </summary>
        private ServiceLocator() 
        {
        
        }

        private static readonly object _mutex = new object();
        private static volatile ServiceLocator _instance = null;
        public static ServiceLocator Instance
        {
            get
            {
                // The first check skips the lock once the object exists; the second, under the
                // lock, stops two threads that both saw null from each creating one. volatile
                // keeps a thread from seeing the reference before construction has finished.
                if (_instance == null)
                {
                    lock (_mutex)
                    {
                        if (_instance == null)
                        {
                            _instance = new ServiceLocator();
                        }
                    }
                }

                return _instance;
            }
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// DeviceInfos 
        /// </summary>
        public DeviceInfos DeviceInfos { get; set; }

        /// <summary>
        /// InAppPurchase Service Interface
        /// </summary>
        public IInAppPurchaseService InAppPurchase { get; set; }

        /// <summary>
        /// Localization Service
        /// </summary>
        public LocalizationService Localization { get; set; }

        /// <summary>
        /// Insights Tracker
        /// </summary>
        public InsightsTracker Insights { get; set; }

        /// <summary>
        /// AppCenter
        /// </summary>
        public AppCenterService AppCenter { get; set; }

        /// <summary>
		/// MoPub ad mediation service.
		/// </summary>
		public MoPubService MoPub { get; set; }

		/// <summary>
        /// NotificationService.
        /// </summary>
        public INotificationService Notification { get; set; }

        /// <summary>
        /// Facebook Wrapper / Adapter
        /// </summary>
        public IFacebookAdapter Facebook { get; set; }

        #endregion
    }
}
