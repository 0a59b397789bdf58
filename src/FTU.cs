/*
 * Places the tutorial hint sprites at startup, from the size of the main camera's orthographic
 * view.
 */
using UnityEngine;

public class FTU : MonoBehaviour
{
	public Transform doigt;

	public Transform attention;

	private Camera cam;

	private float camHeight;

	private float camWidth;

	// Use this for initialization
	void Start ()
	{
		cam = Camera.main;
		camHeight = 2f * cam.orthographicSize;
		camWidth = camHeight * cam.aspect;

		// Pixel sizes are divided by 100 to give world units.
		float sizeX = doigt.GetComponent<SpriteRenderer>().sprite.textureRect.width/100;
		float sizeY = doigt.GetComponent<SpriteRenderer>().sprite.textureRect.height/100;
		
		// Half-sprite insets keep the whole finger sprite inside the bottom-right corner of the
		// view, which is assumed to be centred on the origin.
		doigt.position = new Vector3 (camWidth / 2 - sizeX/2,- camHeight / 2 + sizeY/2);

		// Puts the warning 3 units in from the left edge and keeps its height.
		attention.position = new Vector3 (-camWidth / 2 + 3, attention.position.y, 0f);

	}
}
