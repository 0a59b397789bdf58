/*
 * Event ids of the menu's Insights metrics, each in its block of InsightsEID.
 */
using Branono;

public class Metric
{
	public const int FIRST_TUTORIAL = InsightsEID.FTU_STEP;
	public const int DO_START = InsightsEID.NAVIGATION;
	public const int FIRST_START = InsightsEID.NAVIGATION + 1;
	public const int NEW_BEST_SCORE = InsightsEID.GAMEPLAY;
}
