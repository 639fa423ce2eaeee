/*
 * Runs the player's long jump attempt from the run-up to the result. Taps raise animation_count,
 * the run speed, toward a skill-based maxSpeed, and time without taps lowers it again. Update
 * moves the runner, fills and colours the power bar, and tracks the red zone. Entering the angle
 * area switches to slow motion, or to a tutorial pause first, and starts the swinging angle meter.
 * jumpHero turns the locked speed and angle into an impulse. Trigger and collision handlers end
 * the attempt as a landing or a foul, and manager.complete is called once per attempt, guarded by
 * functionCalled.
 */
using UnityEngine;
using GooglePlayGames;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;

public class HeroLongJumpScript : MonoBehaviour {
	public LongJumpManager manager;
	/// <summary>
	/// Run speed. Each tap adds maxSpeed/40, and once 0.2 s pass without a tap it drops by 0.05 per
	/// frame. It is clamped at zero, and jumpHero multiplies it by multiPlyer.
	/// </summary>
	public float animation_count;
	/// <summary>
	/// Seconds since the last tap that counted. Tap resets it to 0 unless redZone is set.
	/// </summary>
	public float animation_cancel;
	private Animator anim;
	public bool camFollow=true;
	public float maxSpeed;
	/// <summary>
	/// Set in Start from the band maxSpeed falls in. It scales the run speed into jump power.
	/// </summary>
	public float multiPlyer;
	public Vector3 DistanceStart,DistanceEnd;
	public float coverdDistance;
	public Vector3 ClickPos;
	/// <summary>
	/// speedCount is animation_count/maxSpeed. barSpeed chases it by deltaTime per frame and drives
	/// the bar's x scale.
	/// </summary>
	public float speedCount,barSpeed;
	public float tapTime;
	/// <summary>
	/// Overfill added to the bar's scale when tapping fast at full speed. It rises by 0.02 per
	/// frame and falls by 0.001 per frame.
	/// </summary>
	public float extraTapValue;
	public bool IsGrounded=true;
	public GameObject progressBar,barContainer,angleContainer,Angle;
	public bool jumped,jumpCheck=true;
	public GameObject TimerContainer,TimerBar;
	/// <summary>
	/// Take-off angle in degrees. AngleSelection sweeps it between 0 and 90 in steps of 2.
	/// </summary>
	public float amount;
	public bool TimerStart;
	public bool win;
	public bool foul;
	public bool faulJump;
	public bool startJump;
	public GameObject[] PlayerNames;
	private string PlayerName;
	public bool gameStart;
	public bool GameEnd;
	public bool CanSetAngle;
	public bool SlowMo;
	public bool JumpCam;
	public bool canJump;
	public bool jumpFoul;
	public bool isHero;
	/// <summary>
	/// Guards manager.complete so the result is reported once, whichever handler reaches it first.
	/// </summary>
	public bool functionCalled;
	private bool tapTimeStart;
	public bool functionCheck;
	/// <summary>
	/// Taps counted since tapSpeed last reset the window.
	/// </summary>
	private int tapCount;
	public bool angleMoving;
	public GameObject Dust;
	public Transform DustTransform;
	public bool redZone;
	/// <summary>
	/// 75% of maxSpeed. When speed has fallen to this level, a tap clears redZone.
	/// </summary>
	public float percentageOfPower;
	public bool Tutorial;
	public GameObject Tap_Image;
	public Image DilogueBox;
	public bool tapBool;
	public GameObject hintText;
	public Text TapText;
	public bool tutorial_bool;
	public bool slowMoStop;
	public bool tutorial_extra_Speed;
	public Camera cameraEffect;
	public int cameraVal;
	public bool disableRedHint;
	public RectTransform NewTestAngle;
	public Text AngleText;
	public Transform CurrentCamPos;
	public Camera BarCam;
	public bool gamePause;
	public bool GameStop;
	public Image TutorialRefaree,TutorialBox;
	public Text TutorialTapToContinue,TutorialText;

	public AudioSource FootSteps,JumpSound,BodyFall;

	public void Walk()
	{
		FootSteps.Play ();
	}

