using UnityEngine;

public class wieght : MonoBehaviour {

	// Use this for initialization
	void Start () {		
	}
	
	// FixedUpdate is called once per physics step
	void FixedUpdate () {
		// Adds 48 times gravity as a force on top of normal gravity each physics step (as much per
		// second as 40 per frame at 60 frames a second); the extra acceleration shrinks as mass grows.
		GetComponent<Rigidbody>().AddForce(Physics.gravity * 48);		
	}
}
