/*
 * Rating event keys; NotationView dispatches SHOW_RATE_VIEW from its rate button.
 */
using Navigation;

/// <summary>
/// This enum define all constant to use for dispatcher with the view RateIt.
/// </summary>	
public enum RateEvent {
	INITIALIZE,
	SHOW_PROMPT,
	SHOW_RATE_VIEW
}
