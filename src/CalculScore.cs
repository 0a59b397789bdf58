/*
 * Shows the player's best height as a score: each physics step the truncated y of quatelio is
 * compared with the best so far, and the label and stored best change only when it is higher and
 * the game is not finished.
 */
using UnityEngine;

public class CalculScore : MonoBehaviour
{
	public Transform quatelio;

	private UILabel label;

	private int oldScore;

	private int score;

	// Use this for initialization
	void Start ()
	{
		label = GetComponent<UILabel> ();
		label.text = "0123456789";
		label.text = "0";
	}
	
	void FixedUpdate ()
	{
		// The cast truncates toward zero, so a height of 12.9 counts as 12.
		score = (int)quatelio.position.y;
		if (score > oldScore && !quatelio.GetComponent<Quatelio>().isFinished ()) {
			label.text = string.Empty + score;
			oldScore = score;
		}
	}

	public int getScore ()
	{
		// Returns the highest value shown, not the current height.
		return oldScore;
	}
}
