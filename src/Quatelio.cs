/*
 * Drives the player character each frame and ends the run in one of two ways. Update checks for a
 * fall below the camera's bottom edge and wraps the character across the left and right screen
 * edges. OnCollisionEnter2D bounces it off platforms and kills it on spikes. Both endings set
 * finished, record the score as the camera's height, and later call EndGame, which reports the
 * score and destroys the parent object. The finished flag stops all further falls, wraps and
 * collisions from being handled.
 */
using UnityEngine;
using System.Collections;

public class Quatelio : MonoBehaviour {

	public string levelName;

	private Transform quatelioTransform;
	private Transform cameraTransform;

	private float camHeight;
	private float camWidth;
	private Animator animator;
	private bool finished = false;

	private int score = 0;
	// Use this for initialization
	void Start () {
		quatelioTransform = transform;
		cameraTransform = Camera.main.transform;
		// The orthographic size is half the view height, so the full height is twice that, and the
		// width follows from the aspect ratio.
		camHeight = 2f * Camera.main.orthographicSize;
		camWidth = camHeight * Camera.main.aspect;

		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!finished){
			// The bottom edge of the view is the camera's y minus half the view height.
			if(quatelioTransform.position.y < cameraTransform.position.y - camHeight/2f){
				finished = true;
				gameObject.audio.Play();
				// The score is the truncated absolute camera y; for example, a camera at 42.7
				// gives 42.
				score = (int)Mathf.Abs(Camera.main.transform.position.y);
				Invoke("EndGame",1f);
			}
		}
		if(!finished){
			// The edges are compared with world x, not camera x, so the wrap matches the view only
			// while the camera stays at x 0.
			if(quatelioTransform.position.x > camWidth/2f){
				quatelioTransform.position = new Vector3(-camWidth/2f, quatelioTransform.position.y, 0);
			}else if(quatelioTransform.position.x <  -camWidth/2f){
				quatelioTransform.position = new Vector3(camWidth/2f, quatelioTransform.position.y, 0);
			}
		}
	}

	void OnCollisionEnter2D (Collision2D col){
		if(!finished && col.gameObject.transform.parent.name == "plateforme"){
			// The character bounces only when it is above the platform's parent, so touching a
			// platform from below or from the side does nothing.
			if(transform.localPosition.y > col.gameObject.transform.parent.localPosition.y){
				rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x,0);
				float scale = col.gameObject.transform.parent.GetComponentInChildren<Animator> ().transform.localScale.x;
				// A smaller platform gives a higher bounce: scale 1 gives 3/1+3 = 6, and scale 0.5
				// gives 3/0.5+3 = 9.
				rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x,3.0f/scale + 3.0f);
	
				animator.SetTrigger("rebond");
				col.gameObject.transform.parent.GetComponentInChildren<Animator>().SetTrigger("elastique");
				col.gameObject.audio.Play();
			}
		}else if(!finished && col.gameObject.transform.parent.name == "Piques"){
			finished= true;
			rigidbody2D.fixedAngle = true;
			// Making the body kinematic and disabling the collider lets the coroutine move the
			// body without physics or further collisions.
			rigidbody2D.isKinematic = true;
			GetComponent<CircleCollider2D>().enabled = false;
			animator.SetTrigger("mort");
			score = (int)Mathf.Abs(Camera.main.transform.position.y);
			StartCoroutine(DeplacementCamera(transform.position.y  + 6.0f,0.11f));
			col.gameObject.transform.parent.gameObject.audio.Play();
		}
	}

	IEnumerator DeplacementCamera(float target, float speed = 0.11f){
		bool endGameInvoked = false;
		while(transform.position.y < target){
			transform.position = Vector3.MoveTowards(transform.position,new Vector3(transform.position.x,target,transform.position.z),speed);
			// The endGameInvoked flag makes sure EndGame is scheduled only once, when the character is
			// within 3 units of the target, even though the loop keeps running until it arrives.
			if(transform.position.y > target - 3f && !endGameInvoked){
				endGameInvoked = true;
				Invoke("EndGame",1.0f);
			}
			yield return new WaitForFixedUpdate();
		}
		
	}

	void EndGame(){
		Navigation.EndGame.Call(score);
		Destroy(transform.parent.gameObject);
	}

	public bool isFinished(){
		return finished;
	}
}
