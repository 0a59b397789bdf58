/*
 * Sets a box collider to the camera's height at a given x position.
 */
using UnityEngine;

public class WallCollider : MonoBehaviour {

	private Camera cam;
	private float camHeight;
	private float camWidth;
	// Use this for initialization
	void Start () {
		cam = Camera.main;
		camHeight = 2.0f * cam.orthographicSize;
		camWidth = camHeight *cam.aspect;
	}

	/// <summary>
	/// Call this only after Start has run; before that, camHeight is still 0 and the box would have
	/// no height.
	/// </summary>
	public void initSizeCollider(float wallWidth, float x){
		GetComponent<BoxCollider2D>().size = new Vector2 (wallWidth,camHeight);
		transform.position = new Vector3(x, 0, 0);
	}

}
