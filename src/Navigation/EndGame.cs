/*
 * Hands the final score to the GameView found in the scene.
 */
using UnityEngine;

namespace Navigation
{
	public class EndGame
	{
		public static void Call(int score)
		{
			GameView gameView = Object.FindObjectOfType(typeof(GameView)) as GameView;
			gameView.EndGame(score);
		}
	}
}
