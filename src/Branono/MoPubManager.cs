/*
 * Contracts for an ad manager that holds banner, interstitial and cross-promo ids. Its delegate is
 * notified when an interstitial loads, fails or is dismissed, and when a banner loads or fails.
 */
using Boomlagoon.JSON;
using UnityEngine;

namespace Branono
{
	public interface IMoPubDelegate
	{
		void OnInterstitialLoadedEvent();
		void OnInterstitialFailedEvent();
		void OnInterstitialDismissedEvent();
		
		void OnAdLoadedEvent();
		void OnAdFailedEvent();
	}
	
	public interface IMoPubManager
	{
		string BannerID { get; set; }
		string InterstitialID { get; set; }
		string CrossPromoID { get; set; }
		
		IMoPubDelegate MoPubDelegate{ get; set;	}
		
		void CreateBanner();
		void ShowBanner();
		void HideBanner();
		
		/// <summary>
		/// Interstitials and cross-promo each have separate request and show calls.
		/// </summary>
		void RequestInterstitialAd();
		void ShowInterstitialAd();
		void RequestCrossPromo();
		void ShowCrossPromo();
		
		void Initialize();
	}
}
