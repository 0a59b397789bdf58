using UnityEngine;

namespace Branono
{
	public class MoPubService : MonoBehaviour, IMoPubDelegate
	{
        private IMoPubManager manager;
        public IMoPubDelegate MoPubDelegate;

		public bool InterstitialReady;

		private void Awake()
		{

			Debug.Log("MoPubService: Start.");

			// Initialize MoPubManager
		    initialize();
			manager.MoPubDelegate = this;
            manager.Initialize();

		}

        private void initialize()
        {
            NaturalOrientation naturalOrientation = gameObject.AddComponent<NaturalOrientation>();

            bool isTablet = naturalOrientation.GetDeviceDefaultOrientation() != DeviceDefaultOrientation.Portrait &&
                  naturalOrientation.GetDeviceDefaultOrientation() != DeviceDefaultOrientation.PortraitUpsideDown;

#if UNITY_ANDROID && !UNITY_EDITOR
		    int bannerPosition = (int)(isTablet ? MoPubConfig.Instance.AndroidTabletBannerPosition : MoPubConfig.Instance.AndroidPhoneBannerPosition);

		    ALUMoPubAndroidManager androidManager = gameObject.AddComponent<ALUMoPubAndroidManager>();
            androidManager.BannerID = isTablet ? MoPubConfig.Instance.AndroidTabletBanner : MoPubConfig.Instance.AndroidPhoneBanner;
            androidManager.InterstitialID = isTablet ? MoPubConfig.Instance.AndroidTabletInter : MoPubConfig.Instance.AndroidPhoneInter;
            androidManager.CrossPromoID = isTablet ? MoPubConfig.Instance.AndroidTabletCrossPromo : MoPubConfig.Instance.AndroidPhoneCrossPromo;
            androidManager.BannerPosition = (MoPubAdPlacement)bannerPosition;
            this.manager = androidManager;
#endif

        
            if (this.manager == null )
            {
                this.manager = gameObject.AddComponent<ALUMoPubDummyManager>();
            }
        }


		public void CreateBanner()
		{
			manager.CreateBanner();
		}

		public void ShowBanner()
		{
			manager.ShowBanner();
		}

		public void HideBanner()
		{
			manager.HideBanner();
		}

		public void LoadIntetstitial()
		{
			Debug.Log("MoPubService: LoadIntetstitial.");

			manager.RequestInterstitialAd();
		}

        public void LoadCrossPromo()
        {
            Debug.Log("MoPubService: LoadCrossPromo.");

            manager.RequestCrossPromo();
        }

		public void ShowInterstitial()
		{
			Debug.Log("MoPubService: ShowInterstitial.");

			InterstitialReady = false;
			manager.ShowInterstitialAd();
		}

        public void ShowCrossPromo()
        {
            Debug.Log("MoPubService: ShowCrossPromo.");

            InterstitialReady = false;
            manager.ShowCrossPromo();
        }

		public void OnInterstitialLoadedEvent()
		{
			Debug.Log("MoPubService: OnInterstitialLoadedEvent.");

			InterstitialReady = true;

			if (MoPubDelegate != null)
			{
				MoPubDelegate.OnInterstitialLoadedEvent();
			}
		}

		public void OnInterstitialFailedEvent()
		{
			Debug.Log("MoPubService: OnInterstitialFailedEvent.");

			InterstitialReady = false;

			LoadIntetstitial();


			if (MoPubDelegate != null)
			{
				MoPubDelegate.OnInterstitialFailedEvent();
			}
		}

		public void OnInterstitialDismissedEvent()
		{
			Debug.Log("MoPubService: OnInterstitialDismissedEvent.");

			if (MoPubDelegate != null)
			{
				MoPubDelegate.OnInterstitialDismissedEvent();
			}
		}

		public void OnAdLoadedEvent()
		{
			Debug.Log("MoPubService: OnAdLoadedEvent.");

			if (MoPubDelegate != null)
			{
				MoPubDelegate.OnAdLoadedEvent();
            }
        }


		public void OnAdFailedEvent()
		{
			Debug.Log("MoPubService: OnAdFailedEvent.");
			
			CreateBanner();

			if (MoPubDelegate != null)
			{
				MoPubDelegate.OnAdFailedEvent();
			}
		}
	}
}
