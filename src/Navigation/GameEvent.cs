/*
 * Event keys for a game: START_GAME when it opens, END_GAME with the score when it ends.
 */
namespace Navigation
{
	public enum GameEvent
	{
		START_GAME,
		END_GAME
	}
}
