/*
 * Tiles a child pattern tile across the view like the level background, centred on the origin.
 * With sizeOfCamera equal to 5 it covers one view; with any other value it covers five times the
 * view height and width, and the object is then scaled to 0.2 so the denser grid still fills about
 * one view.
 */
using UnityEngine;

public class MotifsUI : MonoBehaviour
{

	public int sizeOfCamera;

	private Transform motif;
	
	private Camera cam;
	
	private float camHeight;
	
	private float camWidth;
	
	private float motifHeight;
	
	private float motifWidth;
	
	private float initY;
	
	// Use this for initialization
	void Start ()
	{
		cam = Camera.main;
		if (sizeOfCamera == 5) {
			// The rest of the view size follows from the camera's orthographic size and aspect
			// ratio.
			camHeight = 2f * cam.orthographicSize;
		} else {
			camHeight = 2f * cam.orthographicSize * 5;
		}

	
		camWidth = camHeight * cam.aspect;
		
		motif = GetComponentsInChildren<Transform> () [1];	
		motifHeight = motif.GetComponent<SpriteRenderer> ().sprite.textureRect.height / 100;
		motifWidth = motif.GetComponent<SpriteRenderer> ().sprite.textureRect.width / 100;

		motif.localPosition = new Vector3 (0, 0, 0);
		
		float x = 0;
		float mulx = 1;
		
		float y = 0;
		float muly = 1;
		
		// Each pass adds one row above and one below the centre; y tracks the lower edge of the
		// lowest row, so the loop stops once that edge reaches half the view height.
		while (y > -camHeight / 2) {
			
			x = 0;
			mulx = 1;
			
			// Each pass adds four tiles, the mirrored column pair for both rows, until the columns
			// pass half the view width.
			while (x > -camWidth / 2) {
				createMotifClone (-motifWidth * mulx, -motifHeight * muly + initY);
				createMotifClone (motifWidth * mulx, -motifHeight * muly + initY);
				createMotifClone (-motifWidth * mulx, motifHeight * muly + initY);
				createMotifClone (motifWidth * mulx, motifHeight * muly + initY);
				x = -motifWidth * mulx - motifWidth / 2;
				mulx++;
			}
			
			createMotifClone (0, -motifHeight * muly + initY);
			createMotifClone (0, motifHeight * muly + initY);
			
			y = -motifHeight * muly - motifHeight / 2;
			muly++;
		}
		
		// The centre row is filled last, left and right of the original tile at the origin.
		x = 0;
		mulx = 1;
		
		while (x > -camWidth / 2) {
			createMotifClone (-motifWidth * mulx, 0 + initY);
			createMotifClone (motifWidth * mulx, 0 + initY);
			
			x = -motifWidth * mulx - motifWidth / 2;
			mulx++;
		}

		if (sizeOfCamera != 5) {
			// A z scale of 0 flattens the object, which a 2D sprite pattern does not show.
			transform.localScale = new Vector3(0.2f,0.2f,0f);
		}
		
	}
	
	private void createMotifClone (float pX, float pY)
	{
		GameObject clone = Instantiate (motif.gameObject) as GameObject;
		clone.transform.localPosition = new Vector3 (pX, pY, 0);
		clone.transform.parent = transform;
		clone.name = "motif";
	}
}
