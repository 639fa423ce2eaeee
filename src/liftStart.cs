using UnityEngine;
using UnityEngine.UI ;

/// <summary>
/// Intro lift: the first click plays "lift", then after 1 second this object swaps for hero.
/// </summary>
public class liftStart : MonoBehaviour {
	public bool startLift  ;
	Animator anim ;
	public GameObject hero ;
	public int idle ;
	public Image staminaBar ;
	private float timer ;
	// Use this for initialization
	void Start () {
		staminaBar.fillAmount =  1f;
	
		// Restores time scale in case an earlier scene left it paused.
		Time.timeScale = 1f ;
		anim = GetComponent<Animator> ();
		idle = Random.Range (1,4);
		if (idle == 1) {anim.Play ("Idle ");}
		else if (idle == 2){anim.Play ("Idle 2");}
		else if (idle == 3) {anim.Play ("Idle 3");}
	}
	
	// Update is called once per frame
	void Update () {
		// get user touch input
	
	if (Input.GetButtonDown ("Fire1") ) {if(! startLift ){tap ();}
		} 
		
	if (startLift) {
		timer = timer + Time.deltaTime;
		if (timer > 1) {
			Debug.Log ("animation start");
			hero.SetActive(true);
			gameObject.SetActive(false);
			}
		}
	}//update complete
	
	public void tap () {
		startLift = true ;
		anim.Play ("lift");
		Debug.Log ("function called");
	}

}//class end
