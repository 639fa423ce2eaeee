/*
 * Controls the player cube in the hurdle race. Its speed, animation_count, starts at 5, grows by
 * one per second and drops back to 6 when it passes 7, and the cube moves right by speed times
 * 0.02 each frame. Fire1 jumps only after a landing on ground has set IsGrounded. Hitting a hurdle
 * cuts the speed to 2 and destroys that hurdle half a second later.
 */
using UnityEngine;
using System.Collections;

public class cubyHurdle_2 : MonoBehaviour 
{
	// Use this for initialization
	public float animation_count;
	public bool IsGrounded;
	/// <summary>
	/// Colour code set by cuby_22manager from the champ flags; cubeHurdleAI1 and cubeHurdleAI2 copy
	/// it.
	/// </summary>
	public int color;
	void Start () 
	{
		animation_count = 5f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (color == 1) {
			GetComponent<Renderer>().material.color=Color.green;
		}
		if (color == 2) {
			GetComponent<Renderer>().material.color=Color.blue;
		}
		if (color == 3) {
			GetComponent<Renderer>().material.color=Color.yellow;
		}
		if (color == 4) {
			GetComponent<Renderer>().material.color=Color.red;
		}
		// Its x plus 3.2 is shared with cameraFollow, which adds 2 more.
		cameraFollow.cameraPosition.x = this.transform.position.x + 3.2f;
		this.transform.Translate (Vector3.right *animation_count*0.02f);
		// An extra downward force of three times gravity, applied each frame, so jumps come down
		// faster.
		GetComponent<Rigidbody> ().AddForce (3f*Physics.gravity);
		animation_count = animation_count + Time.deltaTime;
		// Example: 6.99 plus a 0.02 s frame gives 7.01, which resets to 6, so the speed then
		// cycles between 6 and 7.
		if (animation_count > 7f) 
		{
			animation_count = 6f;
		}
		if (Input.GetButtonDown ("Fire1") && IsGrounded) 
		{	
			// Cleared at once, so further presses in the air do nothing until ground is touched
			// again.
			IsGrounded = false;
			// A one-off push upwards with a small push backwards.
			GetComponent<Rigidbody>().AddForce(new Vector2(-1f, 15f),ForceMode.Impulse); 
		}	
	}
	void OnCollisionEnter (Collision collision) {
		if (collision.gameObject.tag == "ground") {
			IsGrounded = true;		
		}
		if(collision.gameObject.tag == "hurdle"){
			// The speed climbs back from 2 at one per second.
			animation_count = 2f;
			StartCoroutine (destroyHurdleLater (collision.gameObject));		
		}
	}
	IEnumerator destroyHurdleLater(GameObject hurdle){
		yield return new WaitForSeconds (0.5f);
		Debug.Log ("method called");
		Destroy (hurdle);
	}
}
