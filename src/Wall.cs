/*
 * Sizes and places a wall sprite beside the view from the camera's size; initPosition picks the
 * side by its sign and sets how far out the wall sits.
 */
using UnityEngine;

public class Wall : MonoBehaviour {

	public int initPosition;

	private Camera cam;
	private float camHeight;
	private float camWidth;
	// Use this for initialization
	void Start () {
		cam = Camera.main;
		camHeight = 2.0f * cam.orthographicSize;
		camWidth = camHeight * cam.aspect;

		// Dividing pixels by 100 turns the texture size into world units.
		float tWidth = gameObject.GetComponent<SpriteRenderer>().sprite.textureRect.width /100f;
		float tHeight = gameObject.GetComponent<SpriteRenderer>().sprite.textureRect.height /100f;

		float scale = camHeight/tWidth ;
		transform.localScale = new Vector3(scale, transform.localScale.y , transform.localScale.z);
		// For example, initPosition -1 puts the centre at -(camWidth+tHeight)/2, half a texture
		// height past the left edge of the view.
		transform.position = new Vector3(initPosition * (camWidth + tHeight) /2f, 0, 0);
	}
	
}
