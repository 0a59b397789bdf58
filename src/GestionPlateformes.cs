/*
 * Turns one mouse drag into a bouncing platform: the press point and the release point, both in
 * world space, become the ends of a segment. The platform is moved to the segment's midpoint and
 * rotated to its angle, and its elastic is stretched with the segment's length. Input is ignored
 * once quatelio reports it is finished. The first platform drawn also releases quatelio into
 * physics and hides the tutorial object.
 */
using UnityEngine;

public class GestionPlateformes : MonoBehaviour
{

	public Quatelio quatelio;

	public GameObject FTU;
	
	private Transform plateforme;

	private Transform elastique;

	private Transform rond1;

	private Transform rond2;

	private Vector3 pointDown;
	
	private Vector3 pointUp;

	private float widthElastique;

	// Use this for initialization
	void Start ()
	{
		// GetComponentsInChildren lists this object's own Transform first, then descendants depth
		// first, so index 1 is the first child; the later indices depend on the child order in the
		// hierarchy.
		plateforme = GetComponentsInChildren<Transform> () [1];
		elastique = plateforme.GetComponentsInChildren<Transform> () [1];
		widthElastique = elastique.GetComponent<SpriteRenderer> ().sprite.textureRect.width / 100;
		rond1 = plateforme.GetComponentsInChildren<Transform> () [2];
		rond2 = plateforme.GetComponentsInChildren<Transform> () [3];
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!quatelio.isFinished ()) {
			// A press only stores a point; nothing changes until the matching release.
			if (Input.GetMouseButtonDown (0)) {
				Vector3 p = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				pointDown = new Vector3 (p.x, p.y, 0);
			} else if (Input.GetMouseButtonUp (0)) {
				Vector3 p = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				pointUp = new Vector3 (p.x, p.y, 0);
				UpdatePlateformBetween2Points (pointDown.x, pointDown.y, pointUp.x, pointUp.y);
			}
		}
	}
	
	/// <summary>
	/// Example: dragging from (0,0) to (3,4) gives an angle of about 53 degrees and a length of 5,
	/// centring the platform at (1.5,2).
	/// </summary>
	private void UpdatePlateformBetween2Points(float x1,float y1, float x2,float y2)
	{
		// Angle de rotation de la plateforme
		float a = Mathf.Atan2 (y2 - y1, x2 - x1) * Mathf.Rad2Deg;
		// Taille de la plateforme
		float b = Mathf.Sqrt(Mathf.Pow(x2-x1,2) + Mathf.Pow(y2-y1,2));
		
		// Resetting to identity first makes the rotation absolute rather than added to the
		// previous platform's angle.
		plateforme.rotation = Quaternion.identity;
		plateforme.Rotate (0f, 0f, a);
		plateforme.localPosition = new Vector3 ((x1 + x2) / 2, (y1 + y2) / 2, transform.position.z);

		// The elastic's x scale is 0.37 times the length, clamped to 0.4–1.4: a length of 2 gives
		// 0.74, a length of 5 gives 1.4.
		float sizeXElastique = 0.37f * b;
		if (sizeXElastique < 0.4f) {
			sizeXElastique = 0.4f;
		}
		else if (sizeXElastique > 1.4f) {
			sizeXElastique = 1.4f;
		}

		elastique.localScale = new Vector3 (sizeXElastique, 1f, transform.localScale.z);
		// The rings sit at the two ends of the scaled elastic: half its world width on each side.
		rond1.localPosition = new Vector3 (-elastique.localScale.x * widthElastique / 2, 0.085f, 0f);
		rond2.localPosition = new Vector3 (elastique.localScale.x * widthElastique / 2, 0.084f, 0f);

		// Si le quatelio est immobile 
		if (quatelio.rigidbody2D.isKinematic) {
			quatelio.rigidbody2D.isKinematic = false;
			FTU.SetActive(false);
		}
	}
}
