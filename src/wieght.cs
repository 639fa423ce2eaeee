using UnityEngine;

public class wieght : MonoBehaviour {

	// Use this for initialization
	void Start () {		
	}
	
	// Update is called once per frame
	void Update () {
		// Adds 40 times gravity as a force on top of normal gravity; the extra acceleration
		// shrinks as mass grows.
		GetComponent<Rigidbody>().AddForce(Physics.gravity * 40);		
	}
}
