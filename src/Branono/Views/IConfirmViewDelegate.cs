/*
 * Told which button closed the native confirm dialog.
 */
namespace Branono.Views
{
	public interface IConfirmViewDelegate
	{
		void ConfirmViewDidConfirm();
		void ConfirmViewDidCancel();
	}
}
