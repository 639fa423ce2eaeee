/*
 * Tracks the rod's contact state for the lifter scripts. lift is set when the rod leaves any
 * collision. A later ground hit while lifted sets lose, unless win is already set. Either ground
 * case removes the Rigidbody from the Box381 object and makes sure the rod has one.
 */
using UnityEngine;

public class liftingRod : MonoBehaviour {



public bool lose ;
public bool win ;
public bool lift ;
public GameObject Floor ;
	// Use this for initialization
	void Start () {
		lose = false ;
		lift = false ;
		win = false ;
		Floor = GameObject.Find ("Box381") ;
	}
	
	
	void Update () {
		GetComponent<Rigidbody>().AddForce(20 * Physics.gravity);
		if(win){
			// After a win, a missing Rigidbody is re-added with mass 10 so that the extra gravity
			// below can act on it.
			if(gameObject.GetComponent<Rigidbody>() == null){
				gameObject.AddComponent<Rigidbody>() ;
				GetComponent<Rigidbody>().mass = 10;
				
				
			}
			if (gameObject.GetComponent<Rigidbody>() != null) {
				GetComponent<Rigidbody>().AddForce(20 * Physics.gravity);
					
					
			}
		}
	
	}//update complete
	
	void OnCollisionEnter (Collision collision) {
	Debug.Log ("collieded");
	if (collision.gameObject.tag == "ground"  && lift && ! win) {
				
	// Removing the floor's Rigidbody and setting lift false makes this block run once per lift.
	Destroy (Floor.GetComponent<Rigidbody> ());
	if (gameObject.GetComponent<Rigidbody>() == null) {
					gameObject.AddComponent<Rigidbody> ();
	}
	lose = true ;
		Debug.Log ("lose " + lose);
		lift = false ;
	}//if code complete
	if (collision.gameObject.tag == "ground"  && lift && win) {
				
		Destroy (Floor.GetComponent<Rigidbody> ());
		if (gameObject.GetComponent<Rigidbody>() == null) {
						gameObject.AddComponent<Rigidbody> ();
		}
		Debug.Log ("lose " + lose);
		lift = false ;
	}//if code complete
	
}//on collsion method complete

	void OnCollisionExit (Collision collisionInfo) {
		// Any exit, including leaving the floor, counts as lifted.
		lift = true;
	}//on exit method complete
	



}//class end
