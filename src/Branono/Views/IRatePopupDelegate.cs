/*
 * Told what the user did with the rating prompt.
 */
namespace Branono.Views
{
	public interface IRatePopupDelegate
	{
		void DidDisplayAlert();
		void DidDeclineToRate();
		void DidOptToRate();
		void DidOptToRemindLater();
	}
}
