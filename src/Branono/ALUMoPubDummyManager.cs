/*
 * Implements IMoPubManager by writing one Debug.Log line per call, so ad code runs without the
 * Android plugin. MoPubService adds it whenever no Android manager was assigned, which covers the
 * editor and non-Android builds. It stores the IDs and MoPubDelegate like the Android manager but
 * never raises any event, so none of the delegate's callbacks fire through it.
 */
using UnityEngine;

namespace Branono
{
    public class ALUMoPubDummyManager : MonoBehaviour, IMoPubManager
    {
        private string bannerID;
        private string interstitialID;
        private string crossPromoID;

        private IMoPubDelegate moPubDelegate;

        /// <summary>
        /// Each ad method only logs its own name, which lets the call order be followed in the
        /// console.
        /// </summary>
        public void CreateBanner()
        {
            Debug.Log("ALUMoPubDummyManager: CreateBanner.");
        }

        public void ShowBanner()
        {
            Debug.Log("ALUMoPubDummyManager: ShowBanner.");
        }

        public void HideBanner()
        {
            Debug.Log("ALUMoPubDummyManager: HideBanner.");
        }

        public void RequestInterstitialAd()
        {
            Debug.Log("ALUMoPubDummyManager: RequestInterstitialAd.");
        }

        public void ShowInterstitialAd()
        {
            Debug.Log("ALUMoPubDummyManager: ShowInterstitialAd.");
        }

        public void RequestCrossPromo()
        {
            Debug.Log("ALUMoPubDummyManager: RequestCrossPromo.");
        }

        public void ShowCrossPromo()
        {
            Debug.Log("ALUMoPubDummyManager: ShowCrossPromo.");
        }

        /// <summary>
        /// Only logs; unlike the Android manager it adds no component and subscribes nothing.
        /// </summary>
        public void Initialize()
        {
            Debug.Log("ALUMoPubDummyManager: Initialize.");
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
