/*
 * Stands in for the native dialogs when there is no Android runtime. Every call does nothing, and
 * the callbacks never reach the delegates, so no dialog result ever arrives.
 */
using UnityEngine;
using Boomlagoon.JSON;

namespace Branono.Views
{
	public class NativeUIEditor : MonoBehaviour, INativeUI
	{
		public NativeUIEditor( )
		{
		}

		public void ShowAlertView(string title, string message, string buttonLabel)
		{
		}
		
		public void ShowConfirmView(string title, string message, string confirmButtonLabel, string cancelButtonLabel)
		{
		}
		
		
		public void ShowSpinner( string spinnerId )
		{
			
		}
		
		public void HideSpinner (string spinnerId)
		{
		}
		
		/// <summary>
		/// The delegates are stored here but never invoked.
		/// </summary>
		public IAlertViewDelegate AlertViewDelegate { get; set; }
		public IConfirmViewDelegate ConfirmViewDelegate { get; set; }
		
		public void AlertViewDidDismiss()
		{
		}
		
		public void ConfirmViewDidConfirm()
		{
		}
		
		public void ConfirmViewDidCancel()
		{	
		}
	}
}
