/*
 * Drives a computer runner in the hurdle race. Each frame it copies the player's colour code from
 * cube and paints itself from its own mapping, which differs from the player's for every code from
 * 1 to 4. Its speed grows by one per second from 1 up to a random cap, and it moves right by speed
 * times 0.04 each frame. Entering a hurdle trigger makes it jump, and actually hitting a hurdle
 * stops it and removes that hurdle half a second later.
 */
using UnityEngine;
using System.Collections;

public class cubeHurdleAI1 : MonoBehaviour 
{
	// Use this for initialization
	public cubyHurdle_2 cube;
	public float Speed_count;
	public int color;
	public float maxSpeed;
	void Start () {
		// The cap lies between 2 and 6 and stays fixed for the whole race.
		maxSpeed = Random.Range (2f,6f);
		Speed_count = 1f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		color = cube.color;
		if (color == 1) {
			GetComponent<Renderer>().material.color=Color.blue;
		}
		if (color == 2) {
			GetComponent<Renderer>().material.color=Color.green;
		}
		if (color == 3) {
			GetComponent<Renderer>().material.color=Color.red;
		}
		if (color == 4) {
			GetComponent<Renderer>().material.color=Color.yellow;
		}
		Speed_count = Speed_count + Time.deltaTime;
		// Example: a cap of 4 is reached after 3 seconds, after which the runner moves 0.16 units
		// per frame.
		if (Speed_count > maxSpeed) {
			Speed_count = maxSpeed;
		}
		this.transform.Translate (Vector3.right * Speed_count * 0.04f);
	}
	void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "hurdle"){
			Debug.Log ("AI Jump Now");
			// The Vector2 becomes (0, 5, 0), a one-off upward push of 5.
			GetComponent<Rigidbody>().AddForce(new Vector2(0f, 5f),ForceMode.Impulse); 
		}	
	}
	void OnCollisionEnter (Collision collision) {
		if (collision.gameObject.tag == "hurdle") {
			// From 0 the speed climbs back at one per second, so a hit costs this runner more than
			// cubeHurdleAI2, which restarts from 1.
			Speed_count = 0f;
			StartCoroutine (destroyHurdleLater (collision.gameObject));		
		}
	}
	IEnumerator destroyHurdleLater(GameObject hurdle){
		// The hurdle stays for half a second before it is destroyed.
		yield return new WaitForSeconds (0.5f);
		Debug.Log ("method called");
		Destroy (hurdle);
	}
}
