/*
 * Event keys for panels, alert and confirm dialogs with their result events, and the spinner.
 */
using Navigation;

public enum UtilsEvent
{
	SHOW_PANEL,
	HIDE_PANEL,
	SHOW_ALERT_VIEW,
	SHOW_CONFIRM_VIEW,
	
	ALERT_VIEW_DID_DISMISS,
	CONFIRM_VIEW_DID_CONFIRM,
	CONFIRM_VIEW_DID_CANCEL,
	
	SHOW_SPINNER,
	HIDE_SPINNER
}
