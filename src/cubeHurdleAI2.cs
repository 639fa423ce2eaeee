/*
 * Drives a second computer runner by the same rules as cubeHurdleAI1, but with its own colour
 * mapping. Its random speed cap is lower, between 2 and 5, and its step is slower, speed times
 * 0.03 per frame. It reads the player's colour code from cube each frame. A hurdle trigger makes
 * it jump with an upward impulse of 5, and hitting a hurdle puts its speed back to 1 and destroys
 * that hurdle after half a second.
 */
using UnityEngine;
using System.Collections;

public class cubeHurdleAI2 : MonoBehaviour 
{
	// Use this for initialization
	public cubyHurdle_2 cube;
	public float Speed_count;
	public int color;
	public float maxSpeed;
	
	void Start () {
		maxSpeed = Random.Range (2f,5f);
		Speed_count = 1f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Colour code 2 gives blue here, the same colour as the player's cube.
		color = cube.color;
		if (color == 1) {
			GetComponent<Renderer>().material.color=Color.red;
		}
		if (color == 2) {
			GetComponent<Renderer>().material.color=Color.blue;
		}
		if (color == 3) {
			GetComponent<Renderer>().material.color=Color.yellow;
		}
		if (color == 4) {
			GetComponent<Renderer>().material.color=Color.green;
		}
		Speed_count = Speed_count + Time.deltaTime;
		if (Speed_count > maxSpeed) {
			Speed_count = maxSpeed;
		}
		// Example: at a speed of 5 it moves 0.15 units per frame.
		this.transform.Translate (Vector3.right * Speed_count * 0.03f);
	}
	void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "hurdle"){
			Debug.Log ("AI2 Jump Now");
			GetComponent<Rigidbody>().AddForce(new Vector2(0f, 5f),ForceMode.Impulse); 
		}	
	}
	void OnCollisionEnter (Collision collision) {
		if (collision.gameObject.tag == "hurdle") {
			// Restarts from 1, not 0, then climbs again at one per second.
			Speed_count = 1f;
			StartCoroutine (destroyHurdleLater (collision.gameObject));		
		}
	}
	IEnumerator destroyHurdleLater(GameObject hurdle){
		yield return new WaitForSeconds (0.5f);
		Debug.Log ("method called");
		Destroy (hurdle);
	}
}