	void Start ()
	{
		GameStop = true;
		hintText.SetActive (false);
		DilogueBox.gameObject.SetActive (false);
		TapText.enabled = false;
		TimerContainer.SetActive (false);
		angleContainer.SetActive (false);
		canJump = false;
		progressBar.GetComponent<Transform> ().localScale = new Vector3 (0f, 1f, 1f);
		functionCheck = false;
		tapTime = 0f;
		tapTimeStart = false;
		DistanceStart = new Vector3 (-64.5f, 395f, -24f);
		CanSetAngle = false;
		SlowMo = false;
		JumpCam = false;
		isHero = true;
		anim = GetComponent<Animator> ();
		jumpFoul = false;
		jumped = false;
		// Skill value for the selected team in the next game becomes the top run speed.
		maxSpeed=GameDirector.instance.GameStateManager.GetGameSkill(GameDirector.instance.SelectedTeam.id, GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue;
		Debug.Log("Hero maxspeed: " + maxSpeed);
		// Uses the signed-in Play Games user name when authenticated, otherwise the stored player
		// name for this game and team.
		if (MultiplayerController.Instance.IsAuthenticated()) {
			PlayerName = PlayGamesPlatform.Instance.localUser.userName;
		} else {
			PlayerName=GameDirector.instance.players_Info.PlayerNames(GameDirector.instance.gameSelectionManager.GetNextGame().id,GameDirector.instance.SelectedTeam.id);
		}
		// Picks the power multiplier by band. For example, 6.3 falls in [6.2, 6.5) and gives 23.5,
		// and 7.0 gives 22.2. Values below 5 or above 8 match no band, so multiPlyer keeps
		// whatever value it already has.
		if (maxSpeed >= 5f && maxSpeed < 5.3f) {
			multiPlyer = 25f;
		} else if (maxSpeed >= 5.3f && maxSpeed < 5.6f) {
			multiPlyer = 25f;
		} else if (maxSpeed >= 5.6f && maxSpeed < 5.9f) {
			multiPlyer = 25f;
		} else if (maxSpeed >= 5.9f && maxSpeed < 6.2f) {
			multiPlyer = 25f;
		} else if (maxSpeed >= 6.2f && maxSpeed < 6.5f) {
			multiPlyer = 23.5f;
		} else if (maxSpeed >= 6.5f && maxSpeed < 6.8f) {
			multiPlyer = 23f;
		} else if (maxSpeed >= 6.8f && maxSpeed < 7.1f) {
			multiPlyer = 22.2f;
		} else if (maxSpeed >= 7.1f && maxSpeed < 7.4f) {
			multiPlyer = 21.2f;
		} else if (maxSpeed >= 7.4f && maxSpeed < 7.7f) {
			multiPlyer = 20.2f;
		} else if (maxSpeed >= 7.7f && maxSpeed < 8f) {
			multiPlyer = 20f;
		} else if (maxSpeed == 8f) {
			multiPlyer = 20f;
		} 
		anim.SetBool ("ground", false);
		// For example, maxSpeed 6 gives 4.5.
		percentageOfPower = maxSpeed*75/100;

		for(int i=0;i<PlayerNames.Length;i++)
		{
			PlayerNames [i].GetComponent<TextMesh> ().text = PlayerName;
		}
		// This flag picks the tutorial branches in Update, OnTriggerEnter and the speed-lock path.
		Tutorial = manager.GetComponent<MainGameController> ().TutorialCheck ();
	}

	public void TapShowCall()
	{
		StartCoroutine ("tapShow");
	}

	/// <summary>
	/// After 1 s the prompt appears and the text shows for 0.4 s. Then seven cycles of 0.2 s off
	/// and 0.4 s on follow, about 5.6 s in all on scaled time. It is started by name so that
	/// StopViewingTap can stop it by name.
	/// </summary>
	IEnumerator tapShow()
	{
		yield return new WaitForSeconds (1f);
		tapBool = true;
		Tap_Image.SetActive (true);
		TapText.enabled = true;
		TapText.text = "tap";
		yield return new WaitForSeconds (0.4f);
		TapText.enabled = false;
		for (int i = 0; i < 7; i++) {
			yield return new WaitForSeconds (0.2f);
			TapText.enabled = true;
			yield return new WaitForSeconds (0.4f);
			TapText.enabled = false;

			if (i == 6) {
				TapText.enabled = false;
				Tap_Image.SetActive (false);
				tapBool = false;
			}
		}

	}

	private void StopViewingTap()
	{
		StopCoroutine ("tapShow");
		tapBool = false;
		Tap_Image.SetActive (false);
		TapText.enabled = false;
	}

	/// <summary>
	/// Tutorial version of reaching the angle area. It freezes the animator and saves the camera
	/// position so CloseTutorial2 can return to it. It then brings in the referee and dialog and
	/// moves the camera to the bar view. slowMoStop, set by the trigger, tells CloseTutorial2 to
	/// start slow motion afterwards.
	/// </summary>
	IEnumerator slowMoStopMethod()
	{
		StopCoroutine ("TutorialMethod");
		for (int i = 0; i < PlayerNames.Length; i++) {
			PlayerNames [i].SetActive (false);
		}
		Debug.Log ("SlowMoStopMethod");
		SlowMo = true;
		anim.speed = 0f;
		CurrentCamPos.position = cameraEffect.gameObject.transform.position;
		TutorialRefaree.gameObject.SetActive (true);
		iTween.MoveFrom (TutorialRefaree.gameObject, iTween.Hash ("x", Screen.width + 1000, "time", 0.5f,"ignoretimescale",true));
		yield return new WaitForSeconds (0.6f);
		TutorialBox.gameObject.SetActive (true);
		LeanTween.scale (TutorialBox.gameObject, new Vector3 (-1, 1, 1), 0.8f).setEase(LeanTweenType.easeInOutElastic);
		LeanTween.move(cameraEffect.gameObject,BarCam.gameObject.transform, 1f).setEase(LeanTweenType.easeInSine);
		TutorialText.GetComponent<Text> ().text = "Stop Tapping. Your Power is locked! After Continue tap once to set angle and jump.";
		yield return new WaitForSeconds (2f);
		TutorialTapToContinue.gameObject.SetActive (true);
	}

	/// <summary>
	/// Tutorial prompt shown when the bar reaches the red zone. It also zooms the camera to a field
	/// of view of 30, keeping the enumerator in camZoom so CloseTutorial2 can stop it.
	/// </summary>
	IEnumerator TutorialMethod2()
	{
		anim.speed = 0f;
		CurrentCamPos.position = cameraEffect.gameObject.transform.position;
		TutorialRefaree.gameObject.SetActive (true);
		iTween.MoveFrom (TutorialRefaree.gameObject, iTween.Hash ("x", Screen.width + 1000, "time", 0.5f,"ignoretimescale",true));
		yield return new WaitForSeconds (0.6f);
		TutorialBox.gameObject.SetActive (true);
		LeanTween.scale (TutorialBox.gameObject, new Vector3 (-1, 1, 1), 0.8f).setEase(LeanTweenType.easeInOutElastic);
		StartCoroutine (camZoom = ChangeCamFieldOfView (cameraEffect, 30f, 2f));
		LeanTween.move(cameraEffect.gameObject,BarCam.gameObject.transform, 1f).setEase(LeanTweenType.easeInSine);
		TutorialText.GetComponent<Text> ().text = "If you tap too fast, the bar will turn red and reduce your speed";
		yield return new WaitForSeconds (2f);
		TutorialTapToContinue.gameObject.SetActive (true);
	}

	/// <summary>
	/// Takes one FloatUpdate step toward newVal, waits 0.01 s, then starts a fresh copy of itself
	/// until the value is within ±0.1 of the target. For a target of 30, it stops between 29.9 and
	/// 30.1. Each restart stores the new enumerator in camZoom, so StopCoroutine(camZoom) hits the
	/// step that is live.
	/// </summary>
	IEnumerator ChangeCamFieldOfView(Camera cam,float newVal,float _speed)
	{
	
		float	_updatedVal=Mathf.Abs(iTween.FloatUpdate(cam.fieldOfView,newVal,_speed));
		Debug.Log("new value is : " + newVal+"updated  val is : "  + _updatedVal);
		cam.fieldOfView = _updatedVal;
		yield return new WaitForSeconds (0.01f);

		float upperBound = newVal + 0.1f;
		float lowerBound = newVal - 0.1f;

		if (!(_updatedVal >= lowerBound && _updatedVal <= upperBound)) {
			StartCoroutine (camZoom = ChangeCamFieldOfView (cam,newVal, _speed));
		}
	}
	// The running zoom: each restart replaces it.
	IEnumerator camZoom;



	/// <summary>
	/// Closes either tutorial prompt. It hides the dialog, zooms back to 45 and moves the camera
	/// back, and after 1 s clears the pause flags. tutorial_extra_Speed is cleared before
	/// gamePause, so Update's red-zone check does not reopen the prompt at once.
	/// </summary>
	public IEnumerator CloseTutorial2()
	{
		TutorialTapToContinue.gameObject.SetActive (false);
		LeanTween.scale (TutorialBox.gameObject, new Vector3 (0, 0, 0),0.8f).setEase(LeanTweenType.easeInOutElastic);
		yield return new WaitForSeconds (1f);
		TutorialRefaree.gameObject.SetActive (false);
		TutorialBox.gameObject.SetActive (false);

		yield return new WaitForSeconds (0f);
		// Stops the earlier zoom, if one runs, by its live enumerator (none has run when the angle
		// prompt is the first to close).
		if (camZoom != null) StopCoroutine (camZoom);
		StartCoroutine (camZoom = ChangeCamFieldOfView (cameraEffect, 45f, 5f));
		LeanTween.move(cameraEffect.gameObject,CurrentCamPos, 1f).setEase(LeanTweenType.easeInSine);
		yield return new WaitForSeconds(1f);
		tutorial_extra_Speed = false;
		gamePause = false;
		GameStop = false;
		// Set only when the angle-area prompt was shown. It then starts slow motion the way
		// slowMotion does; SlowMo was already set in slowMoStopMethod.
		if (slowMoStop) {
			slowMoStop = false;
			Time.timeScale = 0.3f;
			Debug.Log ("Slow start");
			StartCoroutine (jumpOn ());
			iTween.MoveBy (barContainer, iTween.Hash ("x", -1000, "time", 0.3f,"ignoretimescale",true));
			angleContainer.SetActive (true);
			iTween.MoveFrom (angleContainer, iTween.Hash ("x", -1000, "time", 0.3f,"ignoretimescale",true));
			TimerContainer.SetActive (true);
			iTween.MoveFrom (TimerContainer, iTween.Hash ("x", -1000, "time", 0.3f,"ignoretimescale",true));
		}

		anim.speed = 1f;
		Debug.Log ("animation count: " + animation_count);
	}

	public void SetClickPos(Vector3 click)
	{
		ClickPos = click;
	}

	/// <summary>
	/// Each call moves the angle by 2 degrees. LateUpdate starts one per frame while CanSetAngle is
	/// set, so the sweep runs 2 degrees per frame. The marker's y is amount*2-50, so 45 degrees
	/// puts it at 40.
	/// </summary>
	public IEnumerator AngleSelection ()
	{
		Debug.Log ("Angle method called");
		if (!angleMoving) {
			amount = amount + 2;
			AngleText.text = amount.ToString ();

			NewTestAngle.localPosition = new Vector3 (-15, (amount * 2) - 50, 0);
			if (amount >= 90f) {
				angleMoving = true;
			}
		}

		// Runs in the same call as the upward step. Reaching 90 flips the direction and at once
		// subtracts 2, so the shown value goes 88, 90→88, 86.
		if (angleMoving) {
			amount = amount - 2;
			AngleText.text = amount.ToString ();
			NewTestAngle.localPosition = new Vector3 (-15, (amount * 2) - 50, 0);
			if (amount <= 0f) {
				angleMoving = false;
			} 
		}
		yield return new WaitForSeconds (0f);
	}

	/// <summary>
	/// While grounded, the runner moves along local back by a fixed distance per frame, not scaled
	/// by deltaTime. Above maxSpeed it moves 5, or 1 in slow motion. At or below maxSpeed it moves
	/// speed+0.3 up to 1 and speed+1 beyond, so speed 3 moves 4 per frame. The tutorial pauses
	/// (slowMoStop, tutorial_extra_Speed) hold it still.
	/// </summary>
	void Update()
	{
		if (animation_count <= 0) {
			animation_count = 0;
		}
		if (IsGrounded) {
			if (animation_count > maxSpeed) {
				if (Tutorial) {
					if (slowMoStop || tutorial_extra_Speed) {

						//Do nothing	
						transform.Translate (Vector3.back * (0));
					} else {
						if (SlowMo) {
							transform.Translate (Vector3.back * (1));
						} else {
							transform.Translate (Vector3.back * (5));
						}
					}
				} else {
					if (SlowMo) {
						transform.Translate (Vector3.back * (1));
					} else {
						transform.Translate (Vector3.back * (5));
					}
				}
			} else if (animation_count <= maxSpeed) {
				if (Tutorial) {
					if (slowMoStop || tutorial_extra_Speed) {
						transform.Translate (Vector3.back * (0));
						//To do nothing
					} else {
						if (SlowMo) {
							transform.Translate (Vector3.back * (1));
						} else if (animation_count <= 0) {
							transform.Translate (Vector3.back * (animation_count));
						} else if (animation_count <= 1f) {
							transform.Translate (Vector3.back * (animation_count + 0.3f));
						} else if (animation_count >= 1f) {
							transform.Translate (Vector3.back * (animation_count + 1f));
						}
					}
				} else {
					if (SlowMo) {
						transform.Translate (Vector3.back * (1));
					} else if (animation_count <= 0) {
						transform.Translate (Vector3.back * (animation_count));
					} else if (animation_count <= 1f) {
						transform.Translate (Vector3.back * (animation_count + 0.3f));
					} else if (animation_count >= 1f) {
						transform.Translate (Vector3.back * (animation_count + 1f));
					}
				}
			}
		}
		speedCount =animation_count/maxSpeed;

		// barSpeed lags speedCount and settles within one deltaTime step of it.
		if(barSpeed<=speedCount)
		{
			barSpeed+=Time.deltaTime;
		}else if(barSpeed>speedCount)
		{
			barSpeed-=Time.deltaTime;
		}

		// FixedUpdate also adds to tapTime, so the one-second tap window fills faster than game
		// time.
		if (tapTimeStart) {
			tapTime += Time.deltaTime;
		}
			
		// Three or more taps in the window at full speed overfill the bar up to scale 1.2.
		if(tapCount>=3 && animation_count>=maxSpeed && progressBar.GetComponent<Transform> ().localScale.x <1.2f)
		{
			extraTapValue = extraTapValue + 0.02f;
			progressBar.GetComponent<Transform> ().localScale = new Vector3 (barSpeed+extraTapValue, 1f, 1f);
		}else
		{
			// Otherwise the overfill drains, except while the tutorial overspeed prompt holds it.
			if (extraTapValue > 0f && tapCount <= 3) {
				if (!tutorial_extra_Speed) {
					extraTapValue = extraTapValue - 0.001f;
				}

				progressBar.GetComponent<Transform> ().localScale = new Vector3 (barSpeed+extraTapValue, 1f, 1f);
			}
		}

		// Colour bands: up to 0.75 is yellow, from above 0.75 up to 1 is green, and above 1 is
		// red. Exactly 0.75 takes the first branch.
		if (progressBar.GetComponent<Transform> ().localScale.x <= 0.75f) {
			iTween.ColorUpdate (progressBar, iTween.Hash ("color", Color.yellow, "time", 0.1f));
		} else if (progressBar.GetComponent<Transform> ().localScale.x >= 0.75f && progressBar.GetComponent<Transform> ().localScale.x <= 1f)
		{

			iTween.ColorUpdate (progressBar, iTween.Hash ("color",Color.green, "time", 0.1f));

		} else if (progressBar.GetComponent<Transform> ().localScale.x > 1f) {
			iTween.ColorUpdate (progressBar, iTween.Hash ("color", Color.red, "time", 0.1f));
		}

		// Reaching 1.2 sets redZone once, unless the runner has passed the "redBarDisable"
		// trigger. In the tutorial it also raises the overspeed prompt below.
		if (progressBar.GetComponent<Transform> ().localScale.x >= 1.2f && !redZone && !disableRedHint) {
			redZone = true;

			if (Tutorial) {
				tutorial_extra_Speed = true;
				Debug.Log ("tutorial_extra_Speed: " + tutorial_extra_Speed);
			}
			Debug.Log ("Redzone is true");
		}

		// gamePause makes this fire once per red-zone entry. redZone stays set until Tap clears
		// it, so the check above cannot re-arm meanwhile.
		if (Tutorial) {
			if (!foul && !GameEnd) {
				if (tutorial_extra_Speed) {
					if (!SlowMo) {
						if (!gamePause) {
							StopViewingTap();
							StartCoroutine ("TutorialMethod2");
							gamePause = true;
							GameStop = true;
						}
					}
				}
			}
		}
	}

	void LateUpdate()
	{
		if (TimerStart) {
			if (TimerBar.GetComponent<Image> ().fillAmount <= 1) {
				TimerBar.GetComponent<Image> ().fillAmount += 0.01f;
			}
		}

		// Unlike the check in Update, this ignores disableRedHint. A bar at 1.2 or more always
		// sets redZone, which stops taps from adding speed.
		if (progressBar.GetComponent<Transform> ().localScale.x >= 1.2f) {
			redZone = true;
			Debug.Log ("Redzone is true");
		}

		if (CanSetAngle) {
			StartCoroutine (AngleSelection ());
		}
			
		// An extra pull of 120 times gravity per 60th of a second of real time, whatever the frame
		// rate, on the ground and in the air.
		GetComponent<Rigidbody> ().AddForce(120 * Physics.gravity * (Time.unscaledDeltaTime * 60));
		anim.SetFloat ("jog", animation_count);
		if (animation_count < 0) {
			animation_count = 0;
		}
		// Keeps the camera target offset by 3.2 from the runner in x.
		if (camFollow == true) {
			cameraFollow.cameraPosition.x = transform.position.x + 3.2f;
		}
		// At or below max speed and outside the red zone, the bar tracks barSpeed. Otherwise the
		// overfill path in Update sets its scale.
		if (animation_count <= maxSpeed && !redZone) {
			progressBar.GetComponent<Transform> ().localScale = new Vector3 (barSpeed, 1f, 1f);
		}
		// After 0.2 s without a counted tap, speed decays by 0.05 each frame. At 60 fps that is 3
		// per second.
		animation_cancel += Time.deltaTime;
		if (animation_cancel >= 0.2f) {
			if (animation_count >= 0f) {
				dec_count ();
			}
		}
	}
	/// <summary>
	/// Decay stops in slow motion and while paused, which locks the run speed once the angle area
	/// is reached.
	/// </summary>
	public void dec_count()
	{
		if (!SlowMo && !gamePause) {
			animation_count = animation_count - 0.05f;
		}
	}

	public void FixedUpdate() {

		// Every second of accumulated tapTime, tapSpeed clears tapCount, so tapCount measures
		// recent tapping rate.
		if (tapTimeStart) {
			tapTime += Time.deltaTime;
			if(tapTime>=1f)
			{
				tapSpeed ();
			}
		}

		// The shadow follows the runner in x, and the dust follows in x and z.
		manager.shadow.transform.position = new Vector3(transform.position.x, manager.shadow.transform.position.y, manager.shadow.transform.position.z);
		manager.Dust.transform.position = new Vector3(transform.position.x, manager.Dust.transform.position.y, transform.position.z);

	}



	void tapSpeed()
	{
		tapCount = 0;
		tapTime = 0f;
	}

	/// <summary>
	/// Taps are ignored during tutorial pauses and before GameStop is cleared. With maxSpeed 6,
	/// each tap adds 0.15, so about 40 taps reach full speed if there were no decay. In the red
	/// zone, taps still raise tapCount but add no speed and do not hold off decay.
	/// </summary>
	public void Tap()
	{
		if (!gamePause && !GameStop) {
			if(animation_count <= percentageOfPower && redZone)
			{
				redZone = false;
			}

			tapCount++;
			if (!tapTimeStart && manager.gameStart) {
				tapTimeStart = true;
			}
			if (!jumped && animation_count <= maxSpeed && !redZone) {
				animation_count = animation_count + (maxSpeed/40f);
			}
			if (!redZone) {
				animation_cancel = 0;
			}
		}
	}

	/// <summary>
	/// Any bar scale above maxSpeed/(maxSpeed+1) costs speed. For maxSpeed 6 the limit is about
	/// 0.857, and a bar at 1.0 subtracts about 0.143. The rest is multiplied by multiPlyer, raised
	/// to at least 1.5, and applied as an impulse of ten times that along the chosen angle. Only a
	/// grounded runner gets the impulse; the UI is hidden either way.
	/// </summary>
	public void jumpHero()
	{
		if(progressBar.GetComponent<Transform> ().localScale.x > (maxSpeed/(maxSpeed+1)))
		{
			float overspeed=progressBar.GetComponent<Transform> ().localScale.x-(maxSpeed/(maxSpeed+1));
			Debug.Log ("Speed is " + overspeed);
			animation_count -=overspeed;
		}
		manager.gameObject.GetComponent<InputLongJump> ().enabled = false;
		startJump = true;
		animation_count = animation_count * multiPlyer;
		if (IsGrounded) {
			JumpSound.Play();
			iTween.MoveBy (TimerContainer, iTween.Hash ("x", -1000, "time", 0.5f,"ignoretimescale",true));
			iTween.MoveBy (angleContainer, iTween.Hash ("x", -1000, "time", 0.5f,"ignoretimescale",true));
			// Set by crossing the FoulLine. Angles under 45 play the no-jump foul, and higher
			// angles play the foul jump. Each uses its own box collider centre.
			if (faulJump) {
				
				if (amount < 45f) {
					anim.Play ("Long_jump_faul_noJump");
					GetComponent<BoxCollider> ().enabled = true;
					GetComponent<BoxCollider> ().center = new Vector3 (-0.09f, 0.29f, -0.31f); 
				} else {
					anim.Play ("Long_jump_foul");
					GetComponent<BoxCollider> ().enabled = true;
					GetComponent<BoxCollider> ().center = new Vector3 (-0.09f, 0.46f, -0.31f);
				}
				GetComponent<SphereCollider> ().enabled = false;

			} else {
				// A clean run-up with an angle under 10 still plays the no-jump animation.
				if (amount < 10f) {
					anim.Play ("Long_jump_faul_noJump");
					GetComponent<BoxCollider> ().enabled = true;
					GetComponent<BoxCollider> ().center = new Vector3 (-0.09f, 0.29f, -0.31f);
				} else {
					anim.Play ("Jump");
				}
			}

			if (MultiplayerController.Instance.multiCheck)
				DoMultiplayerUpdate();
				
			IsGrounded = false;
			if (animation_count < 1.5f) {
				animation_count = 1.5f;
			}
			// Rotating left about the back axis: 0 degrees points along -x, 45 gives about (-0.71,
			// 0.71, 0), and 90 points straight up.
			Vector3 direction = Quaternion.AngleAxis (amount, Vector3.back) * Vector3.left;
			Debug.Log (direction);
			GetComponent<Rigidbody>().AddForce(direction * animation_count*10, ForceMode.Impulse);
			jumped = true;
		}
		TimerContainer.SetActive (false);
		angleContainer.SetActive (false);
		hintText.SetActive (false);
		DilogueBox.gameObject.SetActive (false);
	}

	public void DoMultiplayerUpdate(){
		MultiplayerController.Instance.SendMyUpdateLongJump(
			transform.position.x, 
			transform.position.z,
			animation_count
		);
	}

	/// <summary>
	/// Waits 0.3 s of scaled time, about 1 s real time at timeScale 0.3, before starting the timer,
	/// the angle sweep and canJump.
	/// </summary>
	IEnumerator jumpOn()
	{
		barContainer.SetActive (false);
		yield return new WaitForSeconds (0.3f);
		TimerStart = true;
		CanSetAngle = true;
		canJump = true;
	}

	/// <summary>
	/// Time runs at 0.3 speed. The UI slides use ignoretimescale so they still take 0.3 s of real
	/// time.
	/// </summary>
	IEnumerator slowMotion()
	{
		yield return new WaitForSeconds (0f);
		SlowMo = true;
		Time.timeScale = 0.3f;
		Debug.Log ("Slow start");
		StartCoroutine (jumpOn ());
		iTween.MoveBy (barContainer, iTween.Hash ("x", -1000, "time", 0.3f,"ignoretimescale",true));
		angleContainer.SetActive (true);
		iTween.MoveFrom (angleContainer, iTween.Hash ("x", -1000, "time", 0.3f,"ignoretimescale",true));
		TimerContainer.SetActive (true);
		iTween.MoveFrom (TimerContainer, iTween.Hash ("x", -1000, "time", 0.3f,"ignoretimescale",true));
	}

	void OnTriggerEnter (Collider other)
	{
		// The angle area counts only for a grounded runner with speed above 1. The tutorial routes
		// through the pause prompt, and normal play goes straight to slow motion.
		if (other.gameObject.tag == "AngleSetArea" && IsGrounded && animation_count>1) {
				if (Tutorial) {
					slowMoStop = true;
					StartCoroutine (slowMoStopMethod ());
				} else if (!Tutorial) {
					SlowMo = true;
					StartCoroutine (slowMotion ()); 
				}

			for(int i=0;i<PlayerNames.Length;i++)
			{
				PlayerNames [i].SetActive (false);
			}
		}

		if (other.gameObject.name == "redBarDisable") {
			disableRedHint = true;
		}

		// Crossing the line on the ground marks a foul, restores normal time and removes the bars.
		// jumpHero later picks a foul animation.
		if (other.gameObject.tag == "FoulLine" && IsGrounded) {
			faulJump = true;
			GetComponent<BoxCollider>().enabled = true;
			foul = true;
			SlowMo = false;
			Time.timeScale = 1f;
			Debug.Log ("Slow End");
			StartCoroutine ("RemoveBars");
		}
	
		// Running into this zone on the ground ends the attempt as a foul. It gives a small
		// impulse, plays the no-jump animation and reports the result with the practice or normal
		// mode value.
		if (other.gameObject.tag == "FaulJump" && IsGrounded && !functionCheck) {
			isHero = false;
			GetComponent<Rigidbody> ().AddForce ((new Vector2 (1f, 7f)), ForceMode.Impulse);
			Debug.Log ("Faul 2 Animation");
			anim.Play ("Long_jump_faul_noJump");
			GetComponent<SphereCollider> ().enabled = false;
			GetComponent<BoxCollider> ().enabled = true;
			GetComponent<BoxCollider> ().center = new Vector3 (0f, 0.2f, -0.46f);
			IsGrounded = false;
			if (GameDirector.instance.Practice) {
				if (!functionCalled) {
					StartCoroutine ("RemoveBars");
					manager.complete (3, false, true, PlayerName, coverdDistance, false);
					functionCalled = true;
				}
			} else {
				if (!functionCalled) {
					StartCoroutine ("RemoveBars");
					manager.complete (1, false, true, PlayerName, coverdDistance, false);
					functionCalled = true;
				}
			}
			foul = true;
			functionCheck = true;
		}

		// Reaching this zone while airborne reports the same foul result. In normal mode the bars
		// are not removed here.
		if (other.gameObject.tag == "Faul" && !IsGrounded && !functionCheck) {
			isHero = false;
			Debug.Log ("Faul 2 Animation");
			anim.Play ("Long_jump_faul_noJump");
			functionCheck = true;
			if (GameDirector.instance.Practice) {
				if (!functionCalled) {
					StartCoroutine ("RemoveBars");
					manager.complete (3, false, true, PlayerName, coverdDistance, false);
					functionCalled = true;
				}
			} else {
				if (!functionCalled) {
					manager.complete (1, false, true, PlayerName, coverdDistance, false);
					functionCalled = true;
				}
			}

			GetComponent<SphereCollider> ().enabled = false;
			GetComponent<BoxCollider> ().enabled = true;
			GetComponent<BoxCollider> ().center = new Vector3 (0f, 0.2f, -0.46f);
			foul = true;
		}
	}

	/// <summary>
	/// Slides the bars off over 0.3 s, then deactivates them after 0.4 s of scaled time.
	/// </summary>
	IEnumerator RemoveBars()
	{
		iTween.MoveTo (barContainer, iTween.Hash ("x", -1000, "time", 0.3f,"ignoretimescale",true));
		iTween.MoveTo (angleContainer, iTween.Hash ("x", -1000, "time", 0.3f,"ignoretimescale",true));
		iTween.MoveTo (TimerContainer, iTween.Hash ("x", -1000, "time", 0.3f,"ignoretimescale",true));
		yield return new WaitForSeconds (0.4f);
		angleContainer.SetActive (false);
		barContainer.SetActive (false);
		TimerContainer.SetActive (false);
	}

	void OnCollisionEnter (Collision collision) {
		// A clean landing stops the body, measures the distance, and reports a win with that
		// distance.
		if (collision.gameObject.tag == "end" && !IsGrounded && !foul) {
			DustIntentiated ();
			anim.SetBool ("ground", true);
			DistanceEnd = transform.position;
			distanceCalculate ();
			GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);
			Debug.Log ("Game end");
			GameEnd = true;
			if (!foul) {
				win = true;
			}
			if (GameDirector.instance.Practice) {
				if (!functionCalled) {
					manager.complete (3, true, false, PlayerName, coverdDistance, true);
					functionCalled = true;
				}
			} else {
				if (!functionCalled) {
					manager.complete (1, true, false, PlayerName, coverdDistance, true);
					functionCalled = true;
				}
			}

			manager.gameObject.GetComponent<InputLongJump> ().enabled = false;
		}
		// A landing after a foul reports a foul instead, without measuring the distance.
		if (collision.gameObject.tag == "end" && !IsGrounded && foul)
		{
			DustIntentiated ();
			GetComponent<SphereCollider> ().enabled = false;
			manager.gameObject.GetComponent<InputLongJump> ().enabled = false;

			GetComponent<BoxCollider> ().enabled = true;
			GetComponent<BoxCollider> ().center = new Vector3 (0f, 0.2f, -0.46f);
			IsGrounded = false;
			if (GameDirector.instance.Practice) {
				if (!functionCalled) {
					StartCoroutine ("RemoveBars");
					manager.complete (3, false, true, PlayerName, coverdDistance, false);
					functionCalled = true;
				}
			} else {
				if (!functionCalled) {
					StartCoroutine ("RemoveBars");
					manager.complete (1, false, true, PlayerName, coverdDistance, false);
					functionCalled = true;
				}
			}
		}

	}

	/// <summary>
	/// Only x is used. With the fixed start x of -64.5 and an end x of -220.5, the result is
	/// (220.5-64.5)/156 = 1.
	/// </summary>
	void distanceCalculate()
	{
		Debug.Log ("starting distance Count x: " + DistanceStart.x);
		Debug.Log ("ending distance Count x: " + DistanceEnd.x);
		float coverd = Mathf.Abs (DistanceEnd.x) - Mathf.Abs (DistanceStart.x);
		Debug.Log ("Coverd distance Count x: " + coverd);
		coverdDistance = coverd/156 ;
		Debug.Log ("Actual Coverd distance Count : " + coverdDistance);
	}


	/// <summary>
	/// Plays the fall sound and clones the dust at the runner. The new instance replaces the Dust
	/// field, so a later call clones that instance.
	/// </summary>
	public void DustIntentiated()
	{
		BodyFall.Play ();
		Dust = Instantiate(Dust, transform.position, Quaternion.identity);
		Dust.transform.rotation = DustTransform.rotation;
	}
}
