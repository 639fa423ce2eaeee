/*
 * Runs a computer-controlled long jumper. Start sets the run speed range from the team's skill and
 * the AI's recorded wins and losses for the next game, draws a take-off angle and speed, and
 * switches on a jump trigger. Each frame after manager.gameStart, Update raises the run counter
 * and the angle bar and moves the body. The "AIJump" trigger launches it along the drawn angle,
 * and the foul tags swap animations and colliders. Touching "end" measures the distance from a
 * fixed start x and passes it to manager.complete for whichever AI flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class LongJumpAI : MonoBehaviour {

	public float animation_count_AI;
	public float AI_Speed;
	public float Angle_Count_AI;
	public GameObject AngleBar;
	public GameObject[] AI_Jump_Collider;
	public float AngleSpeed;
	public Image SpeedBar;
	public LongJumpManager manager;
	public Animator anim;
	public bool[] AI;
	public string[] AI_Name;
	public bool faulJump;
	public int CaseJump;
	public bool jump = false;
	public bool foul;
	public float coverdDistance = 0;
	Vector3 DistanceEnd;
	Vector3 DistanceStart;
	public float max_count;
	public float min_count;
	public float multiplier=0;

	//count variables
	public float AILossGames;
	public float AIwonGames;
	public bool winCheck;

	//camera
	public bool AIjumpCam = false;
	public GameObject Cam;

	//Dust
	public GameObject Dust;
	public Transform DustTransform;
	public bool IsGrounded = true;

	//cam
	public bool camFollow = true;
	public bool AIChangeCheck = false;

	public float AngleAmount;
	public GameObject Angle;

	// Use this for initialization
	void Start () {
		// Only the x of this point is read, by distanceCalculate, as the reference the landing x
		// is measured from.
		DistanceStart = new Vector3 (-64.5f ,395f, -24);
		Angle.transform.eulerAngles = new Vector3 (0, 0, 0);

		AIjumpCam = false;
		anim = GetComponent<Animator> ();
		AngleAmount = 0;
		camFollow = true;
		IsGrounded = true;

		AI_Name [0] = "Clint";
		AI_Name [1] = "Coulson";
		AI_Name [2] = "Nick";

		// Losses are halved here, so each two recorded losses add 0.1 to a speed bound below.
		AILossGames = GameDirector.instance.AIRecords.AILostValue (GameDirector.instance.gameSelectionManager.GetNextGame ().id) / 2;
		AIwonGames = GameDirector.instance.AIRecords.AIWinValue (GameDirector.instance.gameSelectionManager.GetNextGame ().id);

		max_count = 
			GameDirector.instance.GameStateManager.GetGameSkill (GameDirector.instance.SelectedTeam.id, 
				GameDirector.instance.gameSelectionManager.GetNextGame ().id).skillValue;
		// min_count starts one below max_count, so the win adjustment below lowers max_count. For
		// example, skill 5 with 10 wins gives max 4 and min 4.
		min_count = 
			GameDirector.instance.GameStateManager.GetGameSkill (GameDirector.instance.SelectedTeam.id,
				GameDirector.instance.gameSelectionManager.GetNextGame ().id).skillValue - 1f;

		if (GameDirector.instance.AIRecords.AIWinValue (GameDirector.instance.gameSelectionManager.GetNextGame ().id) >= 1) {
			//ai start to lose games
			// dicrease speed counter
			if (max_count == min_count) {
				min_count = min_count - (AIwonGames / 10);
			} else {
				max_count = max_count - (AIwonGames / 10);
			}
			// The clamps keep the range usable for low skills. For example, skill 1.5 with any
			// wins ends with max 2 and min 1.5.
			if (max_count < 2) {
				max_count = 2;
			}
			if (min_count <= 1) {
				min_count = 1.5f;
			}

		}
		// When the bounds are equal, losses widen the range upward through max_count. Otherwise
		// they raise min_count and narrow it.
		if (GameDirector.instance.AIRecords.AILostValue (GameDirector.instance.gameSelectionManager.GetNextGame ().id) >= 1) {
			// ai has lost a game
			// increase speed counter
			if (min_count == max_count) {
				max_count = max_count + (AILossGames / 10);
			} else {
				min_count = min_count + (AILossGames / 10);
			}
		}
		Debug.Log ("maxcount: " + max_count);
		// The integer Range excludes its upper end, so the angle is 20 to 59. The float Range for
		// speed includes both bounds.
		Angle_Count_AI = Random.Range (20, 60);
		AI_Speed = Random.Range (min_count, max_count);

		// A max_count picks the multiplier of the next whole value from 2 to 10 (below 2 the first,
		// above 10 the last). Lower skill gets a larger multiplier, balancing the smaller AI_Speed.
		if (max_count<=2)
		{multiplier = 300;}
		else if (max_count<=3)
		{multiplier = 106;}
		else if (max_count<=4)
		{multiplier = 88;}
		else if (max_count<=5)
		{multiplier = 70;}
		else if (max_count<=6)
		{multiplier = 64;}
		else if (max_count<=7)
		{multiplier = 53;}
		else if (max_count<=8)
		{multiplier = 48;}
		else if (max_count<=9)
		{multiplier = 44;}
		else
		{multiplier = 42;}

		// The integer Range yields 1 to 5. Cases 1 to 4 enable collider 0, and case 5 enables
		// collider 1.
		CaseJump = Random.Range (1,6);

		switch (CaseJump) {
		case 1:
			Debug.Log ("case 1");
			AI_Jump_Collider [0].SetActive (true);

			break;
		case 2:
			Debug.Log ("case 2");
			AI_Jump_Collider [0].SetActive (true);

			break;
		case 3:
			Debug.Log ("case 3");
			AI_Jump_Collider [0].SetActive (true);

			break;
		case 4:
			Debug.Log ("case 4");
			AI_Jump_Collider [0].SetActive (true);

			break;
		case 5:
			Debug.Log ("case 5");
			// Only speeds above 3 are reduced, so the speed stays above 1.
			if(AI_Speed > 3)
			AI_Speed = AI_Speed - 2; 	
			AI_Jump_Collider [1].SetActive (true);

			break;
		case 6: 
			Debug.Log ("case 6");
			AI_Jump_Collider [0].SetActive (false);
			AI_Jump_Collider [1].SetActive (false);

			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The shadow follows x only, and the dust follows x and z.
		manager.shadow.transform.position = new Vector3(transform.position.x,manager.shadow.transform.position.y,manager.shadow.transform.position.z);
		manager.Dust.transform.position = new Vector3(transform.position.x,manager.Dust.transform.position.y,transform.position.z);

		// This extra 60 times gravity is added every frame on top of normal gravity, which pulls
		// the flight arc down quickly.
		GetComponent<Rigidbody> ().AddForce (60 * Physics.gravity);
		// for speed counter
		SpeedBar.fillAmount = animation_count_AI / 10;

		if (manager.gameStart) {
			// Once play starts, the run counter's cap is at least 4, although multiplier was
			// picked in Start from the lower value.
			if (max_count <= 3)
				max_count = 4;

			// The counter grows by 0.1 per frame while at or below the cap, so it ends just above
			// it, near 4.1 for a cap of 4.
			if (animation_count_AI <= max_count) {
				animation_count_AI += 0.1f;
			}
			// The bar rises in steps of 2 from 0 and can pass an odd target. For example, a target
			// of 41 stops at 42.
			if (AngleAmount < Angle_Count_AI) {
				AngleAmount += 2;
			}
			Angle.transform.eulerAngles = new Vector3 (0, 0, AngleAmount);
			if (IsGrounded) {
				// This local move is not scaled by deltaTime, so the distance per frame equals the
				// counter.
				transform.Translate (Vector3.back * animation_count_AI);
				anim.SetFloat ("jog", animation_count_AI);
			}
			if (jump) {

				// After take-off the body still moves by twice the counter each frame, on top of
				// its velocity.
				transform.Translate (Vector3.back * (animation_count_AI * 2));
			}

		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "AIJump")
		{
			manager.skipButton.SetActive(false);
			AIChangeCheck = false;
			jump = true;
			Debug.Log ("Angle_Count_AI: " + Angle_Count_AI);
			IsGrounded = false;
			float angle;
 			Vector3 axis;
			transform.rotation.ToAngleAxis(out angle, out axis); 

			// dir equals (-cos a, sin a, 0), pointing up and toward negative x. For example, 45
			// degrees at speed 4 with multiplier 88 gives a launch speed of 352.
			Vector3 dir = Quaternion.AngleAxis(Angle_Count_AI, Vector3.back) * Vector3.left;
			GetComponent<Rigidbody> ().velocity = dir * AI_Speed * multiplier;

			// faulJump is set only by the "FoulLine" trigger while grounded.
			if (faulJump) {
				anim.Play ("Long_jump_foul");
				GetComponent<SphereCollider> ().enabled = false;
			}
			else{
				anim.Play ("Jump");
			}
			Debug.Log ("jump called");
		}

		// This branch counts only while airborne, after take-off.
		if (other.gameObject.tag == "Faul" && !IsGrounded) {
			Debug.Log ("Faul 2 Animation");
			manager.skipButton.SetActive(false);
			anim.Play ("Long_jump_faul_noJump");
			GetComponent<SphereCollider> ().enabled = false;
			GetComponent<BoxCollider> ().enabled = true;
			GetComponent<BoxCollider> ().center = new Vector3 (0, 0.2f, -0.46f);
			foul = true;
		}

		// The run is not stopped here. It goes on to the jump trigger, where faulJump picks the
		// foul animation.
		if (other.gameObject.tag == "FoulLine" && IsGrounded) {
			faulJump = true;
			GetComponent<BoxCollider> ().enabled = true;
			foul = true;
			manager.skipButton.SetActive(false);

		}
		if (other.gameObject.tag == "FaulJump" && IsGrounded) {
			// This gives a small upward and sideways velocity change and turns off the
			// InputLongJump on this object.
			GetComponent<Rigidbody> ().AddForce (new Vector2 (1, 7),ForceMode.VelocityChange);
			Debug.Log ("Faul 2 Animation");
			anim.Play ("Long_jump_faul_noJump");
			GetComponent<SphereCollider> ().enabled = false;
			GetComponent<InputLongJump> ().enabled = false;
			GetComponent<BoxCollider> ().enabled = true;
			GetComponent<BoxCollider> ().center = new Vector3 (0, 0.2f, -0.46f);
			IsGrounded = false;
			manager.skipButton.SetActive(false);
			foul = true;
		}
	}

	public void DustIntentiated(){
		// The field is overwritten with the new instance, so later calls clone that instance.
		Dust = Instantiate (Dust,transform.position, Quaternion.identity);
		Dust.transform.rotation = DustTransform.rotation;
	}

	void OnCollisionEnter (Collision collision)
	{
		// AIChangeCheck stops repeated contacts with the end from counting and reporting the same
		// jump twice. It is cleared again at the next take-off.
		if (collision.gameObject.tag == "end" && !AIChangeCheck) {
			DistanceEnd = transform.position;
			DustIntentiated ();
			anim.SetBool ("ground", true);
			// The camera's count goes up by one per landing and stops at 2.
			if (Cam.GetComponent<CamLongJump> ().AICount < 2) {

				Cam.GetComponent<CamLongJump> ().AICount = Cam.GetComponent<CamLongJump>().AICount + 1;

			}
			AIChangeCheck = true;

			distanceCalculate ();
			Debug.Log ("Covered Distance: " + coverdDistance);
			// Clearing both flags stops both moves in Update.
			IsGrounded = false;
			jump = false;
			Debug.Log ("end called");

			// AI[0] to AI[2] report slots 2 to 4, and the first true flag wins. With no flag set,
			// nothing is reported.
			if (foul) {
				Debug.Log ("Foul called");
				if (AI [0]) {
					manager.complete (2, false, true, AI_Name [0], coverdDistance, false);
				} else if (AI [1]) {
					manager.complete (3, false, true, AI_Name [1], coverdDistance, false);
				} else if (AI [2]) {
					manager.complete (4, false, true, AI_Name [2], coverdDistance, false);
				}
			} else {
				Debug.Log ("won called");
				if (AI [0]) {
					manager.complete (2, true, false, AI_Name [0], coverdDistance, false);
				} else if (AI [1]) {
					manager.complete (3, true, false, AI_Name [1], coverdDistance, false);
				} else if (AI [2]) {
					manager.complete (4, true, false, AI_Name [2], coverdDistance, false);
				}
			}
		}
	}
	void distanceCalculate()
	{
		Debug.Log ("AI starting distance Count x: " + DistanceStart.x);
		Debug.Log ("AI ending distance Count x: " + DistanceEnd.x);
		// For example, a landing x of -220.5 gives 220.5 - 64.5 = 156, which the division by 156
		// turns into 1.0.
		float calculatedDistance = Mathf.Abs(DistanceEnd.x)  - Mathf.Abs(DistanceStart.x);
		Debug.Log ("AI Coverd distance Count x: " + calculatedDistance);
		coverdDistance =  calculatedDistance / 156;
		// The sign is flipped so the reported distance is never negative.
		if (coverdDistance < 0) {
			coverdDistance = coverdDistance * -1;
		}
		Debug.Log ("Actual Coverd distance Count : " + coverdDistance);
	}
}
