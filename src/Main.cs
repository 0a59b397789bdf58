/*
 * Sets up the application at startup and saves notification state when the app is paused.
 */
using Branono;
using Branono.Utils;
using UnityEngine;
using Navigation;
using strange.extensions.context.impl;

public class Main : ContextView
{
    public static string Language;

	public Camera NavigationCamera;

	public static Camera NAV_CAM;
	private void Awake()
	{
		// The camera is stored in a static field so other code can reach it without a reference to
		// this object.
		NAV_CAM = NavigationCamera;
		NavigationCamera.backgroundColor = NavigationConfig.Instance.CameraColor;

		AppCenterService.privateKey = "YOUR_APPCENTER_PRIVATE_KEY";

		BranonoLibraryUnity.Init();

		// The library is initialised before the language is loaded.
		SetLanguage(LocalizationService.GetLocale());

		// The context is created last, after the camera, the library and the localization are
		// ready.
		context = new MainContext(this);
	}

	private void SetLanguage(string language)
	{
		string localizationPath = "Localizations";
		Branono.LocalizationService service = Branono.ServiceLocator.Instance.Localization;

		// For example, the locale "fr" loads "Localizations/fr.mo".
		service.Load(localizationPath + "/" + language + ".mo");

		Language = language;
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus) {
			Branono.ServiceLocator.Instance.Notification.Save();
		}
	}
}
