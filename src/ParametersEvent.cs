/*
 * One event key, which ParametersView dispatches from ChangeFXState.
 */
using Navigation;

/// <summary>
/// This enum define all constant to use for dispatcher with the view Parameters.
/// </summary>	
public enum ParametersEvent {
	MUTE
}
