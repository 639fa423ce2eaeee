/*
 * Drives a jump. A Fire1 press while grounded pushes the jav body up and forward, and the forward
 * force comes from the last speed trigger entered. Reaching the "end" trigger pauses the game and
 * either shows the foul canvas or reports the x position to the manager. It also tints the
 * renderer by colour code and keeps a static camera target 3.2 units ahead.
 */
using UnityEngine;

public class cubyDiskT : MonoBehaviour 
{
		public float animation_count = 0;
		public bool IsGrounded = false;
		public bool jump;
		public int color;
		public  Canvas faul;
		public Canvas endGame;
		public float xSpeed;
		
		public bool chk = false;
		public DiskTManager Manager;

		public GameObject jav;


public float javPosition;
		// Use this for initialization
		void Start () 
		{
				chk = false;
				jump = true;
				xSpeed = 2f;
			javPosition = jav.transform.position.y;
		}
		
		// Update is called once per frame
		void Update () 
		{
			if (color == 1) {
				GetComponent<Renderer> ().material.color = Color.green;
			}
			if (color == 2) {
				GetComponent<Renderer> ().material.color = Color.blue;
			}
			if (color == 3) {
				GetComponent<Renderer> ().material.color = Color.yellow;
			}
			if (color == 4) {
				GetComponent<Renderer> ().material.color = Color.red;
			}
				cameraFollow.cameraPosition.x = transform.position.x + 3.2f;

				animation_count += Time.deltaTime;
			
				// Accumulated time is clamped at 7 seconds.
				if (animation_count > 7f)
				animation_count = 7f;

				if(Input.GetButtonDown("Fire1") && (IsGrounded == true))
				{
						jump = false;
						IsGrounded = false;
				Debug.Log ("speed" + xSpeed);
					// Impulse is (xSpeed, 12); xSpeed starts at 2 and the trigger tags set it to
					// 10, 20, 25 or 30.
					jav.GetComponent<Rigidbody>().AddForce(new Vector2(xSpeed,12f), ForceMode.Impulse);
				}
		}
		
		
		
		void OnCollisionEnter (Collision collision)
		{
			if (collision.gameObject.tag == "ground")
			{
				IsGrounded = true;
			}
			
		}


void OnTriggerEnter (Collider other)
{

	Debug.Log ("colider Hit");

		if(other.gameObject.tag == "Faul")
		{
			chk = true;
		 xSpeed = 30f;
		}
		
			if (other.gameObject.tag == "jumpSpeed 1") 
			{
				xSpeed= 25f;
			
			Debug.Log ("xSpeed = " + xSpeed);
		}
		
		if(other.gameObject.tag == "jumpSpeed 2")
		{

			Debug.Log ("xSpeed = " + xSpeed);
			xSpeed =  20f;
		}

		if(other.gameObject.tag == "jumpSpeed 3")
		{

			Debug.Log ("xSpeed = " + xSpeed);
			xSpeed =  10f;
		}



	if(other.gameObject.tag == "end")
	{
		// Only the "Faul" trigger sets 30, so this speed value marks a foul.
		if(xSpeed == 30f)

		{
			faul.enabled = true;
			Time.timeScale = 0f;
			print ("faul");
		}else{
			 Manager.endingPopup(transform.position.x);
			Time.timeScale = 0f;
		}
		 

	}

}


}
