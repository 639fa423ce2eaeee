/*
 * Runs the player cube in a tapping race. Each Fire1 press raises animation_count by 0.3, and
 * after half a second without a press it falls by 0.2 every frame. The cube moves right by
 * animation_count times 0.06 each frame and publishes its x plus 3.2 to cameraFollow. Its colour
 * comes from the color code.
 */
using UnityEngine;

public class cuberace : MonoBehaviour {

	// Use this for initialization
	public float animation_count;
	/// <summary>
	/// Seconds since the last Fire1 press; each press resets it to 0.
	/// </summary>
	public float animation_cancel;
	public int color;
	public GameObject [] powerBars;
	public bool check = true;
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		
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
		// The decrease below runs after the move, so a value that dips below 0 is clamped here
		// before it can move the cube backwards.
		if (animation_count < 0f) {
			animation_count = 0f;
		}
		cameraFollow.cameraPosition.x = this.transform.position.x + 3.2f;
		this.transform.Translate (Vector3.right * animation_count *0.06f);
		if (Input.GetButtonDown ("Fire1")) {
			// Adds only while the value is at most 5, so the top value can land up to 0.3 above 5.
			if (animation_count <= 5f) {
				animation_count = animation_count + 0.3f;
			}
			animation_cancel = 0f;
		}
		else {
			animation_cancel = animation_cancel + Time.deltaTime;
			// Example: after 0.5 s idle a speed of 1 falls to 0.8, then 0.6 and so on, one step
			// per frame.
			if (animation_cancel >= 0.5f && animation_count >= 0f) {
				dec_count ();
			}

		}
	}
	public void dec_count() {
		animation_count = animation_count - 0.2f;
	}
}
