/*
 * Native dialogs and spinner. The alert and confirm answers come back through the delegates.
 */
namespace Branono.Views
{
	public interface INativeUI
	{
		void ShowAlertView(string title, string message, string buttonLabel);
		void ShowConfirmView(string title, string message, string confirmButtonLabel, string cancelButtonLabel);
		void ShowSpinner(string spinnerId);
		void HideSpinner(string spinnerId);

		IAlertViewDelegate AlertViewDelegate { get; set; }
		IConfirmViewDelegate ConfirmViewDelegate { get; set; }
	}
}
