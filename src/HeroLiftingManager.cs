/*
 * Runs a tap-to-lift minigame around animation_count, the lift level. Tap adds IncPower, Update
 * subtracts DecPower once 0.3 s pass without a tap, and the power bar shows the count over 5.
 * LateUpdate eases speed toward the count and feeds it to the animator. Stamina drains while
 * lifting and staminaControl refills it. Holding speed at 4 or more for 3 seconds starts won, and
 * the rod's lose flag starts loss. Both report to man.complete only once, guarded by
 * functionCalled. FirstCall must run first: it sets the per-tap rates and attaches the rod to the
 * hand.
 */
using UnityEngine ;
using System.Collections ;
using UnityEngine.UI ;

public class HeroLiftingManager : MonoBehaviour {
	public Image staminaBar ;
	public bool GameStart ;
	public GameObject powerBar;
	public GameObject rod ;
	public GameObject hand ;
	public liftMenager man ;
	public bool losing ;
	public bool win ;
	public bool functionCalled ;
	public string Name ;
	
public bool speedInc = true ;
public float animation_cancel  ;
public float animation_count ;
public float speed ;
Animator anim ;
public float winTime ;
public float DecSteimina;
public float IncStemina;
public float DecPower;
public float IncPower;
public int GameId;
public int animation_No;
public float maxSpeed;

public GameObject[] lights;
public ParticleSystem[] Flames;
public float totalSelectedWeight;


public int Tutorial;
public GameObject Tap_Image;
public GameObject hintText;
public bool tutorial_bool = true;
public bool tapBool;
 public GameObject Tap_ImageStamina;
public GameObject hintTextStamina;
public bool staminaHintShow;
public bool staminaHint;
public bool hintStopped;
public bool gamePause;
	// Use this for initialization
	void Start () {
		staminaHintShow = false;
		hintText.SetActive (false);
		Tutorial = PlayerPrefs.GetInt ("lifting_tutorial");
		Name = "Player";
		win = false;
		losing = false;
		anim = GetComponent<Animator> ();
		staminaBar.fillAmount = 1f;
		// Random.Range with integers excludes the upper bound, so the value is 1, 2 or 3 and one
		// idle clip always plays.
		animation_No = Random.Range (1, 4);
		if (animation_No == 1) {
			anim.Play ("Idle ");
				}
		else if (animation_No == 2) {
			anim.Play ("Idle 1");
				}
		else if (animation_No == 3 ) {
			anim.Play ("Idle 2");
				}
		// maxSpeed is the selected team's skill for the next game, and FirstCall passes it to
		// liftingMethod as liftingPower.
		maxSpeed = GameDirector.instance.GameStateManager.GetGameSkill (GameDirector.instance.SelectedTeam.id, GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue ;
		Debug.Log ("maxSpeed: "+maxSpeed) ;
	}
IEnumerator staminaHintShowCo() {
		yield return new WaitForSeconds (0f);
		// The coroutine sets the flag after a zero wait, so it is set on a later frame rather than
		// inside Tap; Update then reads it to pause for the stamina hint.
		staminaHintShow = true;
	}

	
	public void FirstCall () {
		Debug.Log ("In game Id "+GameId);
		liftingMethod(maxSpeed);
		anim.SetBool ("StartLift", true) ;
		StartCoroutine (gameStart());
		}

/// <summary>
/// After the first flash, the loop stops at i == 4, so the hint blinks five more times (0.2 s
/// hidden, 0.5 s shown) and then clears tutorial_bool.
/// </summary>
public IEnumerator tapShow(){
		yield return new WaitForSeconds (0f);
	Tap_Image.SetActive(true);
		hintText.SetActive (true);
		hintText.GetComponent<Text>().text = "tap"; 
	yield return new WaitForSeconds (0.4f);
		hintText.SetActive (false);
		for (int i = 0; i <7; i++) {
						yield return new WaitForSeconds (0.2f);
						hintText.SetActive (true);

		Tap_Image.SetActive(true);
			
						yield return new WaitForSeconds (0.5f);
						hintText.SetActive (false);
		if(i == 4){
			   Tap_Image.SetActive(false);
			   hintText.SetActive (false);
			   tutorial_bool = false;
			   break;
			  }
				
				}
	}
	
		public IEnumerator tapShowStamina(){
		yield return new WaitForSeconds (0f);
	Tap_ImageStamina.SetActive(true);
		hintTextStamina.SetActive (true);
		hintTextStamina.GetComponent<Text>().text = "tap"; 
	yield return new WaitForSeconds (0.4f);
		hintTextStamina.SetActive (false);
		for (int i = 0; i <7; i++) {
						yield return new WaitForSeconds (0.2f);
						hintTextStamina.SetActive (true);
			
						yield return new WaitForSeconds (0.5f);
						hintTextStamina.SetActive (false);
		if(i == 4){
			   Tap_ImageStamina.SetActive(false);
			   hintTextStamina.SetActive (false);
			   break;
			  }
				
				}
	}
	
	/// <summary>
	/// Repeats itself about every 0.8 s while the count stays under 3 and nothing is decided. Going
	/// above 3 clears tutorial_bool; a count of exactly 3 ends the chain without clearing it.
	/// </summary>
	IEnumerator TutorialMethod(){
		        
		         Tap_Image.SetActive(false);
		         hintText.GetComponent<Text>().text = "Tap Rapidly";
		         hintText.SetActive (true);
		         yield return new WaitForSeconds (0.3f);
		         hintText.SetActive (false);
		         yield return new WaitForSeconds (0.5f);
						if (animation_count > 3f) {
								Tap_Image.SetActive(false);
								tutorial_bool = false;
						} else if (animation_count < 3f && !win && !losing) {
								StartCoroutine (TutorialMethod ());        
						} 
		        }
	
	/// <summary>
	/// Resets the four rates to their base values on every call, so repeat calls do not stack the
	/// penalty.
	/// </summary>
	public void liftingMethod (float liftingPower) {

	IncStemina = 0.1f  ;
	IncPower = 0.09f;
	DecSteimina = 0.003f;
    DecPower = 0.03f ;

	
	// Example: weight 200 gives 10. Against power 5, deduct = 0.05, IncStemina = 0.105, IncPower =
	// 0.04, DecSteimina = 0.0035 and DecPower = 0.035.
	float TotalLiftingPower = totalSelectedWeight / 20  ;
	
	
	// The penalty applies only when the weight-based power exceeds liftingPower; a lighter weight
	// keeps the base rates.
	if(TotalLiftingPower > liftingPower) {
	
	
	float deduct = (TotalLiftingPower - liftingPower) / 100;
	
	IncStemina = IncStemina + (deduct / 10);
	IncPower = IncPower - deduct;
	DecSteimina = DecSteimina + (deduct / 10);
	DecPower = DecPower + (deduct / 10);
		
}

	
	
	
	// IncPower never ends below 0.01, so a tap always adds something.
	if (IncPower <= 0.01f) {
	
	IncPower = 0.01f ;
	}
		if(IncStemina <= 0.08f) {
		IncStemina = 0.08f ;
	}
}
// --------Power bar colore change----------


	
	public IEnumerator gameStart () {
		yield return new WaitForSeconds (1f);
		// Passing true keeps the rod's world position while it starts following the hand.
		rod.transform.SetParent (hand.transform , true );
		GameStart = true ;
		anim.Play ("Lift") ;
		}
		
		
		void Update () {
		
	// The fill is animation_count / 5, so the colour switches from yellow to green at a count of
	// 3.75.
	if (powerBar.GetComponent<Image>().fillAmount <= 0.75f) {
						iTween.ColorUpdate (powerBar, iTween.Hash ("color", Color.yellow, "time", 0.1f));
				} else if (powerBar.GetComponent<Image> ().fillAmount >= 0.75f && powerBar.GetComponent<Image> ().fillAmount <= 1f) {
						iTween.ColorUpdate (powerBar, iTween.Hash ("color", Color.green, "time", 0.1f));
				}


//----win logic-------
	
if (speed >= 4) {
						if (Tutorial == 0) {
								hintText.SetActive (true);
								hintText.GetComponent<Text> ().text = "Continue Tapping for 3 Seconds to win";
						}
						// winTime only grows while speed is at least 4; one frame below that turns
						// all three lights off and resets it. For example, at 2.5 s lights 0 and 1
						// are on.
						winTime += Time.deltaTime;
						if (winTime >= 1 && winTime <= 2) {
								lights [0].GetComponent<ParticleSystem> ().enableEmission = true;
						}

						if (winTime >= 2 && winTime <= 3) {
								lights [1].GetComponent<ParticleSystem> ().enableEmission = true;
						}
				

						if (winTime >= 3) {
								lights [2].GetComponent<ParticleSystem> ().enableEmission = true;
								// This runs every frame after 3 s. won hides the hint each time,
								// but only its first run does the rest.
								StartCoroutine ("won");
						}
				}
				else {
						for (int i = 0; i <3; i++)
								lights [i].GetComponent<ParticleSystem> ().enableEmission = false;
						winTime = 0f;
				}




//_____________________losing_________________

if (rod.GetComponent<liftingRod> ().lose && !win && !losing ) {
		if (Tutorial == 0) {
			       hintText.SetActive (false);
			       Tap_Image.SetActive (false);
						hintTextStamina.SetActive (false);
						Tap_ImageStamina.SetActive (false);
		}
	// Setting losing first keeps this block from running again on later frames.
	losing = true ;
	rod.transform.SetParent (transform , true );
	Debug.Log ("Player loss");
	StartCoroutine ("loss");
}
	// While the Losing animation state plays, the rod gets extra torque and force every frame.
	if (anim.GetCurrentAnimatorStateInfo (0).IsName ("Losing")){
		rod.GetComponent<Rigidbody> ().AddTorque (new Vector3 (0f,0f,500f)) ;
		rod.GetComponent<Rigidbody> ().AddForce (new Vector3  (0f,100f,460f));
		Debug.Log ("losing");
	}//lose clause complete


powerBar.GetComponent<Image>().fillAmount = animation_count/5 ;
animation_cancel = animation_cancel + Time.deltaTime ;
// Tap resets animation_cancel, so after 0.3 s without a tap dec_count runs every frame until the
// next tap.
if(animation_cancel >= 0.3f && animation_count >= 0f) {
	dec_count ();}

	
if (animation_count > 0f && ! gamePause) {
	// The drain is a fixed amount per frame, not scaled by deltaTime, and it stops while the
	// stamina hint pauses the game.
	staminaBar.fillAmount = staminaBar.fillAmount - DecSteimina ;
	
	}
	
	// tutorial_bool starts true and tapShow clears it. After that, a count between 0.1 and 3
	// starts TutorialMethod once, and setting the flag again blocks a second start.
	if (animation_count < 3f && animation_count > 0.1f && ! tutorial_bool) {

		StartCoroutine(TutorialMethod());
		tutorial_bool = true;

	}
	
// Image.fillAmount is clamped to 0..1, so repeated drains reach exactly 0. From then on, taps are
// refused and the count keeps losing DecPower.
if (staminaBar.fillAmount == 0) {
	speedInc = false ;
	animation_count = animation_count - DecPower ;
	}
if (staminaBar.fillAmount > 0f ) {
	speedInc = true ;
	}

if (animation_count <= 0 ) {
	animation_count = 0f ;
}

// In tutorial mode, the first tap schedules staminaHintShow. The following frame stops the tap
// hint, shows the stamina hint and freezes time until staminaControl resumes it.
if (Tutorial == 0) {
		if (staminaHintShow) {
			staminaHint = true;
			staminaHintShow = false;
		}
		if (staminaHint) {
			StopCoroutine ("tapShow");
			staminaHint = false;
			hintStopped = true;
			gamePause = true;
			hintText.SetActive (false);
			Tap_Image.SetActive (false);
			hintTextStamina.SetActive (true);
			Tap_ImageStamina.SetActive (true);
			hintTextStamina.GetComponent<Text>().text = "Tap here to increase Stamina";
			Time.timeScale = 0f;
		}
	}
}//update method completed
	
		
		void LateUpdate () {

if (animation_count < 0) {
	animation_count = 0;
	}

	

	
// Speed moves 0.01 per frame toward the count, so climbing from 0 to 4 takes 400 frames.
if (speed < animation_count ) {
	 speed = speed + 0.01f ;}

	if (speed > animation_count) {
	 speed = speed  - 0.01f  ;}

	if (speed <= 0f) {
		speed = 0f ;
	}


anim.SetFloat ("Lift",speed);

}//late update complete
	
	
	public void Tap () {
	if (!tapBool) {
		       StartCoroutine(staminaHintShowCo());
			   tapBool = true;
		   }
		if (staminaBar.fillAmount <0.01f)
	return ;
	// A tap is still accepted at a count of exactly 5, so the count can reach 5 + IncPower.
	if (animation_count <= 5 && !gamePause) {
		animation_count = animation_count + IncPower;
		animation_cancel = 0f ; 
	}
}//tap complete
	
	public void dec_count () {
		animation_count = animation_count - DecPower ;
	}//dec count complete
	
	
	/// <summary>
	/// Each call adds IncStemina. After the tutorial pause, it restores time and restarts both tap
	/// hints.
	/// </summary>
	public void staminaControl () {
		staminaBar.fillAmount = staminaBar.fillAmount + IncStemina ;
		if (Tutorial == 0) {
				if (hintStopped) {
						Time.timeScale = 1f ;
						hintStopped = false ;
						gamePause = false ;
						hintTextStamina.SetActive (false);
						Tap_ImageStamina.SetActive (false);
						StartCoroutine ("tapShow");
						StartCoroutine (tapShowStamina ());

				}
		}
	}//stamina method complete
	
	/// <summary>
	/// Frees the rod's physics and reparents it to the object named "Hero". It then throws the rod,
	/// plays the winning clip and reports after about 3.2 s of scaled time.
	/// </summary>
	public IEnumerator won () {
		hintText.SetActive (false);
		if (! functionCalled) {
			

			rod.GetComponent<Rigidbody> ().isKinematic = false;
			win = true;
			functionCalled = true;
			rod.transform.SetParent (GameObject.Find ("Hero").transform , true);
			rod.GetComponent<liftingRod> ().win = true;
			yield return new WaitForSeconds (0.2f);
			rod.GetComponent<Rigidbody> ().AddForce (new Vector3 (0f, -100f, 300f),ForceMode.Impulse);
			yield return new WaitForSeconds(1.5f);
			
			anim.Play ("wining");
			
			
			yield return new WaitForSeconds (1.5f);
			if (GameDirector.instance.Practice) {
						man.complete (3, win, losing, Name);
				} else {
						man.complete (1, win, losing, Name);
				}
		}
	}//won complete
	
	
	
	
	/// <summary>
	/// Unlike won, this reports in the same frame the Lose clip starts, after only a zero wait.
	/// </summary>
	public IEnumerator loss () {

		if (! functionCalled) {


			rod.GetComponent<Rigidbody> ().isKinematic = false;
			functionCalled = true ;
			
			yield return new WaitForSeconds (0f);
			anim.Play ("Lose");
			
			if (GameDirector.instance.Practice) {
						man.complete (3, win, losing, Name);
				} else {
						man.complete (1, win, losing, Name);
				}
	}}//loss complete






	}//class end
