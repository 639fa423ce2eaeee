/*
 * Runs the hero's side of a two-handed weightlifting minigame, driven by liftMenager's start event
 * and by LeftTap, RightTap and Lift calls from input. Once the bars start, each hand has two
 * stamina bars: index [1] rises on its own every 0.01 s, and index [0] shows the tap count, which
 * Update decays once DecPower seconds pass without a tap. When both sides lock, the player swipes
 * up and Lift picks an animation from the two user fills. A good lift sets MustStay, and Update
 * then tracks the left-right imbalance in StruggleValue while three lights come on; too much
 * imbalance or a weak bar drops the weight. Tutorial coroutines pause play through gamePause and
 * explain each phase.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using GooglePlayGames;


public class HeroWeightLifting : MonoBehaviour {

	public GameObject man;

	#region STAMINA_BAR

	/// <summary>
	/// Left hand bars: [0] is set every frame to Leftanimation_count / maxSpeed and [1] is the
	/// automatic fill. The side locks once their fill amounts sum to 1.
	/// </summary>
	public Image[] LeftSteminaBar;
	public Image[] RightSteminaBar;

	#endregion

	#region VARIABLES

	/// <summary>
	/// Picks one of three idle clips in Start.
	/// </summary>
	public int animation_No;
	public int HeroLevel;
	/// <summary>
	/// Tap ceiling, taken from the team's game skill. A user bar shows count / maxSpeed, so it is
	/// full when a count reaches maxSpeed.
	/// </summary>
	public float maxSpeed;
	/// <summary>
	/// Fill added to the automatic bar on each 0.01 s step. wieghtCalculations overwrites the value
	/// set in Start.
	/// </summary>
	public float AutoFillingBarSpeed;
	public float UserFillingBarSpeed;
	/// <summary>
	/// Left tap power. Each accepted tap adds 4% of maxSpeed, and decay removes 0.01 per frame.
	/// </summary>
	public float Leftanimation_count;
	public float Rightanimation_count;
	/// <summary>
	/// Seconds since the last left tap. It grows while either count is above zero, and decay starts
	/// once it reaches DecPower.
	/// </summary>
	public float Leftanimation_cancel;
	public float Rightanimation_cancel;
	/// <summary>
	/// Moves 0.005 per frame toward the left-minus-right count difference during MustStay; passing
	/// 1 or -1 drops the weight.
	/// </summary>
	public float StruggleValue;
	public float Lifting;
	/// <summary>
	/// Grace time in seconds after a tap before the counts start to decay.
	/// </summary>
	public float DecPower;
	public float WeightToLift;

	private Animator anim;
	public string Name;

	#endregion

	#region BOOLEANS

	public bool GameStart;
	/// <summary>
	/// Set while a tutorial message is up. It halts the auto fill, taps and decay, but Update's
	/// balance tracking keeps running.
	/// </summary>
	public bool gamePause;
	/// <summary>
	/// Set when the left bar locks; pullWeight acts only when both sides are set.
	/// </summary>
	public bool LeftcanPull;
	public bool RightcanPull;

	/// <summary>
	/// Set one second after a good Lift; it turns on the balance phase in Update.
	/// </summary>
	public bool MustStay;
	public bool functionCalled;
	public bool losing;
	public bool win;
    /// <summary>
    /// While true, the left count decays. It is cleared when the left bar locks and set again by
    /// LiftedWeight.
    /// </summary>
    public bool LiftingStateLeft;
	public bool LiftingStateRight;
	/// <summary>
	/// Set by BarStarting; taps are ignored before that.
	/// </summary>
	public bool HeroLiftingBarBool;
    /// <summary>
    /// Makes Update start the hold sequence only once.
    /// </summary>
    public bool WinningFunctionCalled;
	/// <summary>
	/// Set on a win or a drop; taps are refused from then on.
	/// </summary>
	public bool GameEnd;

    /// <summary>
    /// Three lamps, switched on one per second by the hold sequences.
    /// </summary>
    public Image[] Lights;

    /// <summary>
    /// [1] flashes when the left side locks and [0] when the right side locks.
    /// </summary>
    public Image[] barGlow;

    #endregion

    #region GAMEOBJECTS

    public GameObject rod;
	public GameObject hand;
    public GameObject[] BarContainers;

    #endregion

    #region BOOLEANS

    /// <summary>
    /// Set by pullWeight after both sides have locked.
    /// </summary>
    public bool canPull;

	#endregion

	#region TAP

	public Image[] TapImage;
	public GameObject SwipeUpObj;
	public Text[] TapText;
	/// <summary>
	/// Read from MainGameController.TutorialCheck in Start; chooses tutorial messages over the
	/// plain prompts.
	/// </summary>
	bool Tutorial;
    /// <summary>
    /// Toggled by CloseTutorialMsg so that it alternates between the tap prompt and the swipe-up
    /// prompt.
    /// </summary>
    bool tapNotShow;
    bool callingEnd;

    #endregion

    #region TUTOROIAL

    public Image TutorialReferee;
	public Transform[] TutorialRefereeTransforms;
	public Image TutorialBox;
	public Text TutorialText;
	public Text TutorialTapToContinue;
	public Image[] TutorialMsgImages;

	#endregion

	void Start(){
	

		// GameStarting runs when liftMenager raises PlayerLiftingStart. There it reads the weight
		// and sets the bar speeds.
		man.GetComponent<liftMenager> ().PlayerLiftingStart += GameStarting;

        anim = GetComponent<Animator> ();

		GameStart = false;

		GameEnd = false;

		maxSpeed = GameDirector.instance.GameStateManager.GetGameSkill (GameDirector.instance.SelectedTeam.id , GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue;

		// These defaults stay in place only if HeroLevel falls outside 0 to 10 in
		// wieghtCalculations.
		AutoFillingBarSpeed = 0.004f;

		DecPower = 0.05f;

	// A player signed in to Google Play Games is reported under their Play Games name; otherwise
	// the name comes from players_Info.
	if (MultiplayerController.Instance.IsAuthenticated ()) {
			Name = GooglePlayGames.PlayGamesPlatform.Instance.localUser.userName;
		}
		else{
			Name = GameDirector.instance.players_Info.PlayerNames (GameDirector.instance.gameSelectionManager.GetNextGame().id , GameDirector.instance.SelectedTeam.id);
		}
			// Random.Range with int bounds excludes the upper one, so this gives 1, 2 or 3.
			animation_No = Random.Range (1,4);

			if (animation_No == 1) {
				anim.Play ("Idle");
			} else if (animation_No == 2) {
				anim.Play ("Idle_1");
			} else if (animation_No == 3) {
				anim.Play ("Idle_2");
			}

		for (int i = 0; i < BarContainers.Length; i++) {
			BarContainers [i].SetActive (true);
		}

	Tutorial = man.GetComponent<MainGameController> ().TutorialCheck ();


	}

	/// <summary>
	/// Each side starts this when it locks. Only the call made once both sides are locked does
	/// anything: after 2 s it shows the swipe prompt or its tutorial, then sets canPull.
	/// </summary>
	IEnumerator pullWeight(){

		if(LeftcanPull&&RightcanPull) {
			yield return new WaitForSeconds (2f);

			if (Tutorial) {
				StartCoroutine (TutorialSwipUpToLift ());
			} else {
				SwipeUpObj.SetActive (true);
			}
				
			canPull = true;
		}

        yield return new WaitForSeconds(0);

    }

    /// <summary>
    /// Turns on multi-touch so both hands can tap at once, turns on decay for both sides, and tunes
    /// the bar speeds to the weight on the bar.
    /// </summary>
    public void GameStarting(){

		Input.multiTouchEnabled = true;

		GameStart = true;

        LiftingStateLeft=true;

        LiftingStateRight = true;

        WeightToLift = man.GetComponent<liftMenager>().totalWeight;

        wieghtCalculations ();
		
	}

	public void TapShowCall(){
	
		// Started by name so that tapShowClose can stop it with StopCoroutine(string).
		StartCoroutine ("tapShow");
	
	}

	/// <summary>
	/// Shows both tap prompts after 1 s and hides them 4 s later.
	/// </summary>
	IEnumerator tapShow(){
	
		yield return new WaitForSeconds (1f);

		TapImage [0].gameObject.SetActive (true);
		TapImage [1].gameObject.SetActive (true);

		TapText [0].text = "tap";
		TapText [1].text = "tap";

		TapText [0].gameObject.SetActive (true);
		TapText [1].gameObject.SetActive (true);

		yield return new WaitForSeconds (4f);

		TapText [0].gameObject.SetActive (false);
		TapText [1].gameObject.SetActive (false);

		TapImage [0].gameObject.SetActive (false);
		TapImage [1].gameObject.SetActive (false);
	
	}

	/// <summary>
	/// Hides the other message images and pauses play. It slides the referee to
	/// TutorialRefereeTransforms[1], pops the box in after a 0.5 s delay, and shows the
	/// tap-to-continue prompt 2 s later.
	/// </summary>
	public IEnumerator TutorialKeepingTheBarUp(){

		for (int i = 0; i < TutorialMsgImages.Length; i++) {
			TutorialMsgImages [i].gameObject.SetActive (false);
		}

		TutorialMsgImages [0].gameObject.SetActive (true);

		gamePause = true;

		yield return new WaitForSeconds(1f);

		TutorialReferee.gameObject.SetActive(true);

		iTween.MoveTo(TutorialReferee.gameObject, iTween.Hash(

			"x", TutorialRefereeTransforms[1].position.x,
			"time", .5f,
			"easetype", iTween.EaseType.easeOutSine ));

		TutorialBox.gameObject.SetActive (true);

		TutorialText.text = "Tap to keep the energy above the white line and balance both sides.";

		LeanTween.scale (TutorialBox.gameObject, Vector3.one, .5f).setEase (LeanTweenType.easeOutBounce).delay = 0.5f; 

		yield return new WaitForSeconds (2f);

		TutorialTapToContinue.gameObject.SetActive (true);

	}

	/// <summary>
	/// Same sequence for the swipe-up message, with no wait before the referee enters.
	/// </summary>
	public IEnumerator TutorialSwipUpToLift(){

		for (int i = 0; i < TutorialMsgImages.Length; i++) {
			TutorialMsgImages [i].gameObject.SetActive (false);
		}

		TutorialMsgImages [1].gameObject.SetActive (true);

		gamePause = true;

		yield return new WaitForSeconds(0f);

		TutorialReferee.gameObject.SetActive(true);

		iTween.MoveTo(TutorialReferee.gameObject, iTween.Hash(

			"x", TutorialRefereeTransforms[1].position.x,
			"time", .5f,
			"easetype", iTween.EaseType.easeOutSine ));

		TutorialBox.gameObject.SetActive (true);

		TutorialText.text = "Swipe up after the bars get locked.";

		LeanTween.scale (TutorialBox.gameObject, Vector3.one, .5f).setEase (LeanTweenType.easeOutBounce).delay = 0.5f; 

		yield return new WaitForSeconds (2f);

		TutorialTapToContinue.gameObject.SetActive (true);

	}

	/// <summary>
	/// callingEnd makes the next CloseTutorialMsg start the shorter TutorialHoldingWeight judge
	/// sequence, unless the balance was lost while this message was up.
	/// </summary>
	public IEnumerator TutorialKeepingTapAfterLift(){

		for (int i = 0; i < TutorialMsgImages.Length; i++) {
			TutorialMsgImages [i].gameObject.SetActive (false);
		}

		TutorialMsgImages [2].gameObject.SetActive (true);

		gamePause = true;

		yield return new WaitForSeconds(0f);

		TutorialReferee.gameObject.SetActive(true);

		iTween.MoveTo(TutorialReferee.gameObject, iTween.Hash(

			"x", TutorialRefereeTransforms[1].position.x,
			"time", .5f,
			"easetype", iTween.EaseType.easeOutSine ));

		TutorialBox.gameObject.SetActive (true);

		TutorialText.text = "Continue tapping to maintain balance until jury records the score.";

		LeanTween.scale (TutorialBox.gameObject, Vector3.one, .5f).setEase (LeanTweenType.easeOutBounce).delay = 0.5f; 

		yield return new WaitForSeconds (2f);

		TutorialTapToContinue.gameObject.SetActive (true);

		callingEnd = true;
	}

	/// <summary>
	/// Plays the message animation in reverse and sends the referee back to
	/// TutorialRefereeTransforms[0]. Play resumes only once the referee has left.
	/// </summary>
	public IEnumerator CloseTutorialMsg(){

		TutorialTapToContinue.gameObject.SetActive (false);

		yield return new WaitForSeconds (0.1f);

		LeanTween.scale (TutorialBox.gameObject, Vector3.zero, 0.5f).setEase (LeanTweenType.easeOutSine);

		yield return new WaitForSeconds (0.5f);

		TutorialBox.gameObject.SetActive (false);

		iTween.MoveTo(TutorialReferee.gameObject, iTween.Hash(

			"x", TutorialRefereeTransforms[0].position.x,
			"time", .5f,
			"easetype", iTween.EaseType.easeInSine));
		
		yield return new WaitForSeconds (0.5f);

		gamePause = false;

		// Alternates prompts: the first close shows the tap prompts, the second shows the swipe-up
		// object, and the third shows the tap prompts again. This matches the keep-bar-up,
		// swipe-up, keep-tapping order.
		if (!tapNotShow) {
			StartCoroutine ("tapShow");
			tapNotShow = true;
		} else { 
			
			SwipeUpObj.SetActive (true);
			tapNotShow = false;
		}

		// A drop during the last message stops the judge sequence from starting.
		if (callingEnd && !losing) {
			
				StartCoroutine ("TutorialHoldingWeight");
		}
			
	}

	/// <summary>
	/// Stops tapShow in the middle and hides its prompts at once.
	/// </summary>
	void tapShowClose(){
	
		StopCoroutine ("tapShow");

		TapText [0].gameObject.SetActive (false);
		TapText [1].gameObject.SetActive (false);

		TapImage [0].gameObject.SetActive (false);
		TapImage [1].gameObject.SetActive (false);
	
	}

	/// <summary>
	/// Maps where WeightToLift sits between Minimum and Maximum onto the bar speeds. Mathf.Lerp
	/// clamps t, so weights below Minimum get the lowest values. Example: with 120 and 200 and a
	/// weight of 160, t is 0.5, which gives an auto fill of 0.0035 and a DecPower of 0.0065.
	/// </summary>
	void AbleToLift(float Minimum , float Maximum){

		float fullRange = Maximum - Minimum;

		float PowerNeeded = WeightToLift - Minimum;

		float percentage = (PowerNeeded / fullRange);

		AutoFillingBarSpeed = Mathf.Lerp (0.001f,0.006f,percentage);

		DecPower = Mathf.Lerp (0.004f,0.009f,percentage);

	}

	/// <summary>
	/// Used when the weight is over the level's cap: the fastest auto fill and the shortest grace
	/// before decay.
	/// </summary>
	void NotAbleToLift(){


			AutoFillingBarSpeed = 0.008f;

			DecPower	= 0.004f;
			
	}

	/// <summary>
	/// Levels 0 to 10 each have a cap, 150 at level 0 rising to 290 at level 10. At or under the
	/// cap, the speeds scale over 120 up to the cap; above it, NotAbleToLift applies. Any other
	/// level leaves the speeds unchanged.
	/// </summary>
	void wieghtCalculations(){

		// The cast truncates the converted power toward zero.
		HeroLevel = (int)man.GetComponent <MainGameController> ().user_converted_power;

		switch (HeroLevel){

        case 0:

            Debug.Log("Level is 0");

            if (WeightToLift <= 150)
            {

                AbleToLift(120, 150);
            }

                else{

                NotAbleToLift();
            }

            break;

            case 1:

            Debug.Log("Level is 1");

            if (WeightToLift <= 180)
            {

                AbleToLift(120, 180);
            }

                else{

                NotAbleToLift();
            }

            break;

            case 2:

            Debug.Log("Level is 2");

            if (WeightToLift <= 200)
            {

                AbleToLift(120, 200);
            }

            else{

                NotAbleToLift();
            }

            break;

            case 3:

            Debug.Log("Level is 3");

            if (WeightToLift <= 210)
            {

                AbleToLift(120, 210);
            }

                else{

                NotAbleToLift();
            }

            break;

            case 4:

            Debug.Log("Level is 4");

            if (WeightToLift <= 220)
            {

                AbleToLift(120, 220);
            }

            else{

                NotAbleToLift();
            }

            break;

            case 5:

            Debug.Log("Level is 5");

            if (WeightToLift <= 230)
            {

                AbleToLift(120, 230);
            }

            else{

                NotAbleToLift();
            }

            break;

            case 6:

            Debug.Log("Level is 6");

            if (WeightToLift <= 240)
            {

                AbleToLift(120, 240);
            }

            else{

                NotAbleToLift();
            }

            break;

            case 7:

            Debug.Log("Level is 7");

            if (WeightToLift <= 250)
            {

                AbleToLift(120, 250);
            }

                else{

                NotAbleToLift();
            }

            break;

            case 8:

            Debug.Log("Level is 8");

            if (WeightToLift <= 260)
            {

                AbleToLift(120, 260);
            }

                else{

                NotAbleToLift();
            }

            break;

            case 9:

            Debug.Log("Level is 9");

            if (WeightToLift <= 270)
            {

                AbleToLift(120, 270);
            }

                else{

                NotAbleToLift();
            }

            break;

            case 10:

            Debug.Log("Level is 10");

            if (WeightToLift <= 290)
            {

                AbleToLift(120, 290);
            }else{

                NotAbleToLift();
            }

                break;
        }

	}

	/// <summary>
	/// Does nothing until GameStarting has run.
	/// </summary>
	public void FirstCall(){

		if (GameStart == false) {

			return;

		}

        anim.SetBool ("LiftStart", true);	

		StartCoroutine ("BarStarting");

	}

	/// <summary>
	/// After 1 s it accepts taps, starts both fill loops and attaches the rod to the hand.
	/// </summary>
	IEnumerator BarStarting(){

        yield return new WaitForSeconds(1f);

		HeroLiftingBarBool = true;

		StartCoroutine ("LeftFillingAutobars");

		StartCoroutine ("RightFillingAutobars");

		StartCoroutine ("HoldeWeightRod");


	}

	IEnumerator HoldeWeightRod(){

		yield return new WaitForSeconds(1f);

		// Keeps the rod's world position while parenting it to the hand, so the rod follows the
		// lift animation.
		rod.transform.SetParent (hand.transform,true);
	}

	/// <summary>
	/// Re-arms itself every 0.01 s instead of looping. Bar [1] is the automatic fill and bar [0] is
	/// the user fill. The side locks once their sum reaches 1 (fill amounts are clamped to 1, so the
	/// auto fill alone locks a side the player stopped tapping).
	/// </summary>
	IEnumerator LeftFillingAutobars() {

        yield return new WaitForSeconds(0.01f);

		if (LeftSteminaBar [1].fillAmount + LeftSteminaBar[0].fillAmount < 1 && !LeftcanPull) {

			// While paused, the loop keeps re-arming without filling.
			if (!gamePause) {

				LeftSteminaBar [1].fillAmount+= AutoFillingBarSpeed;

			}

			StartCoroutine ("LeftFillingAutobars");

		}

		else if(LiftingStateLeft && !MustStay)
        {

			// Stopping decay holds the left count fixed while the player waits to swipe.
			LiftingStateLeft = false;

			LeftcanPull = true;

			StartCoroutine(BarLockShine(barGlow[1].gameObject));

			StartCoroutine ("pullWeight");

			StopCoroutine("LeftFillingAutobars");

		}

	}

	/// <summary>
	/// Mirrors LeftFillingAutobars for the right hand and flashes barGlow[0].
	/// </summary>
	IEnumerator RightFillingAutobars() {

		yield return new WaitForSeconds(0.01f);

		if (RightSteminaBar [1].fillAmount + RightSteminaBar [0].fillAmount < 1 && !RightcanPull) {

			if (!gamePause) {
				RightSteminaBar[1].fillAmount += AutoFillingBarSpeed;

			}

			StartCoroutine("RightFillingAutobars");

		} else if (LiftingStateRight && !MustStay) {

			LiftingStateRight = false;

			RightcanPull = true;

            StartCoroutine(BarLockShine(barGlow[0].gameObject));

            StartCoroutine("pullWeight");

			StopCoroutine("RightFillingAutobars");

		}

	}

    /// <summary>
    /// Blinks the glow three times in 0.2 s steps, 1.2 s in all.
    /// </summary>
    IEnumerator BarLockShine(GameObject ShineObject){

		yield return new WaitForSeconds (0.2f);

        ShineObject.gameObject.SetActive(true);

		yield return new WaitForSeconds (0.2f);

        ShineObject.gameObject.SetActive (false);

		yield return new WaitForSeconds (0.2f);

        ShineObject.gameObject.SetActive(true);

        yield return new WaitForSeconds (0.2f);

        ShineObject.gameObject.SetActive(false);

        yield return new WaitForSeconds (0.2f);

        ShineObject.gameObject.SetActive(true);

        yield return new WaitForSeconds (0.2f);

		ShineObject.gameObject.SetActive (false);
	}

	public void LeftTap() {

		if (!GameStart || !HeroLiftingBarBool ||GameEnd){

			return;
		}

		// An accepted tap adds maxSpeed / 100 * 4, which is 0.04 of the user bar: with a maxSpeed
		// of 2, a tap adds 0.08 and 25 taps fill the bar. A count exactly at maxSpeed still passes
		// the test, so it can go one step over while the fill stays at 1.
		if (Leftanimation_count <= maxSpeed && !gamePause && LeftSteminaBar [1].fillAmount + LeftSteminaBar [0].fillAmount <= 1) {

			Leftanimation_count = Leftanimation_count + maxSpeed / 100*4;

			Leftanimation_cancel = 0;

		} else {

			// Any tap, accepted or not, resets the decay timer.
			Leftanimation_cancel = 0;

		}

	}

	public void RightTap(){

		if (!GameStart || !HeroLiftingBarBool || GameEnd) {

			return;
		}

		// Same rule as LeftTap, for the right hand.
		if (Rightanimation_count <= maxSpeed && !gamePause && RightSteminaBar[1].fillAmount + RightSteminaBar[0].fillAmount <= 1) {

			Rightanimation_count = Rightanimation_count + maxSpeed / 100*4;

			Rightanimation_cancel = 0;
		}

			else{
			Rightanimation_cancel = 0;
			
		}

	}



	void Update ()
    {

		// The space key sends a right tap, for keyboard play.
		if (Input.GetKeyDown ("space")) {
		
			RightTap ();
		
		}

		// Skips the frame only when the game is both paused and over.
		if (gamePause && GameEnd) {
			
			return;

		}

		if (Leftanimation_count > 0 || Rightanimation_count > 0) {

			Leftanimation_cancel = Leftanimation_cancel + Time.deltaTime;

			Rightanimation_cancel = Rightanimation_cancel+ Time.deltaTime;
			
		}

		// Balance phase, which runs until a win or a drop.
		if (MustStay && !win && !losing ) {

			if (StruggleValue < Leftanimation_count - Rightanimation_count) {

				StruggleValue += 0.005f;

			} else if (StruggleValue > Leftanimation_count - Rightanimation_count) {

				StruggleValue -= 0.005f;
			}

			// losing is set first, so this branch fires only once.
			if (StruggleValue > 1 || StruggleValue < -1 && !losing) {

				losing = true;

				StartCoroutine(LiftedWeightDropLose(1f));

				StopCoroutine("HoldingWeight");

				StopCoroutine ("TutorialHoldingWeight");

			}

			anim.SetFloat("Struggle", StruggleValue);

            // On the first balance frame, this starts the judge lights, or in the tutorial the
            // keep-tapping message.
            if (!WinningFunctionCalled)
            {

                WinningFunctionCalled = true;

                if (!Tutorial) {

                    StartCoroutine("HoldingWeight");

                } else {

                    StartCoroutine ("TutorialKeepingTapAfterLift");
                }

            }

				// A user bar below 0.3 during the hold also drops the weight. LiftedWeightDropLose
				// sets losing before its first yield, so this does not repeat on the next frame.
				if ((LeftSteminaBar [0].fillAmount < 0.3f || RightSteminaBar [0].fillAmount < 0.3f) && !losing && !win) {
					
					StartCoroutine(LiftedWeightDropLose(1f));

					StopCoroutine("HoldingWeight");

					StopCoroutine ("TutorialHoldingWeight");

				}
		
		}

		LeftSteminaBar [0].fillAmount = Leftanimation_count / maxSpeed;
		RightSteminaBar [0].fillAmount = Rightanimation_count / maxSpeed;

		
		
		// Decay removes 0.01 once per frame, so how fast a bar drains over time depends on the
		// frame rate.
		if (Leftanimation_cancel >= DecPower && Leftanimation_count > 0 && LiftingStateLeft && !gamePause){
			Leftanimation_count = dec_count (Leftanimation_count);

		}

		if (Rightanimation_cancel >= DecPower && Rightanimation_count > 0 && LiftingStateRight && !gamePause){
			Rightanimation_count = dec_count (Rightanimation_count);

		}

		// While the animator is in the Losing state, the rod is pushed and spun every frame.
		if (anim.GetCurrentAnimatorStateInfo(0).IsName("Losing"))
		{

			rod.GetComponent<Rigidbody>().AddTorque (new Vector3 (0, 0,500));
            rod.GetComponent<Rigidbody>().AddForce(new Vector3(0,100,460));

			Debug.Log ("losing");
		
		}
	}

	/// <summary>
	/// Judge sequence: after 6 s, one light comes on each second. If Update has not stopped it by
	/// the end, it counts as a win: the rod is thrown with an impulse, and liftMenager.complete
	/// receives 3 in practice and 1 otherwise.
	/// </summary>
	IEnumerator HoldingWeight(){

		if (Tutorial) {
			
		} else {
			StartCoroutine ("tapShow");
		}

		yield return new WaitForSeconds (6f);

        Lights[0].overrideSprite = Resources.Load("NewGameUI/In_Game_UI/energy_bar/New_Bars_For_Lifting/on", typeof(Sprite)) as Sprite;

		yield return new WaitForSeconds (1f);

        Lights[1].overrideSprite = Resources.Load("NewGameUI/In_Game_UI/energy_bar/New_Bars_For_Lifting/on", typeof(Sprite)) as Sprite;

		yield return new WaitForSeconds (1f);

        Lights[2].overrideSprite = Resources.Load("NewGameUI/In_Game_UI/energy_bar/New_Bars_For_Lifting/on", typeof(Sprite)) as Sprite;

        win = true;

		GameEnd = true;

        yield return new WaitForSeconds (1f);

		anim.SetBool ("Throw", true);

		yield return new WaitForSeconds (0.3f);

		for (int i = 0; i < BarContainers.Length; i++) {
			BarContainers [i].SetActive (false);
		}

		rod.transform.SetParent (gameObject.transform,true);

		rod.GetComponent<Rigidbody> ().isKinematic = false;

		yield return new WaitForSeconds (0.2f);

		rod.GetComponent<Rigidbody> ().AddForce (new Vector3 (0,-100,100),ForceMode.Impulse);

		yield return new WaitForSeconds (1.5f);

		anim.SetBool ("Win", true);

		yield return new WaitForSeconds (0);

		win = true;

		losing = false;

		if (GameDirector.instance.Practice) {
			man.GetComponent<liftMenager> ().complete (3,win,losing,Name);
		} else {
			man.GetComponent<liftMenager> ().complete (1,win,losing,Name);
		}

	}

	/// <summary>
	/// Same as HoldingWeight, but with a 2 s first wait and no tap prompt.
	/// </summary>
	IEnumerator TutorialHoldingWeight(){

		yield return new WaitForSeconds (2f);

		Lights[0].overrideSprite = Resources.Load("NewGameUI/In_Game_UI/energy_bar/New_Bars_For_Lifting/on", typeof(Sprite)) as Sprite;

		yield return new WaitForSeconds (1f);

		Lights[1].overrideSprite = Resources.Load("NewGameUI/In_Game_UI/energy_bar/New_Bars_For_Lifting/on", typeof(Sprite)) as Sprite;

		yield return new WaitForSeconds (1f);

		Lights[2].overrideSprite = Resources.Load("NewGameUI/In_Game_UI/energy_bar/New_Bars_For_Lifting/on", typeof(Sprite)) as Sprite;

		win = true;

		GameEnd = true;

		yield return new WaitForSeconds (1f);

		anim.SetBool ("Throw", true);

		yield return new WaitForSeconds (0.3f);

		for (int i = 0; i < BarContainers.Length; i++) {
			BarContainers [i].SetActive (false);
		}

		rod.transform.SetParent (gameObject.transform,true);

		rod.GetComponent<Rigidbody> ().isKinematic = false;

		yield return new WaitForSeconds (0.2f);

		rod.GetComponent<Rigidbody> ().AddForce (new Vector3 (0,-100,100),ForceMode.Impulse);

		yield return new WaitForSeconds (1.5f);

		anim.SetBool ("Win", true);

		yield return new WaitForSeconds (0);

		win = true;

		losing = false;

		if (GameDirector.instance.Practice) {
			man.GetComponent<liftMenager> ().complete (3,win,losing,Name);
		} else {
			man.GetComponent<liftMenager> ().complete (1,win,losing,Name);
		}

	}

    /// <summary>
    /// While paused, it returns the count unchanged.
    /// </summary>
    public float dec_count(float animation_count){

		if (!gamePause) {

			animation_count -= 0.01f;
		}

		return animation_count;
	}

	/// <summary>
	/// Judges the swipe by the two user fills. If both are above 0.4, the lift succeeds: a gap over
	/// 0.1 tilts toward the weaker side, so left 0.5 and right 0.65 plays LeftTiltingLift.
	/// </summary>
	public void Lift(){

		SwipeUpObj.SetActive (false);

		for (int i = 0; i < BarContainers.Length; i++) {
			BarContainers [i].SetActive (false);
		}

		if (LeftSteminaBar [0].fillAmount > 0.4f && RightSteminaBar [0].fillAmount > 0.4f) {

			if (LeftSteminaBar [0].fillAmount < RightSteminaBar [0].fillAmount - 0.1f) {

				anim.Play ("LeftTiltingLift");

				StartCoroutine ("LiftedWeight");
			
			} else if (LeftSteminaBar [0].fillAmount - 0.1f > RightSteminaBar [0].fillAmount) {

				anim.Play ("RightTiltingLift");

				StartCoroutine ("LiftedWeight");
			
			} else if (LeftSteminaBar [0].fillAmount >= RightSteminaBar [0].fillAmount || LeftSteminaBar [0].fillAmount <= RightSteminaBar [0].fillAmount) {

				anim.Play ("StraightLift");

				StartCoroutine ("LiftedWeight");
			}

		} else if (LeftSteminaBar [0].fillAmount > 0.3f || RightSteminaBar [0].fillAmount > 0.3f) {
			// When only one fill is above 0.4, or the best is between 0.3 and 0.4, a tilted
			// attempt plays a thrown clip. An even attempt lifts straight and then drops after 3
			// s.
			if (LeftSteminaBar [0].fillAmount < RightSteminaBar [0].fillAmount - 0.1f) {

				anim.Play ("LeftThrown");

			} else if (LeftSteminaBar [0].fillAmount - 0.1f > RightSteminaBar [0].fillAmount) {

				anim.Play ("RightThrown");

			} else if (LeftSteminaBar [0].fillAmount >= RightSteminaBar [0].fillAmount - 0.05f || LeftSteminaBar [0].fillAmount <= RightSteminaBar [0].fillAmount - 0.05f) {

				anim.Play ("StraightLift");

				StartCoroutine(LiftedWeightDropLose(3f));

			}
		} else {

			// Neither fill is above 0.3.
			anim.Play ("NotAbleToLift");
		}

	}

	public void EndTurn() {

		StartCoroutine ("EndTurnCoeutine");
	
	}

	/// <summary>
	/// Releases the rod to physics and pushes it along z with a continuous force.
	/// </summary>
	public void ThrowRod(){

		rod.GetComponent<Rigidbody> ().isKinematic = false;

		rod.transform.SetParent (gameObject.transform);

		rod.GetComponent<Rigidbody> ().AddForce (new Vector3 (0,0,1600f));

	}

	IEnumerator EndTurnCoeutine(){

		rod.GetComponent<Rigidbody> ().isKinematic = false;

		rod.transform.SetParent (gameObject.transform);

		yield return new WaitForSeconds(0.3f);

		anim.SetBool ("Lose", true);

	}

	/// <summary>
	/// Reports a loss to liftMenager; functionCalled keeps repeated calls from reporting again.
	/// </summary>
	public void CompleteTurn(){

		if (!functionCalled) {

			functionCalled = true;

			win = false;

			losing = true;

			if (GameDirector.instance.Practice) {
				man.GetComponent<liftMenager> ().complete (3, win, losing, Name);
			} else {
				man.GetComponent<liftMenager> ().complete (1, win, losing, Name);
			}
		}

	}

	/// <summary>
	/// Hides the bars and sets losing and GameEnd before the first wait, so that taps and Update's
	/// drop checks stop at once. After time seconds it plays the throw, releases the rod and then
	/// plays the Lose clip.
	/// </summary>
	IEnumerator LiftedWeightDropLose(float time){

		for (int i = 0; i < BarContainers.Length; i++) {
			BarContainers [i].SetActive (false);
		}

		losing = true;

		GameEnd = true;

		yield return new WaitForSeconds (time);

		anim.SetBool ("Throw", true);

		yield return new WaitForSeconds (0.33f);

		rod.GetComponent<Rigidbody> ().isKinematic = false;

		rod.transform.SetParent (gameObject.transform);

		yield return new WaitForSeconds (1f);

		anim.SetBool ("Lose", true);

	}

	/// <summary>
	/// After the lift animation has had 1 s, this starts the balance phase and turns decay back on
	/// for both sides.
	/// </summary>
	IEnumerator LiftedWeight(){

		yield return new WaitForSeconds(1f);

		MustStay = true;

        LiftingStateLeft = true;

		LiftingStateRight = true;

    }

}
