/*
 * Told when the native alert dialog is dismissed.
 */
namespace Branono.Views
{
	public interface IAlertViewDelegate
	{
		void AlertViewDidDismiss();
	}
}
