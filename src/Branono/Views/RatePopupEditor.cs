using System;
using UnityEngine;

namespace Branono.Views
{
	public class RatePopupEditor : MonoBehaviour, IRatePopup
	{
		public RatePopupEditor()
		{
		}
		
		//AppId is useless there
		public void SetAppId (string appId)
		{
		}
		
		public void SetCustomAlertTitle(string title)
		{
		}
		
		public void SetCustomAlertMessage(string message)
		{
		}
		
		public void SetCustomAlertTexts(string title, string message, string cancelTitle, string rateTitle, string rateLaterTitle)
		{
		}
		
		public void ForceShowPrompt(bool displayRateLaterButton)
		{
		}
		
		public void SetDebug(bool debug)
		{
		}
		
		public void RateApp ()
		{
		}
		
		public void CloseRateView()
		{
		}
		
		public void UseInAppRateView (bool value)
		{
		}

		public IRatePopupDelegate Delegate { get; set; }
		
		/// <summary>
		/// Forwards only when Delegate is set, the same as the Android binding.
		/// </summary>
		public void DidDisplayAlert()
		{
			if(Delegate != null )
				Delegate.DidDisplayAlert();
		}
		
		public void DidDeclineToRate()
		{
			if(Delegate != null )
				Delegate.DidDeclineToRate();
		}
		
		public void DidOptToRate()
		{
			if(Delegate != null )
				Delegate.DidOptToRate();
		}
		
		public void DidOptToRemindLater()
		{
			if(Delegate != null )
				Delegate.DidOptToRemindLater();
		}
	}
}
