/*
 * Drives a Java Appirater object to show the app-rating dialog and passes the user's choice on to
 * Delegate. The text setters and prompt calls forward by method name. The app id, closing the view
 * and the in-app option have no Android call and do nothing.
 */
using System;
using UnityEngine;

namespace Branono.Views
{
	public class RatePopupAndroid : MonoBehaviour, IRatePopup
	{
		private AndroidJavaObject _unityBindings;
		
		public RatePopupAndroid()
		{
			_unityBindings = new AndroidJavaObject("com.branono.library.Appirater");
		}

		//AppId is useless there
		public void SetAppId (string appId)
		{
		}
		
		public void SetCustomAlertTitle(string title)
		{
			_unityBindings.Call("setCustomAlertTitle", new object[]{title});
		}
		
		public void SetCustomAlertMessage(string message)
		{
			_unityBindings.Call("setCustomAlertMessage", new object[]{message});
		}
		
		public void SetCustomAlertTexts(string title, string message, string cancelTitle, string rateTitle, string rateLaterTitle)
		{
			_unityBindings.Call("setCustomAlertTexts", new object[]{ title, message, cancelTitle, rateTitle, rateLaterTitle});
		}
		
		public void ForceShowPrompt(bool displayRateLaterButton)
		{
			// Passes on the flag for whether to offer a rate-later button.
			_unityBindings.Call ("showRateDialog", new object[]{ displayRateLaterButton });
		}
		
		public void SetDebug(bool debug)
		{
			// CallStatic targets a static Java method, so test mode is set on the class rather
			// than on this instance.
			_unityBindings.CallStatic("setTestMode", new object[]{debug});
		}
		
		public void RateApp ()
		{
			_unityBindings.Call ("rateApp", new object[]{});
		}
		
		public void CloseRateView()
		{
			//Apparently there is no native way of closing the rate DialogView
		}
		
		public void UseInAppRateView (bool value)
		{
		}

		public IRatePopupDelegate Delegate {
			get;
			set;
		}
		
		/// <summary>
		/// Each callback reaches Delegate only when one is set; otherwise the event is dropped.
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
