/*
 * Event keys that drive banners, interstitials, cross-promo ads and the panel.
 */
using Navigation;

public enum MoPubEvent
{
	CREATE_BANNER,
	SHOW_BANNER,
	HIDE_BANNER,
	LOAD_INTERSTITIAL,
	SHOW_INTERSTITIAL,
	INTERSTITIAL_DISMISS,
	LOAD_CROSSPROMO,
	SHOW_CROSSPROMO,
	CROSSPROMO_DISMISS,
	SHOW_PANEL,
	HIDE_PANEL
}
