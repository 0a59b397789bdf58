/*
 * Drives the Android MoPub plugin for banner, interstitial and cross-promo ads and relays the
 * plugin's static ad events to an IMoPubDelegate. Setup runs in a fixed order: first assign the
 * three ad unit IDs, BannerPosition and MoPubDelegate, then call Initialize, which adds the
 * plugin's MoPubAndroidManager component and subscribes the delegate. MoPubService.initialize and
 * Awake follow this order. After that, each ad method is one call into the static MoPubAndroid API
 * using the stored values.
 */
using UnityEngine;

namespace Branono
{
	public class ALUMoPubAndroidManager : MonoBehaviour, IMoPubManager
	{
		// Android properties
		public MoPubAdPlacement BannerPosition;

        private string bannerID;
        private string interstitialID;
        private string crossPromoID;

		private IMoPubDelegate moPubDelegate;

		// Class constructor
		public ALUMoPubAndroidManager()
		{

		}

		/// <summary>
		/// The events are static, and each handler is bound to the delegate object held at this
		/// moment. So MoPubDelegate must be set first, a later change to it is not picked up, and
		/// calling Initialize twice subscribes every handler twice.
		/// </summary>
		public void Initialize()
		{
			// Initialize MoPub and its helper class
			transform.gameObject.AddComponent<MoPubAndroidManager>();

			// **************************************
			// Subscribe to the interstitial's events.
			// **************************************
			MoPubAndroidManager.onInterstitialLoadedEvent += MoPubDelegate.OnInterstitialLoadedEvent;
			MoPubAndroidManager.onInterstitialFailedEvent += MoPubDelegate.OnInterstitialFailedEvent;
			MoPubAndroidManager.onInterstitialDismissedEvent += MoPubDelegate.OnInterstitialDismissedEvent;

			// *******************************
			// Subscribe to the banner's events.
			// *******************************
			MoPubAndroidManager.onAdLoadedEvent += MoPubDelegate.OnAdLoadedEvent;
			MoPubAndroidManager.onAdFailedEvent += MoPubDelegate.OnAdFailedEvent;

		}

		public void CreateBanner()
		{
			MoPubAndroid.createBanner(BannerID, BannerPosition);
		}

		public void ShowBanner()
		{
			// Showing the banner is hideBanner(false), and HideBanner is the same call with true.
			MoPubAndroid.hideBanner(false);
		}

		public void HideBanner()
		{
			MoPubAndroid.hideBanner(true);
		}

		public void RequestInterstitialAd()
		{
			MoPubAndroid.requestInterstitalAd(InterstitialID);
		}

		public void ShowInterstitialAd()
		{
			MoPubAndroid.showInterstitalAd();
		}

        public void RequestCrossPromo()
        {
            // Cross-promo ads use the interstitial request call and differ only in the ad unit ID.
            // ShowCrossPromo likewise makes the same show call as ShowInterstitialAd.
            MoPubAndroid.requestInterstitalAd(CrossPromoID);
        }

        public void ShowCrossPromo()
        {
            MoPubAndroid.showInterstitalAd();
        }

        public string BannerID
        {
            get
            {
                return bannerID;
            }

            set
            {
                bannerID = value;
            }
        }

        public string InterstitialID
        {
            get
            {
                return interstitialID;
            }

            set
            {
                interstitialID = value;
            }
        }

        public string CrossPromoID
        {
            get
            {
                return crossPromoID;
            }

            set
            {
                crossPromoID = value;
            }
        }

        public IMoPubDelegate MoPubDelegate
        {
            get
            {
                return moPubDelegate;
            }

            set
            {
                moPubDelegate = value;
            }
        }
    }
}
