/*
 * Runs the player in a hurdle race. Taps raise animation_count, which sets the Animator's jog
 * value and the forward step on every physics tick, and the value decays whenever taps stop. A bar
 * is scaled to animation_count/maxSpeed plus extraTapValue and is coloured to show pace. Reaching
 * 1.2 sets redZone, and taps then add no speed until speed falls to percentageOfPower. Collisions
 * and triggers handle landing, crashes, boost pickups, cleared-hurdle bonuses and the finish,
 * which hands off to man. Tutorial steps pause play through gamePause and GameStop.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
public class hudleHeroNew : MonoBehaviour
{


	/// <summary>
	/// Reassigned in Start from the object named "_mnager".
	/// </summary>
	public HurdleManeger man;



	/// <summary>
	/// Replaced in Start by the skill value. Taps add speed only while animation_count is at or
	/// below it.
	/// </summary>
	public float maxSpeed = 5f;

	private Animator anim;
	public string Name;

	/// <summary>
	/// Current running speed, which drives animation, movement, decay and bar length.
	/// </summary>
	public float animation_count;
	/// <summary>
	/// Seconds since the last tap that counted. Once it reaches DecAmount, speed decays on every
	/// physics step.
	/// </summary>
	public float animation_cancel;

	public float Speedcount;
	public float barSpeed;
	public float DecAmount;
	/// <summary>
	/// Set in Start to 75% of maxSpeed, so maxSpeed 4 gives 3.
	/// </summary>
	public float percentageOfPower;

	public float tapTime;
	/// <summary>
	/// Extra bar length on top of the speed ratio, added by rapid tapping at top speed.
	/// </summary>
	public float extraTapValue;

	/// <summary>
	/// Grows by 0.025 for each hurdle cleared below maxSpeed, and a crash resets it. Above
	/// percentageOfPower it lengthens the delay before decay.
	/// </summary>
	public float HurldeCrossCount;
	public float tempAnimCount;

	/// <summary>
	/// Taps counted in the current one-second window.
	/// </summary>
	public int tapCount;

	public GameObject progressBar;
	public GameObject BarContainer;


	public GameObject child;
	public GameObject swipeUpImage;

	public GameObject Tap_Image;
	public GameObject hintText;
	public GameObject[] PlayerName;

	public bool gameStart;
	public bool Tutorial;
	public bool crash;
	public bool firstClick;
	public bool RaceEnd;
	public bool swipeOn;
	public bool Firstime;
	public bool SpeedBost;
	public bool tapTimeStart;
	public bool redZone;

	public bool foul;

	public bool IsGrounded = true;

	/// <summary>
	/// Static, so every instance shares it.
	/// </summary>
	public static bool camFollow = true;


	/// <summary>
	/// Stops forward movement and decay, and blocks Tap.
	/// </summary>
	public bool gamePause;

	public bool tutorial_bool;
	public bool tapBool;

	public bool tutorialFirstJump;
	public bool tutorial_extra_Speed;

	/// <summary>
	/// Blocks Tap and jumpHero. In this class only CloseTutorial2 clears it.
	/// </summary>
	public bool GameStop;


	public Transform[] hintTextPos;

	public Camera cameraEffect;
	public Camera BarCam;
	public GameObject dustPrticle;
	public Transform ParticleTransform;
	public Transform CurrentCamPos;

	public UnityEngine.UI.Image TutorialRefaree;
	public UnityEngine.UI.Image TutorialBox;
	public UnityEngine.UI.Text TutorialTapToContinue;
	public UnityEngine.UI.Text TutorialText;

	// particle start

	public void RunSlow(){
	
		// Spawns a dust particle at ParticleTransform, attached to the runner. Its particle cap is
		// the rounded speed, so speed 3.6 gives 4.
		FootSound.Play ();

		GameObject tempParticle = Instantiate (dustPrticle, ParticleTransform.position, Quaternion.identity);
		tempParticle.transform.SetParent (this.gameObject.transform, true);
		tempParticle.transform.position = ParticleTransform.position;
		tempParticle.transform.rotation = ParticleTransform.transform.rotation;
		tempParticle.GetComponent<ParticleSystem>().maxParticles = (int)Math.Round(this.animation_count,0);
		tempParticle.GetComponent<ParticleSystem>().enableEmission = true; 
	}
	// particle end

	void Start()
	{

		hintText.SetActive (false);
		Tutorial = man.GetComponent< MainGameController > ().TutorialCheck ();
		GameStop = true;
		HurldeCrossCount = 0f;
		man = GameObject.Find ("_mnager").GetComponent<HurdleManeger> ();
		BarContainer.SetActive (false);
		DecAmount = 0.3f;
		Firstime = true;
		RaceEnd = false;

		// Speed cap comes from the selected team's skill for the next game.
		maxSpeed = GameDirector.instance.GameStateManager.GetGameSkill (GameDirector.instance.SelectedTeam.id,GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue;


		// Uses the Play Games user name when signed in, otherwise the stored player name.
		if (MultiplayerController.Instance.IsAuthenticated ()) {
			Name = GooglePlayGames.PlayGamesPlatform.Instance.localUser.userName;
		} else {
			Name = GameDirector.instance.players_Info.PlayerNames (GameDirector.instance.gameSelectionManager.GetNextGame().id,GameDirector.instance.SelectedTeam.id);
		}

		anim = GetComponent<Animator> ();
		percentageOfPower = maxSpeed*75/100;
		progressBar.GetComponent<Transform> ().localScale = new Vector3 (0f, 1f, 1f);
		tapTime = 0f;
		tapTimeStart = false;
		// Name labels are filled in now but stay hidden until startRun shows them.
		for (int i = 0; i < PlayerName.Length; i++){
			PlayerName [i].GetComponent<TextMesh> ().text = Name;
			PlayerName [i].SetActive (false);}
	}
	/// <summary>
	/// Each zero-second wait pushes the next step to a later frame. Names appear first, then
	/// gameStart is set, then the bar shows.
	/// </summary>
	public IEnumerator startRun()
	{
		yield return new WaitForSeconds (0f);
		for (int i = 0; i < PlayerName.Length; i++){
			PlayerName [i].SetActive (true);}
		gameStart = true;
		yield return new WaitForSeconds (0f);
		BarContainer.SetActive (true);
	}

	/// <summary>
	/// Called from FixedUpdate after each full second. tapTimeStart stays true, so the window
	/// restarts every second.
	/// </summary>
	void tapSpeed(){
		tapCount = 0;
		tapTime = 0f;
	}

	/// <summary>
	/// Speed picks the hint: below 0.5 "Tap Rapidly", from 0.5 up to 1.5 the faster hint, otherwise
	/// the text is left as it was. The hint flashes for 0.3 s, then after 0.5 s the method repeats
	/// itself while speed is under 1.5 and there is no foul, finish or tap prompt. Above 1.5 it
	/// ends and clears tutorial_bool. At exactly 1.5 it ends without clearing it.
	/// </summary>
	IEnumerator TutorialMethod(){
		
		Tap_Image.SetActive (false);
		if (animation_count < 0.5f) {
			hintText.GetComponent < Text > ().text = "Tap Rapidly";
		} else if (animation_count >= 0.5f && animation_count < 1.5f) {
			hintText.GetComponent < Text > ().text = "Tap Faster To Increase Speed";
		}
		hintText.SetActive (true);
		yield return new WaitForSeconds (0.3f);
		hintText.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		if (animation_count > 1.5f) {
			Tap_Image.SetActive (false);
			tutorial_bool = false;
		} else if (animation_count < 1.5f && !foul && !RaceEnd && !tapBool) {
			StartCoroutine (TutorialMethod ());
		}

	}

	/// <summary>
	/// Freezes the Animator and saves the camera position for CloseTutorial2 to return to. It
	/// slides the referee in, pops the box, zooms to 30 while moving the camera to BarCam, and
	/// shows the continue prompt after 2 s.
	/// </summary>
	IEnumerator TutorialMethod2(){
		anim.speed = 0f;

		CurrentCamPos.position = cameraEffect.gameObject.transform.position;
		TutorialRefaree.gameObject.SetActive (true);
		iTween.MoveFrom (TutorialRefaree.gameObject, iTween.Hash ("x", Screen.width + 1000f, "time", 0.5f,"ignoretimescale",true));
		yield return new WaitForSeconds (0.6f);
		TutorialBox.gameObject.SetActive (true);
		LeanTween.scale (TutorialBox.gameObject, new Vector3 (1f, 1f, 1f), 0.8f).setEase (LeanTweenType.easeOutElastic);
		StartCoroutine (fieldOfView = ChangeCamFieldOfView (cameraEffect, 30, 2));
		LeanTween.move (cameraEffect.gameObject, BarCam.gameObject.transform, 1).setEase (LeanTweenType.easeOutQuad);
		TutorialText.GetComponent < Text > ().text = "If you tap too fast, the bar will turn red and reduce your speed";

		yield return new WaitForSeconds (2f);
		TutorialTapToContinue.gameObject.SetActive (true);
		Debug.Log ("animation count: " + animation_count);

	}

	/// <summary>
	/// Reverses TutorialMethod2: shrinks the box, zooms back to 45 and moves the camera to the
	/// saved spot. After another second it clears the tutorial flags and the pause and restores the
	/// animation speed.
	/// </summary>
	public IEnumerator CloseTutorial2(){
		TutorialTapToContinue.gameObject.SetActive (false);
		LeanTween.scale (TutorialBox.gameObject, new Vector3 (0f, 0f, 0f), 0.8f).setEase (LeanTweenType.easeOutElastic);
		yield return new WaitForSeconds (1f); 
		TutorialRefaree.gameObject.SetActive (false);
		TutorialBox.gameObject.SetActive (false);
		yield return new WaitForSeconds (0f);
		// Stops the earlier zoom, if it still runs, by its live enumerator.
		StopCoroutine (fieldOfView);
		StartCoroutine (fieldOfView = ChangeCamFieldOfView (cameraEffect, 45, 5));
		LeanTween.move (cameraEffect.gameObject, CurrentCamPos, 1).setEase (LeanTweenType.easeOutQuad);
		yield return new WaitForSeconds (1f);
		tutorial_extra_Speed = false;
		gamePause = false;
		GameStop = false;
		anim.speed = 1f;
		Debug.Log ("animation count: " + animation_count);
	}
	// The running zoom: each restart below replaces it.
	IEnumerator fieldOfView;
	/// <summary>
	/// Each step moves the field of view toward newVal with iTween.FloatUpdate and waits 0.01 s.
	/// While the value sits outside newVal ±0.1 it starts a fresh copy of itself and stores it in
	/// fieldOfView, so stopping fieldOfView halts the live step. With target 30, it stops once the
	/// value lies in 29.9 to 30.1.
	/// </summary>
	IEnumerator ChangeCamFieldOfView(Camera cam ,float newVal , float _speed ){  
		
		float _updatedVal = Mathf.Abs(iTween.FloatUpdate (cam.fieldOfView, newVal,_speed));
		Debug.Log ("new value is : " + newVal +"updated  val is : " +  _updatedVal);
		cam.fieldOfView = _updatedVal;
		yield return  new WaitForSeconds(0.01f);
		float _upNewVal = newVal+0.1f;
		float _downNewVal = newVal-0.1f;
		if (_updatedVal >= _downNewVal && _updatedVal <= _upNewVal  ) {
			
		} 
		else {
			StartCoroutine (fieldOfView = ChangeCamFieldOfView (cam,newVal,_speed));
		}

	}

	void Update()
	{

		if (Input.GetKeyDown ("space")) {
			jumpHero (0f);
		}

		// tutorial_bool keeps the tap hint from starting every frame while speed is between 0.2
		// and 0.5. gamePause makes the red-zone explanation start only once.
		if (Tutorial && !foul && !RaceEnd && tutorialFirstJump) {
			if (animation_count < 0.5f && animation_count > 0.2f && !tutorial_bool) {
				hintText.transform.position = new Vector3 (hintTextPos [0].position.x, hintTextPos [0].transform.position.y, hintText.transform.position.z);
				StartCoroutine (TutorialMethod ());
				tutorial_bool = true;
			}
			if (tutorial_extra_Speed && !gamePause) {
				hintText.transform.position = new Vector3 (hintTextPos [0].position.x, hintTextPos [0].transform.position.y, hintText.transform.position.z);
				StartCoroutine (TutorialMethod2 ());
				gamePause = true;
				GameStop = true;
			}
		}


		// The bar eases toward the speed ratio at one unit per second, but only while no extra tap
		// value is held. With animation_count 2 and maxSpeed 4 it aims for 0.5.
		if (!RaceEnd && gameStart && extraTapValue <= 0f) {
			Speedcount = (animation_count / maxSpeed);

			if (barSpeed <= Speedcount) {
				barSpeed += Time.deltaTime;
			} else if (barSpeed >= Speedcount) {
				barSpeed -= Time.deltaTime;
			}

			progressBar.GetComponent<Transform> ().localScale = new Vector3 (barSpeed, 1f, 1f);
		}
		// tapShow clears the flag first, so each request starts it once.
		if (man.showHintText) 
			StartCoroutine ("tapShow");

	}

	/// <summary>
	/// Shows the tap prompt and blinks the hint five times. tapBool keeps TutorialMethod from
	/// restarting meanwhile, and a foul ends the loop early.
	/// </summary>
	IEnumerator tapShow(){
	
		man.showHintText = false;
		yield return new WaitForSeconds (0f);
		tapBool = true;
		Tap_Image.SetActive (true);
		hintText.SetActive (true);
		hintText.GetComponent < Text > ().text = "tap";
		yield return new WaitForSeconds (0.4f);
		hintText.SetActive (false);
		for (int i = 0; i < 5; i++) {
			yield return new WaitForSeconds (0.2f);
			hintText.SetActive (true);
			yield return new WaitForSeconds (0.4f);
			hintText.SetActive (false);
			if (i == 4) {
				Tap_Image.SetActive (false);
				tapBool = false;
			}
			if (foul) {
				Tap_Image.SetActive (false);
				tapBool = false;
				StopCoroutine ("tapShow");
			}
		}
	
	}
	void FixedUpdate()
	{
		// Decay can overshoot below zero, so speed is clamped here.
		if (animation_count < 0f) {
			animation_count = 0f;
		}

		if (tapTimeStart) {
			tapTime += Time.deltaTime;
			if (tapTime >= 1f) {
				tapSpeed ();
			}
		}
		anim.SetFloat ("jog", animation_count);
		// Adds five times gravity on top of the Rigidbody's own.
		GetComponent<Rigidbody> ().AddForce (5f * Physics.gravity);
		if (camFollow == true) {
			cameraFollow.cameraPosition.x = transform.position.x + 3.2f;
		}
		if (!gamePause) {
			// The step is proportional to speed, so speed 3 moves 0.18 units per tick.
			transform.Translate (Vector3.back * animation_count * 0.06f);
		}
		animation_cancel = animation_cancel + Time.deltaTime;
		if (animation_cancel >= DecAmount && animation_count >= 0) {
			dec_count ();
		} 
		// With five or more taps this second at top speed and the bar under 1.2, extra grows by
		// 0.02 per tick (not in the red zone) and pushes the bar past 1. Otherwise held extra
		// drains by 0.001 per tick, and stops draining during the red-zone tutorial.
		if ((tapCount >= 5) && (animation_count >= maxSpeed) && progressBar.GetComponent<Transform>().localScale.x < 1.2f) {
			if (!redZone) {
				extraTapValue = extraTapValue + 0.02f;
			}
			progressBar.GetComponent<Transform> ().localScale = new Vector3 ((animation_count / maxSpeed) + extraTapValue, 1f, 1f);
		} else if (extraTapValue > 0f && tapCount <= 5) {
			if (!tutorial_extra_Speed) {
				extraTapValue = extraTapValue - 0.001f;
			}
			progressBar.GetComponent<Transform> ().localScale = new Vector3 ((animation_count / maxSpeed) + extraTapValue, 1f, 1f);
		}

		// At or below 0.75 the bar is yellow, from 0.75 to 1 green, and above 1.2 red. Between 1
		// and 1.2 the last colour stays.
		if (progressBar.GetComponent<Transform> ().localScale.x <= 0.75f) {
			iTween.ColorUpdate (progressBar, iTween.Hash ("color", Color.yellow, "time", 0.1f));
		} else if (progressBar.GetComponent<Transform> ().localScale.x <= 1f    && progressBar.GetComponent<Transform> ().localScale.x >= 0.75f) {
			iTween.ColorUpdate (progressBar, iTween.Hash ("color", Color.green, "time", 0.1f));

		} else if (progressBar.GetComponent<Transform> ().localScale.x > 1.2f ) {
			iTween.ColorUpdate (progressBar, iTween.Hash ("color", Color.red, "time", 0.1f));

		}

	}

	void LateUpdate()
	{
		// At or above 75% power, decay starts after 0.1 s plus the hurdle bonus, so two cleared
		// hurdles give 0.15 s. Below that it waits 0.3 s.
		if(animation_count >= percentageOfPower){
			DecAmount = 0.1f + HurldeCrossCount;
		}
		else{
			DecAmount = 0.3f;
		}
		// Reaching 1.2 sets redZone. In the tutorial the first time it also sets
		// tutorial_extra_Speed, which Update turns into the explanation.
		if(progressBar.GetComponent<Transform> ().localScale.x >= 1.2f){
			if(Tutorial && !tutorial_extra_Speed && !redZone){
				tutorial_extra_Speed = true;
				Debug.Log ("tutorial_extra_Speed: " + tutorial_extra_Speed);
			}
			redZone = true;
			Debug.Log ("Redzone is true");
		}

	}

	public void Tap()
	{
		// Taps over UI, while paused or while stopped are ignored entirely. Otherwise they count
		// toward tapCount even in the red zone.
		if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject () && !gamePause && !GameStop) {
			if(!tapTimeStart){
				tapTimeStart = true;
			}
			tapCount++;
			// The red zone ends only once speed has fallen to 75% power.
			if (animation_count <= percentageOfPower && redZone) {
				redZone = false;
			}
			if (!RaceEnd && !redZone && !foul) {
				if (crash)
					return;

				// A tap before the start is a false start: it stops the prompt and reports a foul
				// to man.
				if (!gameStart) {
					StopCoroutine ("tapShow");
					tutorialFirstJump = false;
					foul = true;
					man.FoulCanvas ();
				}
				// The first counted tap jumps straight to 75% power and plays the boost, and the
				// jog bool follows after 2 s.
				if (!firstClick) {
					firstClick = true;
					anim.Play ("runningboost");
					StartCoroutine (callJogAnimation (2f));
					animation_count = percentageOfPower;
				}
				// Below 1, a tap adds 40% of maxSpeed, so maxSpeed 4 adds 1.6. Otherwise it adds
				// 0.07, which can take speed just past maxSpeed.
				if (extraTapValue < 0.5f && animation_count <= maxSpeed && firstClick) {
					if (animation_count < 1f) {
						animation_count += (maxSpeed / 100 * 40);
					} else {
						animation_count += 0.07f;

					}
				}
				// Resetting the timer delays decay until DecAmount passes again without a tap.
				animation_cancel = 0f;
			}
		}
	}

	public void jumpHero(float xfactor){
		if (!GameStop && !RaceEnd) {
			xfactor = 0f;
			// Only a grounded, running, uncrashed runner jumps. Landing on ground sets IsGrounded
			// back.
			if (IsGrounded && gameStart && !crash) {
				JumpSound.Play ();
				anim.Play ("jump");
				IsGrounded = false;
				// Forward impulse shrinks as speed rises; speed exactly 2.5 reaches only the last
				// branch, and gets an impulse only when it is above maxSpeed.
				if (animation_count < 2f) {
					GetComponent<Rigidbody> ().AddForce (new Vector2 (3f, 18f), ForceMode.Impulse);
				} else if (animation_count < 2.5f) {
					GetComponent<Rigidbody> ().AddForce (new Vector2 (0f, 18f), ForceMode.Impulse);
				} else if (animation_count > 2.5f) {
					GetComponent<Rigidbody> ().AddForce (new Vector2 (-1f, 18f), ForceMode.Impulse);
				} else if (animation_count > maxSpeed) {
					GetComponent<Rigidbody> ().AddForce (new Vector2 ((animation_count / 100 * 60), 18f), ForceMode.Impulse);
				}
			}
			// During the first-hurdle tutorial a jump hides the hint and resumes movement and
			// animation.
			if (tutorialFirstJump) {
				StopCoroutine ("hurdleJumpHint");
				hintText.SetActive (false);
				Tap_Image.SetActive (false);	
				gamePause = false;
				anim.speed = 1f;
			}
		 }
	}

	public void RunningBoost(){

		// SpeedBost lets this run once, raising both the cap and current speed.
		if (SpeedBost == false) {
			anim.SetBool ("boost", false);
			StartCoroutine (callJogAnimation (2f));
			anim.Play ("FinishLineBoost");
			maxSpeed = maxSpeed + 0.7f;
			animation_count = animation_count + 0.9f;
			SpeedBost = true;
			EndBoastImage ();
		}
	}

	/// <summary>
	/// Touching a SpeedUp trigger shows the swipe-up image and sets swipeOn.
	/// </summary>
	void boostCont(){
		swipeOn = true;
		swipeUpImage.SetActive (true);
	}
	void EndBoastImage(){
		swipeUpImage.SetActive (false);
	}

	IEnumerator callJogAnimation(float sec){
		yield return new WaitForSeconds (sec);
		anim.SetBool ("boost", true);
	}

	/// <summary>
	/// Called each physics tick once decay is due, so speed falls by about one unit per second of
	/// run time.
	/// </summary>
	public void dec_count(){
		if (!gamePause) {
			animation_count = animation_count - Time.deltaTime;	}
	
	}
		
	void OnCollisionEnter(Collision collision )
	{
		if(collision.gameObject.tag == "ground")
		{
			IsGrounded = true;
		}

		// A crash above speed 6 keeps 70% with a stumble, so 8 becomes 5.6. Otherwise speed drops
		// to zero. Both reset the hurdle bonus.
		if(collision.gameObject.tag == "hurdle" && !man.foulBool)
		{
			Handheld.Vibrate ();  
			if(animation_count > 6f){
				crash = true;
				animation_count = (animation_count/100)*70;
				StartCoroutine ("characterCollided");
				anim.Play ("crash_stumble");
				HurldeCrossCount = 0f;
			} else{
				crash = true;
				animation_count = 0f;
				StartCoroutine ("characterCollided");
				anim.Play ("crash");
				HurldeCrossCount = 0f;
			
			}
		}
	}
	/// <summary>
	/// Taps are allowed again after 1.1 s. The mesh then blinks five times over 2 s.
	/// </summary>
	IEnumerator characterCollided(){
		yield return new WaitForSeconds (1.1f);
		crash = false;

		for (int t = 0; t <= 4; t++) {
			child.gameObject.GetComponent < SkinnedMeshRenderer > ().enabled = false;
			yield return new WaitForSeconds (0.2f);
			child.gameObject.GetComponent < SkinnedMeshRenderer > ().enabled = true;
			yield return new WaitForSeconds (0.2f);
		}
	

	}
		

	/// <summary>
	/// Checks 0.3 s after the airborne pass, so a crash in that time cancels the bonus.
	/// </summary>
	IEnumerator hurdleCrossCheck(){
	
		yield return new WaitForSeconds (0.3f);
		if (!crash && animation_count<maxSpeed) {
			HurldeCrossCount += 0.025f;
			Debug.Log ("hurdle Crossed = " + HurldeCrossCount);
		}
	}
		
	public void OnTriggerEnter(Collider other) {
		
		if (other.gameObject.tag == "SpeedUp") {
			achievment.Play ();
			boostCont ();
		}
		if (other.gameObject.tag == "HurdleCrossCount" && !IsGrounded && !crash) {
			StartCoroutine (hurdleCrossCheck());
			Debug.Log ("jump from the hurdle");
		}
		// Firstime limits this to the first hurdle. In the tutorial it pauses the run for the jump
		// hint.
		if (other.gameObject.tag == "hurdle" && Firstime && !man.foulBool) {
			Debug.Log ("check");
			Firstime = false;
			if (Tutorial) {
				tutorialFirstJump = true;
				hurdleJumpHintNew();
			}
	
		}			
		// The finish hides the names and bar, then reports this runner's name to man and ends the
		// race.
		if (other.gameObject.tag == "end" &&  !RaceEnd) {
			EndBoastImage ();
			for (int i = 0; i < PlayerName.Length; i++){
				PlayerName [i].SetActive (false);}
			RaceEnd = true;
			BarContainer.SetActive (false);
			Debug.Log ("race ended");
			man.setNames (Name,true,1);
			man.raceEnd ();
		}
	}

	public AudioSource achievment;
	public AudioSource FootSound;
	public AudioSource JumpSound;

	/// <summary>
	/// Pauses for the jump hint and restarts itself every frame while tutorialFirstJump is set.
	/// </summary>
	IEnumerator hurdleJumpHint(){
		
		yield return new WaitForSeconds (0f);

		gamePause = true;
		anim.speed = 0f;
		hintText.transform.position = new Vector3 (hintTextPos[1].position.x, hintTextPos [1].transform.position.y, hintText.transform.position.z);
		Tap_Image.transform.position = new Vector3 (hintTextPos[1].position.x, Tap_Image.transform.position.y, Tap_Image.transform.position.z);
		hintText.GetComponent < Text > ().text = "tap here to jump";
		hintText.SetActive (true);
		Tap_Image.SetActive (true);

		yield return new WaitForSeconds (0f);

		if(tutorialFirstJump)
			StartCoroutine ("hurdleJumpHint");
		
	}

	/// <summary>
	/// Stops the tap prompt, freezes movement and animation, and places "tap here to jump" at the
	/// second hint position. jumpHero resumes the run.
	/// </summary>
	void hurdleJumpHintNew(){
		StopCoroutine ("tapShow");

		gamePause = true;
		anim.speed = 0f;
		hintText.transform.position = new Vector3 (hintTextPos[1].position.x, hintTextPos [1].transform.position.y, hintText.transform.position.z);
		Tap_Image.transform.position = new Vector3 (hintTextPos[1].position.x, Tap_Image.transform.position.y, Tap_Image.transform.position.z);
		hintText.GetComponent < Text > ().text = "tap here to jump";
		hintText.SetActive (true);
		Tap_Image.SetActive (true);
		
	}
}
