/*
 * A simpler tap lifter: each tap adds 0.1 to animation_count, up to maxCount, which shrinks as
 * stamina falls below half. FixedUpdate updates the bars, drains stamina and count, and starts won
 * at a count of 5 or loss when the rod reports lose. LateUpdate eases speed toward the count for
 * the animator.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI ;

public class liftingHero : MonoBehaviour {

public float animation_count;
public float animation_cancel;
public Image progressBar;
public Image staminaBar;
public bool speedInc = true ;
public float speed ;
public GameObject rod ;
public GameObject hand ;
public GameObject hand2 ;
public liftMenager man ;
public bool losing ;
public bool win ;
public string Name ;
Animator anim ;
public float maxCount = 5f;
	// Use this for initialization
	void Start () {
		rod = GameObject.Find ("rod") ;
		win = false ;
		losing = false ;
		anim = GetComponent<Animator> ();
		staminaBar.fillAmount =  1f;
	}

	
	void FixedUpdate () {
		if (staminaBar.fillAmount < 0.5f) {
										// Stamina 0.3 gives maxCount 0.6, so taps stop adding once
										// the count passes 0.6, well short of the win level of 5.
										maxCount = staminaBar.fillAmount * 2f;
				} else if (staminaBar.fillAmount >= 0.5f) {
										maxCount = 5f;
				}
progressBar.fillAmount = animation_count/5 ;
if (anim.GetCurrentAnimatorStateInfo (0).IsName ("Losing")) {
rod.GetComponent<Rigidbody> ().AddTorque (new Vector3 (0f,0f,500f)) ;
Debug.Log ("losing");
rod.GetComponent<Rigidbody> ().AddForce (new Vector3  (0f,100f,460f));
	
}

if (animation_count >= 5f && ! win ) {
	// won sets win before its first yield, so this starts only one coroutine.
	StartCoroutine ("won");
}

//losing logic

if (rod.GetComponent<liftingRod> ().lose && !win && !losing ) {
	losing = true ;
		Debug.Log ("Player loss");
	StartCoroutine ("loss");
}// losing logic complete
animation_cancel = animation_cancel + Time.deltaTime ;
	// Time.deltaTime inside FixedUpdate is the fixed step, so dec_count lowers the count by one
	// step's time per call.
	if(animation_cancel >= 0.3f && animation_count >= 0f) {
	dec_count ();}

	
	if (animation_count > 0.5f) {
	staminaBar.fillAmount = staminaBar.fillAmount - 0.007f ;
	
	}
	
// At empty stamina, both the bar and the count drain slowly; an empty bar forces the count to 0.
if (staminaBar.fillAmount == 0) {
	speedInc = false ;
	progressBar.fillAmount = progressBar.fillAmount - 0.006f;
	animation_count = animation_count - 0.001f ;
	if (animation_count <= 0) {
	animation_count = 0 ;}
	if (progressBar.fillAmount == 0) {
		animation_count = 0f ;
		}
	}
if (staminaBar.fillAmount > 0f ) {
	speedInc = true ;
	}
}
	
		
		void LateUpdate () {
		if (animation_count < 0) {
	animation_count = 0;
	}
		if (speed < animation_count ) {
	 speed = speed + 0.01f ;}
	if (speed > animation_count) {
	 // Speed falls ten times faster than it rises: 0.1 per frame against 0.01.
	 speed = speed  - 0.1f  ;}
	if (speed <= 0f) {
		speed = 0f ;
	}
		anim.SetFloat ("Lifting",speed);
		}

	
	
	public void Tap () {
	if (staminaBar.fillAmount <0.01f)
	return ;
	if (animation_count <= maxCount) {
		animation_count = animation_count + 0.1f ;
		animation_cancel = 0f ; 
	}
}
	
	public void dec_count () {
		animation_count = animation_count - Time.deltaTime ;
	}
	
	
	public void staminaControl () {
		staminaBar.fillAmount = staminaBar.fillAmount + 0.06f ;
	}
	
	public IEnumerator won () {
		
		win = true ;
		rod.GetComponent<liftingRod> ().win = true;
		yield return new WaitForSeconds (0.2f);
		// Low break forces let the hand joints snap under the impulse that follows, releasing the
		// rod.
		hand.GetComponent<FixedJoint> ().breakForce = 2 ;
		hand2.GetComponent<FixedJoint> ().breakForce = 2 ;
		
		rod.GetComponent<Rigidbody> ().AddForce (new Vector3 (0f, -150f, 43f),ForceMode.Impulse);
		yield return new WaitForSeconds(1.5f);
		
		anim.Play ("wining");
		
		
		yield return new WaitForSeconds (1.5f);

		man.complete(1,win,losing,Name);
		
	}

	/// <summary>
	/// Breaks the joints and reports right after a zero wait, so the report does not wait for the
	/// Lose clip.
	/// </summary>
	public IEnumerator loss () {

		yield return new WaitForSeconds (0f);
		hand.GetComponent<FixedJoint> ().breakForce = 1 ;
		hand2.GetComponent<FixedJoint> ().breakForce = 1 ;
		anim.Play ("Lose");
		
		man.complete(1,win,losing,Name);
	}


}
