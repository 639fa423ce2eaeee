/*
 * Scrolls the object left by a fixed distance each frame, not each second, and jumps it back to
 * its start position once it passes an x limit. The mode flags pick the speed and limit, and
 * cloude or cloude2 decide whether this object wraps at all.
 */
using UnityEngine;

public class cloudScript : MonoBehaviour {
	
	Vector3 start_position;
	public bool cloude;
	public bool cloude2;
	public bool DiscClouds;
	public bool liftingClouds;
	public bool menu;

	// Use this for initialization
	void Start () {
		
		start_position = transform.position;
	}
	
	
	// Update is called once per frame
	void Update () {
		
		if(DiscClouds == true)
			
		{
			if (cloude == true)
			{
			// Moves 0.3 units per frame when cloude is set, otherwise 1.5, so the speed depends on
			// frame rate.
			transform.Translate (Vector3.left * 10 * 0.03f);
			}else{
				transform.Translate (Vector3.left * 50f * 0.03f);
			}
			
			if (transform.position.x < -9180f)
			{
				if(cloude == true)
				transform.position = start_position;
				
			}
			
			if (transform.position.x < -9180f)
			{
				if(cloude2 == true)
				transform.position = start_position;
				
			}
		}

		if(liftingClouds == true)
			
		{
			if (cloude == true)
			{
				transform.Translate (Vector3.left * 20 * 0.03f);
			}else{
				transform.Translate (Vector3.left * 20f * 0.03f);
			}
			
			// In lifting mode both branches above move 0.6 per frame, and only cloude2 objects
			// wrap back.
			if (transform.position.x < -178f)
			{
				if(cloude2 == true)
					transform.position = start_position;
				
			}
		}

		if(menu == true)
			
		{
			transform.Translate (Vector3.left * 1.5f * 0.03f);
			
			if (transform.position.x <= -75f)
			{
				if(cloude == true){
					print ("reached");
					transform.position = start_position;
				}
				
			}
			
			if (transform.position.x <= -70f)
			{
				if(cloude2 == true){
					print ("reached 2");
					transform.position = start_position;
				}
				
			}
		}
	}
}
