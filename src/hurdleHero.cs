/*
 * Runs a simpler runner. Five seconds after Start it sets speed to 3 and gameStart, then each
 * frame moves forward scaled to 60 fps. Speed grows by one unit per second while below
 * Maximum_count. Fire1 jumps when grounded, running and not crashed. crash follows whether the
 * Animator is in its crash state.
 */
using UnityEngine;
using System.Collections;

public class hurdleHero : MonoBehaviour {

	public float animation_count;
	public bool gameStart;
	public bool crash;

	private Animator anim;
	public float Maximum_count = 3f;
	public bool IsGrounded = true;

	// Use this for initialization
	void Start () {
		StartCoroutine ("startRun");
		anim = GetComponent<Animator> ();
	}

	public static bool camFollow=true;
	void Update () {
		if (!anim.GetCurrentAnimatorStateInfo (0).IsName ("crash")) //only during the hitanim is playing
		{
			crash = false;
		} else {
			crash = true;
		}
		anim.SetFloat ("jog", animation_count);
		if (camFollow == true) {
			cameraFollow.cameraPosition.x = transform.position.x + 3.2f;
		}
		GetComponent<Rigidbody>().AddForce(5f * Physics.gravity * Time.deltaTime * 60);
		if (animation_count < 0) {
			animation_count = 0;
		}
		if (gameStart == true) {
			transform.Translate (Vector3.back * animation_count * 0.05f * Time.deltaTime * 60);
		}
		if (animation_count < Maximum_count && gameStart == true) {
			animation_count = animation_count + Time.deltaTime;
		} 
		if (Input.GetButtonDown ("Fire1") && IsGrounded && gameStart && !crash) {
			anim.Play ("jump");
			IsGrounded = false;
			Debug.Log (":P");
			GetComponent<Rigidbody>().AddForce(new Vector2(0f, 18f), ForceMode.Impulse);
		}
	}

	public IEnumerator startRun(){
		yield return new WaitForSeconds (5f);

		animation_count = 3f;

		gameStart = true;
	}

	void OnCollisionEnter(Collision collision )
	{
		if(collision.gameObject.tag == "ground")
		{
			IsGrounded = true;
		}

		if(collision.gameObject.tag == "hurdle")
		{
			// Above 3 speed drops to 1, above 2 to 0.2, and above 1 to -0.3, which Update clamps
			// to 0. At 1 or below it is left unchanged.
			if (animation_count > 3f)
				animation_count = 1f;
			else if (animation_count > 2f)
				animation_count = 0.2f;
			else if (animation_count > 1f)
				animation_count = -0.3f;
			anim.Play ("crash");
		}
	}
}
