/*
 * The app-rating prompt: the store's app id, the in-app rate view, the prompt and the store page.
 */
namespace Branono.Views
{
	public interface IRatePopup
	{
		void SetAppId(string appId);
		void UseInAppRateView(bool value);
		void ForceShowPrompt(bool displayRateLaterButton);
		void RateApp();
	}
}
