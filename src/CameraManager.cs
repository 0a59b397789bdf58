/*
 * Moves the camera upward with quatelio, never downward.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
	public Transform quatelio;

	private float camHeight;

	private float camWidth;

	private Vector3 oldPosition;

	// Use this for initialization
	void Start ()
	{
		camHeight = 2f * camera.orthographicSize;
		camWidth = camHeight * camera.aspect;
		// Starting the stored height at 0 means the camera first follows once quatelio rises above
		// y 0.
		oldPosition = new Vector3 (0f, 0f, 0f);
	}
	
	void FixedUpdate ()
	{
		// Both tests must pass: quatelio must be above a line one fifth of the view height below
		// the camera centre, and higher than the last height followed.
		if (quatelio.position.y > transform.position.y - camHeight / 5) {
			if (quatelio.position.y > oldPosition.y) {
				transform.position = new Vector3 (transform.position.x, quatelio.position.y, transform.position.z);
				oldPosition = transform.position;
			}
		}
	}
}
