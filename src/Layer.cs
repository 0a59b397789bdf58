using UnityEngine;

public class Layer : MonoBehaviour
{
	public int initPosition;

	public GameObject otherLayer;

	public Transform quatelio;

	private Camera cam;

	private float camHeight;

	private float camWidth;

	private Motifs motifs;

	private Transform pique;

	private Transform[] piques;

	private float widthPique;

	private float offset = 0.2f;

	// Use this for initialization
	void Start ()
	{
		// Builds one band of the scrolling level: a tiled background and a row of spikes. Two
		// bands leapfrog each other: when one falls a view height below the camera, it is moved
		// above its partner and given a new random spike layout. The layout gets harder once
		// quatelio reaches height 100.
		cam = Camera.main;
		camHeight = 2f * cam.orthographicSize;
		camWidth = camHeight * cam.aspect;
		// Each band starts initPosition steps of one view height plus a 0.2 gap above its scene
		// position.
		transform.position = new Vector3 (transform.position.x, transform.position.y + initPosition * camHeight + offset * initPosition, transform.position.z);

		motifs = GetComponentInChildren<Motifs> ();
		// The same vertical offset is passed on so the pattern tiles line up with the band.
		motifs.init (initPosition * camHeight + offset * initPosition);

		// Index 2 is the first spike sprite, also stored as piques[0].
		widthPique = GetComponentsInChildren<Transform> () [2].GetComponent<SpriteRenderer> ().sprite.textureRect.width / 100;

		pique = GetComponentsInChildren<Transform> () [1];
		piques = new Transform[6];
		for (int i = 0; i<piques.Length; i++) {
			// Descendants 2 to 7 are taken as the six spikes; index 1 is their parent, which is
			// the object moved sideways.
			piques [i] = GetComponentsInChildren<Transform> () [i + 2];
		}

		if (initPosition == 0) {
			RandomPique (true);
		} else {
			RandomPique ();
		}
	}
	
	void FixedUpdate ()
	{
		if (transform.position.y < cam.transform.position.y - camHeight) {
			// Placing the band one view height plus the gap above the other band keeps the spacing
			// set in Start.
			transform.position = new Vector3 (transform.position.x, otherLayer.transform.position.y + camHeight + offset, transform.position.z);
			RandomPique ();
		}
	}

	private void RandomPique(bool firstRandomPique = false)
	{
		// On rend visible tous les bonhommes piques
		for (int i = 0; i < piques.Length; i++) {
			piques [i].gameObject.SetActive (true);
		}

		// On récupère l'Ypos du quatelio
		int posY = (int)quatelio.position.y;
		// Heights 0 to 99 give 0, so three spikes; from 100 up the value is 1, so Random.Range(0,
		// 2) adds 0 or 1 spike, giving 3 or 4.
		int divisor = posY / 100;
		if (posY > 100) {
			divisor = 1;
		}
		// On complexifie la fonction plus on monte 
		int randX = Random.Range (0, divisor + 1);
		int nbPiques = 3 + randX;

		// On desactive les N piques uselees
		for (int i = 0; i<6-nbPiques; i++) {
			piques [i].gameObject.SetActive (false);
		}

		int random;
		if (firstRandomPique) {
			random = 0;
			// The first band also hides spikes 4 and 5 and is always placed on the left, giving an
			// easier opening.
			piques [4].gameObject.SetActive (false);
			piques [5].gameObject.SetActive (false);
		} else {
			// The integer range 0 to 4 puts the row on the left two times in five, on the right
			// two in five and in the middle one in five.
			random = Random.Range (0, 5);
		}
		
		if (random == 0 || random == 2) {
			// A gauche
			pique.localPosition = new Vector3 (-camWidth / 2 - (5 - nbPiques) * widthPique - widthPique / 2 + 0.32f, pique.localPosition.y, 0f);
		} else if (random == 1 || random == 3) {
			// A droite
			pique.localPosition = new Vector3 (camWidth / 2 - 5 * widthPique - widthPique / 2 - 0.32f, pique.localPosition.y, 0f);
		} else {
			// Au milieu
			pique.localPosition = new Vector3 (-(5 - nbPiques) * widthPique - widthPique / 2 - (nbPiques) * widthPique / 2 - 0.08f, pique.localPosition.y, 0f);
		}
	}
}
