using UnityEngine;

public class Murs : MonoBehaviour
{
	public int sens;

	public int initPosition;

	public WallCollider wallCollider;

	private Camera cam;

	private float camHeight;

	private float camWidth;

	private Transform wallOriginal;

	private Transform[] walls;

	// Use this for initialization
	void Start ()
	{
		// Builds one column of wall tiles down one side of the view. The first child tile is
		// stretched vertically so a whole number of tiles fills the view height exactly, then
		// copied upward. sens picks the side: 1 for the right edge, −1 for the left. An optional
		// collider is given the wall's width and horizontal centre.
		cam = Camera.main;
		camHeight = 2f * cam.orthographicSize;
		camWidth = camHeight * cam.aspect;

		wallOriginal = GetComponentsInChildren<Transform> () [1];

		float wallHeight = wallOriginal.GetComponent<SpriteRenderer> ().sprite.textureRect.height / 100;
		float wallWidth = wallOriginal.GetComponent<SpriteRenderer> ().sprite.textureRect.width / 100;
		
		// Example: a view height of 10 and tile height of 3 give 3 tiles with 0.333 left over, so
		// multWall is 1.111 and each tile becomes 3.333 tall, filling 10.
		int nbWalls = (int)(camHeight / wallHeight);
		float ostWall = camHeight / wallHeight - nbWalls;
		float multWall = 1 + ostWall / nbWalls;
		
		walls = new Transform[nbWalls];
		walls [0] = wallOriginal;
		// The extra 0.02 of scale makes neighbouring tiles overlap slightly.
		walls [0].localScale = new Vector3 (walls [0].localScale.x, multWall + 0.02f, 0);
		// The first tile's bottom lines up with the bottom of the view. initPosition shifts the
		// whole column by one view height less one tile height per step.
		walls [0].localPosition = new Vector3 (sens * camWidth / 2 - sens * wallWidth / 2 + sens * 0.02f, -camHeight / 2 + wallHeight / 2 * multWall + initPosition * camHeight - initPosition * wallHeight, 0);
		for (int i = 1; i<walls.Length; i++) {
			// Copies are cloned from the first tile, so they take its stretched scale before it is
			// set again.
			walls [i] = Instantiate (walls [0].transform) as Transform;
			walls [i].localScale = new Vector3 (walls [i].localScale.x, multWall + 0.02f, 0);
			walls [i].localPosition = new Vector3 (sens * camWidth / 2 - sens * wallWidth / 2 + sens * 0.02f, -camHeight / 2 + wallHeight / 2 * multWall + i * wallHeight * multWall + initPosition * camHeight - initPosition * wallHeight, 0);
			walls [i].parent = transform;
			walls [i].gameObject.name = "wall";
		}

		if (wallCollider != null) {
			wallCollider.initSizeCollider (wallWidth, sens * camWidth / 2 - sens * wallWidth / 2);
		}
		
	}
}
