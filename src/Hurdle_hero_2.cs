/*
 * Moves a tap-driven hurdler whose speed is animation_count. Tap raises it, dec_count lowers it
 * after a second without taps, and Update turns it into movement each frame, faster on the ground
 * than in the air. A progress bar rises with taps and drains in bands as speed falls. The space
 * key or jumpHero makes the hurdler jump, and a hurdle hit cuts speed and starts a crash. Nothing
 * responds until startRun sets gameStart, 4 s after Start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Hurdle_hero_2 : MonoBehaviour {

	public float animation_count;
	public float animation_cancel;
	public Image progressBar;


	public GameObject child;

	public bool gameStart;
	private Animator anim;
	public bool crash;

	GameObject collidedHurdle;




	public static bool camFollow = true;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
		StartCoroutine ("startRun");
	}



	public Vector3 prePosition;
	public Vector3 nextPosition;

	public bool IsGrounded = true;
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown ("space")) {

			jumpHero (0f);
		}
		// Extra downward force of five times gravity, scaled by deltaTime*60 so it stays the same
		// per second at any frame rate.
		GetComponent<Rigidbody> ().AddForce (5*Physics.gravity*Time.deltaTime*60);

		if (!anim.GetCurrentAnimatorStateInfo (0).IsName ("crash")) {
			crash = false;
		} else {
			crash = true;
		}
		if (animation_count <= 0) {
			animation_count = 0;
		}
		if (camFollow) {
			
			cameraFollow.cameraPosition.x = transform.position.x+3.2f;

		}
		// For example, speed 2 at 60 fps moves 0.12 units per frame on the ground and 0.04 in the
		// air.
		if (IsGrounded) {
			transform.Translate (Vector3.back*animation_count*0.06f*Time.deltaTime*60);
		} else {
			transform.Translate (Vector3.back*animation_count*0.02f*Time.deltaTime*60);
		}
		if (animation_count >= 0.2f) {
			anim.SetFloat ("jog",animation_count);
		}		

		animation_cancel += Time.deltaTime;

		if (animation_cancel>= 1f && animation_count >= 0) {			
			dec_count ();
		}		
	}

	public void Tap()
	{
		if (!gameStart) {
			return;
		}
		progressBar.fillAmount = progressBar.fillAmount + 0.04f;
		// Each tap adds 0.3 only while speed is at most 5, so speed tops out at 5.3.
		if (animation_count <= 5) {

			animation_count = animation_count + 0.3f;
			Debug.Log (animation_count);
		}
		animation_cancel = 0f;
	}
	public void dec_count()
	{
		animation_count = animation_count - Time.deltaTime;
		// Each band whose speed and fill limits are met drains 0.003. Low speed with a full bar
		// therefore drains fastest: speed 0.8 with fill 0.9 meets all five bands and loses 0.015
		// per frame.
		if (animation_count <= 1f && progressBar.fillAmount > 0f) {

			progressBar.fillAmount = progressBar.fillAmount - 0.003f;
		}
		if (animation_count <= 2f && progressBar.fillAmount > 0.2f) {

			progressBar.fillAmount = progressBar.fillAmount - 0.003f;
		}
		if (animation_count <= 3f && progressBar.fillAmount > 0.4f) {

			progressBar.fillAmount = progressBar.fillAmount - 0.003f;
		}
		if (animation_count <= 4f && progressBar.fillAmount > 0.6f) {

			progressBar.fillAmount = progressBar.fillAmount - 0.003f;
		}
		if (animation_count <= 5f && progressBar.fillAmount > 0.8f) {

			progressBar.fillAmount = progressBar.fillAmount - 0.003f;
		}
	}
	public IEnumerator startRun(){

		yield return new WaitForSeconds (4f);
		progressBar.fillAmount = 0.2f;
		animation_count = 2f;
		gameStart = true;
	}

	public void jumpHero(float xfactor){

		if (!gameStart) {
			return;
		}
		// The passed value is replaced by 8, so every jump uses the same impulse.
		xfactor = 8;
		if (IsGrounded && gameStart && !crash) {
			anim.Play ("jump");
			IsGrounded = false;
			Debug.Log (":P");
			GetComponent<Rigidbody> ().AddForce (new Vector2 (xfactor, 19f), ForceMode.Impulse);
		}
	}
	void OnCollisionEnter(Collision collision) {

		if(collision.gameObject.tag=="ground"){			
			IsGrounded = true;

		}
		// Speed drops by bands on a hit: 3.5 becomes 1, 2.5 becomes 0.2, 1.5 becomes 0, and 1 or
		// less is kept. The bar drops to 0.1.
		if (collision.gameObject.tag == "hurdle") {
			progressBar.fillAmount = 0.1f;
			if (animation_count > 3) {
				animation_count = 1f;
			} else if (animation_count > 2) {
				animation_count = 0.2f;
			} else if (animation_count > 1) {
				animation_count = 0f;
			}
			StartCoroutine ("characterCollided");
			anim.Play ("crash");
			collidedHurdle = collision.gameObject;


		}
	}
	/// <summary>
	/// After 1.1 s the struck hurdle stops moving and loses its collider so it cannot be hit again.
	/// The mesh then blinks five times, 0.4 s each.
	/// </summary>
	IEnumerator characterCollided()
	{
		crash = false;
		yield return new WaitForSeconds (0.1f);
		yield return new WaitForSeconds (1f);
		collidedHurdle.GetComponent<Rigidbody> ().isKinematic = true;
		collidedHurdle.GetComponent<BoxCollider> ().enabled = false;
		int i = 0;
		while(i <= 4)
		{
			
			child.gameObject.GetComponent<SkinnedMeshRenderer>().enabled = false;


			yield return new WaitForSeconds(0.2f);

			child.gameObject.GetComponent<SkinnedMeshRenderer>().enabled = true;
			yield return new WaitForSeconds(0.2f);
			i++;
		}
	}

}
