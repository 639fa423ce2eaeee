/*
 * Drives the player's swimmer through a two-lap race. A power bar sweeps up and down until the
 * first tap, and that tap launches the dive. After the dive, each tap raises animation_count,
 * which FixedUpdate turns into movement along the lane, LateUpdate passes to the animator, and a
 * timed decay pulls back down. Trigger zones switch the swimmer into the paddle phase, start the
 * turn, count laps and report the finish to swimMenager. Tutorial coroutines pause play through
 * gamePause, and SwimmingInputHandler calls Tap and shares flags such as playingAnim and FirstJump
 * with this class.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// To moderate the player character for Swimming
/// </summary>
public class SwimmingHero : MonoBehaviour {
    public bool gameStop = true;
    /// <summary>
    /// Stays true until the first Tap performs the dive. While it is true, jumpPower keeps
    /// restarting and CloseTutorialMsg starts the race rather than resuming swimming.
    /// </summary>
    public bool startingJump = true;
    /// <summary>
    /// Current swim speed. Tap raises it, dec_count lowers it and FixedUpdate clamps it at 0. Each
    /// physics step moves the swimmer animation_count × 1.5 units, so a value of 2 gives 3 units
    /// per step.
    /// </summary>
    public float animation_count;
    /// <summary>
    /// Seconds since a tap last reset it. Once it reaches DecTime, every FixedUpdate calls
    /// dec_count until the next qualifying tap sets it back to 0.
    /// </summary>
    public float animation_cancel;
    public bool speedInc = true;
    public GameObject progressBar;
    public GameObject[] progressBarContainer;
    public GameObject Box;
    public bool gameStart;
    public bool rotate; //rotate character for second lap
    public int lap = 1;
    /// <summary>
    /// True while the Turn or TurnReverse state plays. It blocks the speed decay and is mirrored
    /// into SwimmingInputHandler.playingAnim, which blocks strokes.
    /// </summary>
    public bool animPlaying;
    /// <summary>
    /// Remembers that the swim state was active, so the collider centre is restored only once after
    /// leaving it.
    /// </summary>
    public bool animPlaying2;
    public bool EndRace;
    public bool gamePause;
    public float animSpeed;
    public Animator anim;
    public GameObject endCheck;
    public cameraFollow cam;
    /// <summary>
    /// Static, so every swimmer instance shares this switch for driving
    /// cameraFollow.cameraPosition.
    /// </summary>
    public static bool camFollow = true;
    public string Name;
    public swimMenager man; // reference for swim manager
    public float maxSpeed; // to determine characters top speed according to skill 
    private int animation_No;
    public int id;
    public bool playerWon;
    public bool slowMo;
    public bool SlomoControl;
    public bool slowMoCheck;
    public float pushTurn;
    /// <summary>
    /// LateUpdate overwrites this every frame with 0.04 or 0.1, so 0.3 only holds before the first
    /// LateUpdate.
    /// </summary>
    public float DecTime = 0.3f; // time decrement condition
    /// <summary>
    /// Position of the pre-dive power bar. jumpPower moves it in steps of 0.1.
    /// </summary>
    public float BarValue;
    /// <summary>
    /// 75% of maxSpeed, set in Start; for example, maxSpeed 8 gives 6. At or above it the decay
    /// interval shortens, and a tap at or below it leaves the red zone.
    /// </summary>
    public float speedpercentage;
    public GameObject[] indicater;
    public float tapTime;
    public bool tapTimeStart;
    /// <summary>
    /// Bonus added to the progress bar width when taps come in beyond maxSpeed. Tap adds 0.1 while
    /// it is under 0.2, and FixedUpdate removes 0.02 per step while redZone is set.
    /// </summary>
    public float extraTapValue;
    /// <summary>
    /// Set when the progress bar reaches 1.15 outside the paddle area. While set, taps give no
    /// speed and do not reset animation_cancel, so the speed keeps decaying.
    /// </summary>
    public bool redZone;
    /// <summary>
    /// Paddle phase entered through a SpeedUp trigger. While it is set, speed is floored at 1.5 and
    /// each tap adds maxSpeed/15.
    /// </summary>
    public bool PadelArea;
    /// <summary>
    /// Lets the SpeedUp trigger act only once per lap. The lap-1 end at RaceEndHero clears it
    /// again.
    /// </summary>
    public bool PadelAreaCall;
    public Text lapText;
    public TextMesh[] NameText;
    public GameObject Splash;
    public GameObject SwimmingParticles;
    public Transform ParticleTransform;
    public AudioSource SwimmingLeftSplashSound;
    public AudioSource SwimmingRightSplashSound;

    public bool TutorialLastMsg;
    public bool TutorialSecondMsg;
    public bool Tutorial;
    public bool tapNotShow;
    public bool callingEnd;
    public Image TutorialReferee;
    public Transform[] TutorialRefereeTransforms;
    public Image TutorialBox;
    public Text TutorialText;
    public Text TutorialTapToContinue;
    public Image[] TutorialMsgImages;
    public bool SwipeOff;
    public GameObject TapImage;
    public GameObject[] SwipeUpObj;
    public AudioSource SplashSound;

    /// <summary>
    /// Sounds for Character animations
    /// </summary>
    public void SwimLeft()
    {
        SwimmingLeftSplashSound.Play();
    }
    public void SwimRight()
    {
        SwimmingRightSplashSound.Play();
    }
    /// <summary>
    /// Spawns a particle object parented to the swimmer. Its x follows the swimmer and its y and z
    /// come from ParticleTransform, and its particle cap grows with the current speed.
    /// </summary>
    private void SwimmingSplashes()
    {
        Debug.Log("Running Slow");
        GameObject go = Instantiate(SwimmingParticles, ParticleTransform.position, Quaternion.identity);
        go.transform.SetParent(this.gameObject.transform, true);
        go.transform.position = new Vector3(this.gameObject.transform.position.x, ParticleTransform.position.y, ParticleTransform.position.z);
        if (!rotate)
        {
            go.transform.rotation = ParticleTransform.transform.rotation;
        }
        else
        {
            // The return lap keeps the particle transform's pitch and roll and turns the yaw to 270.
            go.transform.eulerAngles = new Vector3(ParticleTransform.transform.eulerAngles.x, 270, ParticleTransform.transform.eulerAngles.z);
        }
        // System.Math.Round with no mode rounds halves to even, so 2.5 gives 2 and 2.6 gives 3.
        int val = (int)System.Math.Round(animation_count, 0);

        go.GetComponent<ParticleSystem>().maxParticles = val;
        go.GetComponent<ParticleSystem>().enableEmission = true;
    }

    public void TapImageShow()
    {
        TapImage.SetActive(true);
    }
    public void TapImageEnd()
    {
        TapImage.SetActive(false);
    }

    /// <summary>
    /// Freezes the animator and sets gamePause, which stops FixedUpdate, LateUpdate and Tap. After
    /// 1 s it slides the referee to slot 1 and pops the message box. The tap prompt appears 2 s
    /// later, and HandleOnFingerDown uses that prompt to call CloseTutorialMsg.
    /// </summary>
    public IEnumerator TutorialStartMsg()
    {
        anim.speed = 0;
        gamePause = true;
        yield return new WaitForSeconds(1);
        TutorialReferee.gameObject.SetActive(true);
        iTween.MoveTo(TutorialReferee.gameObject, iTween.Hash
                                               ("x", TutorialRefereeTransforms[1].position.x,
                                                "time", .5f,
                                                "easetype", iTween.EaseType.easeOutSine
                                               ));
        TutorialBox.gameObject.SetActive(true);
        TutorialText.text = "Wait for whistle then tap to jump.";
        LeanTween.scale(TutorialBox.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBounce).delay=0.5f;
        yield return new WaitForSeconds(2);
        TutorialTapToContinue.gameObject.SetActive(true);
    }
    /// <summary>
    /// Started after the dive when the tutorial is on. It waits 2 s before pausing so the dive can
    /// play out first.
    /// </summary>
    public IEnumerator TutorialSwimmingtMsg()
    {
        yield return new WaitForSeconds(2);
        gamePause = true;
        anim.speed = 0;
        TutorialReferee.gameObject.SetActive(true);
        iTween.MoveTo(TutorialReferee.gameObject, iTween.Hash
                                               ("x", TutorialRefereeTransforms[1].position.x,
                                                "time", .5f,
                                                "easetype", iTween.EaseType.easeOutSine
                                               ));
        TutorialBox.gameObject.SetActive(true);

        TutorialText.text = "Swipe down on both sides alternately to swim forward.";
        LeanTween.scale(TutorialBox.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBounce).delay = 0.5f;
        yield return new WaitForSeconds(2);
        TutorialTapToContinue.gameObject.SetActive(true);
    }
    /// <summary>
    /// Started on the first SpeedUp trigger in tutorial mode. It pauses at once with the paddle
    /// instructions.
    /// </summary>
    public IEnumerator TutorialLastPaddlingMsg()
    {
        yield return new WaitForSeconds(0);
        gamePause = true;
        anim.speed = 0;

        TutorialReferee.gameObject.SetActive(true);
        iTween.MoveTo(TutorialReferee.gameObject, iTween.Hash
                                               ("x", TutorialRefereeTransforms[1].position.x,
                                                "time", .5f,
                                                "easetype", iTween.EaseType.easeOutSine
                                               ));
        TutorialBox.gameObject.SetActive(true);
        TutorialText.text = "Tap to grab and turn to swim second lap.";
        LeanTween.scale(TutorialBox.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBounce).delay = 0.5f;
        yield return new WaitForSeconds(2);
        TutorialTapToContinue.gameObject.SetActive(true);
    }

    /// <summary>
    /// Undoes a tutorial message. Hiding the prompt first means further touches do not start the
    /// coroutine again while it runs. The box shrinks, the referee slides back to slot 0, and only
    /// then is play unpaused.
    /// </summary>
    public IEnumerator CloseTutorialMsg()
    {
        TutorialTapToContinue.gameObject.SetActive(false);
        yield return new WaitForSeconds(.1f);
        LeanTween.scale(TutorialBox.gameObject, Vector3.zero, 0.5f).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(0.5f);
        TutorialBox.gameObject.SetActive(false);
        iTween.MoveTo(TutorialReferee.gameObject, iTween.Hash
                                               ("x", TutorialRefereeTransforms[0].position.x,
                                                "time", .5f,
                                                "easetype", iTween.EaseType.easeInSine
                                               ));
        yield return new WaitForSeconds(.5f);
        gamePause = false;
        // The next step depends on the phase. Before the dive, the manager's race start runs.
        // After the paddle message, the tap image shows. Otherwise this was the swimming message,
        // so TutorialSecondMsg unlocks swipes in SwimmingInputHandler and the first swipe hint
        // appears.
        if (startingJump)
            StartCoroutine(man.GetComponent<swimMenager>().raceStart());
        else if (TutorialLastMsg)
            TapImageShow();
        else
        {
            TutorialSecondMsg = true;
            SwipeUpObj[1].SetActive(true);
        }
        anim.speed = 1;
    }

    /// <summary>
    /// Subscribing start event from swim manager 
    /// </summary>
    void Start()
    {
        // The power bar starts sweeping at once and keeps going until the first tap sets
        // FirstJump.
        StartCoroutine(jumpPower());
        // The speed bar starts at zero width.
        progressBar.GetComponent<RectTransform>().localScale = new Vector3(0f, 1f, 1f);
        // for continous call outs
        slowMo = false;

        slowMoCheck = true;

        endCheck.SetActive(false);
        anim = GetComponent<Animator>();
         
        cam.cameraSwimming = true;
        // This id is what endRace receives for this swimmer: 3 in practice, 1 otherwise.
        if (GameDirector.instance.Practice)
        {
            id = 3;
        }
        else
        {
            id = 1;
        }
        // Top speed comes from the stored skill of the selected team for the next game.
        maxSpeed = GameDirector.instance.GameStateManager.GetGameSkill(GameDirector.instance.SelectedTeam.id, GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue;
        Debug.Log("hero maxspeed: " + maxSpeed);
        speedpercentage = maxSpeed * 75 / 100;
        //Setting the name
        if (MultiplayerController.Instance.IsAuthenticated())
        {
            Name = GooglePlayGames.PlayGamesPlatform.Instance.localUser.userName;
        }
        else
        {
            Name = GameDirector.instance.players_Info.PlayerNames(GameDirector.instance.gameSelectionManager.GetNextGame().id, GameDirector.instance.SelectedTeam.id);
        }
        for (int i = 0; i < NameText.Length; i++)
        {
            NameText[i].text = Name;
        }

        // Unity's integer Random.Range excludes its maximum, so this picks 1, 2 or 3, one per idle
        // animation.
        animation_No = UnityEngine.Random.Range(1, 4);
        //PLAY ANIMATION 
        if (animation_No == 1)
        {
            anim.Play("Idle");
        }
        else if (animation_No == 2)
        {
            anim.Play("Idle_1");
        }
        else if (animation_No == 3)
        {
            anim.Play("Idle_2");
        }
        // Decides whether the tutorial coroutines and gates are used for this race.
        Tutorial = man.GetComponent<MainGameController>().TutorialCheck();
    }
    // Subscribed in OnEnable to match the unsubscribe in OnDisable, so a pause (disable, then
    // re-enable) keeps the whistle.
    void OnEnable()
    {
        man.GameStart += HandleGameStart;
    }
    void OnDisable()
    {
        man.GameStart -= HandleGameStart;
    }
    /// <summary>
    /// Runs when swimMenager raises GameStart. It enables tap timing and stops Tap from reporting a
    /// foul.
    /// </summary>
    void HandleGameStart()
    {
        gameStart = true;
        TapImageShow();
    }


    /// <summary>
    /// Raises BarValue by 0.1 every 0.03 s until it passes 1, then lowers it until it drops below
    /// 0. Each loop exits early once FirstJump is set. From 0, about 11 steps reach roughly 1.1,
    /// and about 11 more bring it back below 0.
    /// </summary>
    IEnumerator jumpPower()
    {
        if (gamePause)
            StopCoroutine("jumpPower"); 
        yield return new WaitForSeconds(0.01f);
        do
        {
            BarValue = BarValue + 0.1f;
            Box.GetComponent<Scrollbar>().value = BarValue;
            // SwimmingInputHandler sets FirstJump on the dive touch, which freezes the bar where
            // it is.
            if (GetComponent<SwimmingInputHandler>().FirstJump)
                break;
            yield return new WaitForSeconds(0.03f);

        } while (BarValue <= 1);
        do
        {
            BarValue = BarValue - 0.1f;
            Box.GetComponent<Scrollbar>().value = BarValue;

            if (GetComponent<SwimmingInputHandler>().FirstJump)
                break;
            yield return new WaitForSeconds(0.03f);

        } while (BarValue >= 0);

        // Waits out a tutorial pause, then restarts the swing while the dive has not happened, so
        // the bar keeps sweeping until the player taps.
        while (gamePause)
            yield return null;
        if (startingJump)
            StartCoroutine(jumpPower());
    }
     
    void tapSpeed()
    {
        tapTime = 0;
    }


    void FixedUpdate()
    {
        if (!gamePause)
        {
            // After the race starts, tapTime counts up and goes back to 0 every second.
            if (tapTimeStart)
            {
                tapTime += Time.deltaTime;
                if (tapTime >= 1)
                {
                    tapSpeed();
                }
            }

            // Speed never falls below 1.5 inside the paddle area.
            if (PadelArea)
            {
                if (animation_count < 1.5f)
                    animation_count = 1.5f;
            }
            // The space key acts as a stroke outside the paddle area, for keyboard play.
            if (Input.GetKeyDown("space") && !PadelArea)
            {
                Tap();
            }

            // This applies gravity scaled by 20 as an extra force, once per step.
            GetComponent<Rigidbody>().AddForce(20 * Physics.gravity); // custom gravity to 20

            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Turn"))
            {
                animPlaying = true; // to stop moving character from user tap
                GetComponent<SwimmingInputHandler>().playingAnim = true;

            }
            else if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Turn") && animPlaying)
            {
                animPlaying = false;
                GetComponent<SwimmingInputHandler>().playingAnim = false;
            }

            // During TurnReverse the previous block clears the flags and this one sets them again
            // in the same step. The flags are only dropped when neither turn state is playing.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("TurnReverse"))
            {
                animPlaying = true;
                GetComponent<SwimmingInputHandler>().playingAnim = true;
            }
            else if (!anim.GetCurrentAnimatorStateInfo(0).IsName("TurnReverse") && !anim.GetCurrentAnimatorStateInfo(0).IsName("Turn") && animPlaying)
            {
                animPlaying = false;
                GetComponent<SwimmingInputHandler>().playingAnim = false;
            }

            // While the stroke animation plays, the sphere collider moves to follow the head.
            if (!rotate)
            {
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("Swim"))
                {
                    GetComponent<SphereCollider>().center = new Vector3(0, 0.33f, -0.31f); // changing position for collison accordinig to headStroke
                    animPlaying2 = true;

                }
                else if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Swim") && animPlaying2)
                {
                    GetComponent<SphereCollider>().center = new Vector3(0, 0.5f, 0.03f);
                    animPlaying2 = false;
                }
            }
            else
            {
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("reverseSwim"))
                {
                    animPlaying2 = true;
                    GetComponent<SphereCollider>().center = new Vector3(0, 0.33f, -0.31f);

                }
                else if (!anim.GetCurrentAnimatorStateInfo(0).IsName("reverseSwim") && animPlaying2)
                {
                    GetComponent<SphereCollider>().center = new Vector3(0, 0.5f, 0.03f);
                    animPlaying2 = false;
                }
            }


            // Decay can push the speed below 0, and this holds it at 0.
            if (animation_count < 0)
            {
                animation_count = 0;
            }
            if (camFollow)
            {
                // The camera target stays 3.2 units ahead of the swimmer on x.
                cameraFollow.cameraPosition.x = transform.position.x + 3.2f;
            }
            // to move the character forward base on number of taps
            if (!rotate)
            {
                // Lap 1 moves along local back and the return lap along local forward. The
                // distance per step is not scaled by time.
                transform.Translate(Vector3.back * animation_count * 1.5f);
            }
            if (rotate)
            {
                transform.Translate(Vector3.forward * animation_count * 1.5f);
            }
            //on taps reduce timer ; for every tap jump power should reduce by decrement time to move in backward direction if it gets less with respect to DecTime
            
            animation_cancel = animation_cancel + Time.deltaTime;
            // With a fixed step of 0.02 s and DecTime 0.1, five steps without a qualifying tap
            // start the decay. From then on, speed drops 0.02 every step until a tap resets
            // animation_cancel.
            if (animation_cancel >= DecTime)
            {
                if (animation_count >= 0 && !animPlaying)
                {
                    dec_count();
                }
            }

            if (lap == 1)
            {
                lapText.text = "Lap 1/2";
            }
            else if (lap == 2)
            {
                lapText.text = "Lap 2/2";
            }
            //padel area
            if (extraTapValue > 0 && redZone)
                extraTapValue -= 0.02f;
            // Bar width is speed over top speed plus the bonus. With maxSpeed 8, a speed of 6
            // gives 0.75, which is yellow because that test comes first. A speed of 8 plus 0.1
            // gives 1.1, which is red.
            progressBar.GetComponent<Transform>().localScale = new Vector3((animation_count / maxSpeed) + extraTapValue, 1f, 1f);
            if (progressBar.GetComponent<Transform>().localScale.x <= 0.75f)
            {
                iTween.ColorUpdate(progressBar, iTween.Hash("color", Color.yellow, "time", .1f));
            }
            else if (progressBar.GetComponent<Transform>().localScale.x >= .75f && progressBar.GetComponent<Transform>().localScale.x <= 1f)
            {
                iTween.ColorUpdate(progressBar, iTween.Hash("color", Color.green, "time", .1f));
            }
            else if (progressBar.GetComponent<Transform>().localScale.x > 1f)
            {
                iTween.ColorUpdate(progressBar, iTween.Hash("color", Color.red, "time", .1f));
            }
            // For example, a speed of 8 with maxSpeed 8 and a bonus of 0.2 gives 1.2, which turns
            // on redZone.
            if (progressBar.GetComponent<Transform>().localScale.x >= 1.15f && !redZone && !PadelArea)
            {
                redZone = true;
            }
        }
    }
    
    /// <summary>
    /// Calling animation with respect to icrement in Player speed
    /// </summary>
    public void LateUpdate()
    {
        // Near top speed the decay interval drops from 0.1 s to 0.04 s, so fast swimming needs
        // quicker strokes to keep up.
        if (!gamePause)
        {
            anim.SetFloat("jog", animation_count);
            if (animation_count >= speedpercentage)
            {
                DecTime = 0.04f;
            }
            else
            {
                DecTime = 0.1f;
            }
        }
    }

    /// <summary>
    /// Tap for moderating player behaviours
    /// </summary>
    public void Tap()
    {
        // Every stroke, touch and space press ends here. Paused play ignores it entirely, and a
        // finished race stops it after the swipe-hint check.
        if(gamePause)
            return;
        
        // Once the swimmer reaches half of top speed, the swipe hints hide for the rest of the
        // race.
        if (!SwipeOff)
        {
            if (animation_count >= maxSpeed / 2)
            {
                SwipeOff = true;
                SwipeUpObj[0].SetActive(false);
                SwipeUpObj[1].SetActive(false);
            }
        }

        if (EndRace)
        {
            return;
        }
        if (animation_count <= speedpercentage)
        {
            if (redZone)
            {
                redZone = false;
            }
        }

        // Paddle taps only add maxSpeed/15 (8/15 ≈ 0.53) and return early. They skip the dive, the
        // gain and the animation_cancel reset.
        if (PadelArea && !startingJump)
        {
            animation_count = animation_count + (maxSpeed / 15);
            return;
        }
        if (!tapTimeStart && gameStart)
        {
            tapTimeStart = true;
        }

        // The first tap is the dive: an impulse of (-250, 100, 0), the diving animation, and the
        // start collider and power bar turned off.
        if (startingJump)
        {
            startingJump = false;
            GetComponent<Rigidbody>().AddForce(new Vector2(-250, 100), ForceMode.Impulse);
            anim.Play("diving");
            GetComponent<BoxCollider>().enabled = false;
            BarValue = 0.2f; // resetting bar value for new taps
            IEnumerator routine = jumpPower();
            StopCoroutine(routine); // to ensure jump power coroutine should not work after start
            Box.SetActive(false);
            if (Tutorial && gameStart)
            {
                StartCoroutine("TutorialSwimmingtMsg");
            }
        }
         
        // Normal gain is 0.5 from a standstill, otherwise maxSpeed/30; with maxSpeed 9 that is 0.3
        // per tap. Past top speed, taps add 0.1 to extraTapValue instead. The gain stops while
        // extraTapValue is 0.2 or more or redZone is set.
        if (speedInc && extraTapValue < 0.2f && !redZone)
        {
            Debug.Log("speed Increasing");
            //Checking whether the animation_count not exceeding Max speed skill 
            if (animation_count <= maxSpeed)
            {
                // if player not move when user tap then move him forward by 0.5 
                if (animation_count <= 0)
                {
                    animation_count = animation_count + 0.5f;
                }
                // Increase animation No with respect to MaxSkill of Player 
                else
                {
                    animation_count = animation_count + (maxSpeed / 30);
                }
            }
            else
            {
                if (extraTapValue < 0.2f)
                {
                    extraTapValue = extraTapValue + 0.1f;
                }
            }
        }
        
        //Checking if the user taps continously them decrement is set to zero as character is should not move backward
        if (!redZone)
        {
            animation_cancel = 0;
        }
        // checking if the game is not started then run fould popup to notify
        if (!gameStart)
        {
            // Taps before GameStart arrives, the dive tap included, count as a false start and are
            // reported to the manager.
            man.foulPopup();
        }
    }

    
    // Decrement method for Time decrement for player 
    
    public void dec_count()
    {
        // Paddle decay is 0.05 per call and normal decay 0.02. Nothing decays while paused or in
        // slow motion.
        if (!gamePause && !slowMo)
        {
            if (PadelArea)
            {

                animation_count = animation_count - 0.05f;
            }
            else
            {
                animation_count = animation_count - 0.02f;
            }
        }
    }
    /// <summary>
    /// Plays the splash sound and shows the splash object where it already sits.
    /// </summary>
    public void SplashWater()
    {
        SplashSound.Play();
        Debug.Log("Hit the ground splash");
        Splash.transform.position = new Vector3(Splash.transform.position.x, Splash.transform.position.y, Splash.transform.position.z);
        Splash.SetActive(true);
    }

    /// <summary>
    /// On trigering any collider event with player
    /// for action of Player
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerEnter(Collider other)
    {
        // At the wall the lap counter decides what happens. On lap 1, the turn state resets and
        // lap moves to 2. On lap 2, EndRace makes this run once: the speed is zeroed, the manager
        // is flagged and given this swimmer's id and name, and the speed bars are hidden.
        if (other.gameObject.name == "RaceEndHero")
        {
            if (lap == 1) //decide first or second lap according to lap variable
            {

                PadelAreaCall = false;
                SlomoControl = false;
                endCheck.SetActive(false);
                GetComponent<SwimmingInputHandler>().moveDownCheck = false;
                rotate = false;
                anim.Play("Swim");
                Debug.Log("turned Reversed");
                anim.SetBool("turn", false);
                pushTurn = 0; // for reversing the pushturn amount Applied  on as added force
                slowMoCheck = true;
                lap++;
            }
            else if(lap == 2 && !EndRace)
            {
                animation_count = 0;
                
                man.GameEnd = true;
                EndRace = true;
                StartCoroutine("TrunPlayer");
                man.endRace(id,Name,true,gameObject);
                
                for (int i = 0; i < progressBarContainer.Length; i++)
                {
                    progressBarContainer[i].SetActive(false);
                }
            }
        }
        // PadelAreaCall lets this act once per lap. Entering the paddle area hides the swipe hints
        // for good. It then shows the tap image, or in tutorial mode the paddle message the first
        // time only.
        if (other.gameObject.tag == "SpeedUp" && !PadelAreaCall)
        {
            PadelAreaCall = true;
            anim.Play("Peddel");
            PadelArea = true;
            Debug.Log("Paddel Area");
            SwipeOff = true;
            SwipeUpObj[0].SetActive(false);
            SwipeUpObj[1].SetActive(false);
            if (!Tutorial)
            {
                TapImageShow();
            }
            else if(Tutorial && !TutorialLastMsg)
            {
                TutorialLastMsg = true;
                StartCoroutine("TutorialLastPaddlingMsg");
            }
        }
        // Starts the turn animation and leaves the paddle phase. Setting rotate flips the movement
        // direction and switches collider tracking to reverseSwim.
        if (other.gameObject.tag == "AngleSetArea" && slowMoCheck)
        {
            anim.SetBool("turn", true);
            PadelArea = false;
            TapImageEnd();
            endCheck.SetActive(true);
            rotate = true;
        }
    }
    IEnumerator TrunPlayer()
    {
        yield return new WaitForSeconds(1);
    }

    /// <summary>
    ///method for turning of player character at lap 1 end
    /// </summary>
    public void TurnUp()
    {
        // Besides the turn setup, this restores normal time scale and clears slowMo, so dec_count
        // works again.
        endCheck.SetActive(true);
             
        rotate = true;
        GetComponent<SwimmingInputHandler>().moveDownCheck = true;                    
        Debug.Log("turned");
        Time.timeScale = 1f;
        slowMo = false;
        anim.SetBool("turn", true);
    }
}
