/*
 * Forwards alert, confirm and spinner requests to a Java NativeUI object and passes the dialog
 * results on to the assigned delegates. The Java object is created once per component and reused
 * for every call.
 */
using UnityEngine;
using Boomlagoon.JSON;

namespace Branono.Views
{
	public class NativeUIAndroid : MonoBehaviour, INativeUI
	{
		/// <summary>
		/// Handle to the Java object that every show and hide call goes through.
		/// </summary>
		private AndroidJavaObject androidBinding;

		public NativeUIAndroid( )
		{
			androidBinding = new AndroidJavaObject ("com.branono.library.utils.NativeUI");
		}

		public void ShowAlertView(string title, string message, string buttonLabel)
		{
			// The Java method is called by name with the arguments in this order, so its signature
			// on the Java side must match.
			androidBinding.Call ("showAlertDialog", new object[]{title, message, buttonLabel});
		}
		
		public void ShowConfirmView(string title, string message, string confirmButtonLabel, string cancelButtonLabel)
		{
			androidBinding.Call ("showConfirmDialog", new object[]{title, message, confirmButtonLabel, cancelButtonLabel});
		}

		public void ShowSpinner( string spinnerId )
		{
			androidBinding.Call ("showSpinner", new object[]{ spinnerId });
		}

		public void HideSpinner (string spinnerId)
		{
			androidBinding.Call ("hideSpinner", new object[]{ spinnerId });
		}
		
		public IAlertViewDelegate AlertViewDelegate { get; set; }
		public IConfirmViewDelegate ConfirmViewDelegate { get; set; }

		/// <summary>
		/// These public parameterless callbacks reach a delegate only when one is assigned.
		/// Otherwise the event is silently dropped.
		/// </summary>
		public void AlertViewDidDismiss()
		{
			if ( AlertViewDelegate != null )
				AlertViewDelegate.AlertViewDidDismiss();
		}

		public void ConfirmViewDidConfirm()
		{
			if( ConfirmViewDelegate != null )
				ConfirmViewDelegate.ConfirmViewDidConfirm();
		}
		
		public void ConfirmViewDidCancel()
		{
			if( ConfirmViewDelegate != null )
				ConfirmViewDelegate.ConfirmViewDidCancel();
		}
	}
}
