using UnityEngine;

public class LayerWall : MonoBehaviour
{

	public int initPosition;

	private Camera cam;

	private float camHeight;

	private float camWidth;

	// Use this for initialization
	void Start ()
	{
		// Two wall segments leapfrog upward: each starts initPosition view heights up and jumps
		// two view heights higher once the camera centre is more than a view height above it.
		cam = Camera.main;
		camHeight = 2f * cam.orthographicSize;
		camWidth = camHeight * cam.aspect;

		transform.position = new Vector3 (0, initPosition * camHeight, 0);
	}
	
	void FixedUpdate ()
	{
		
		if (cam.transform.position.y > transform.position.y + camHeight) {
			transform.position = new Vector3 (0, transform.position.y + 2 * camHeight, 0);
		}

	}
}
