/*
 * Event keys for switching views and managing the bottom popup.
 */
using Navigation;

/// <summary>
/// This enum define all constant to use for dispatcher with the view Navigation.
/// </summary>	
public enum NavigationEvent {
	CHANGE_VIEW,
	SET_BOTTOM_POPUP,
	DESTROY_BOTTOM_POPUP
}
