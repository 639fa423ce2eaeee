/*
 * Drives the local runner in a tap-to-run race: taps raise a speed value, idle frames lower it,
 * and that value moves the runner, feeds the animator and sizes an on-screen power bar. Start
 * reads the top speed from the team's skill and subscribes to the race manager, whose can-tap and
 * start events unlock input and begin the race. Update handles taps, decay, movement and tutorial
 * prompts. FixedUpdate counts taps per second and pushes the bar past full into a red zone, which
 * Update then drains, and LateUpdate sets how soon decay starts. Triggers tagged for a boost zone
 * and the finish line enable a one-time swipe boost and end the race.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.EventSystems;

public class playerRunRace : MonoBehaviour
{
    public raceManager man;
    public float maxSpeed = 7;
    /// <summary>
    /// Displayed bar fill, eased toward Speedcount by up to deltaTime per frame instead of jumping,
    /// so the bar trails the real speed.
    /// </summary>
    public float barSpeed;
    /// <summary>
    /// Speed as a fraction of maxSpeed; 1 means the runner is at top speed.
    /// </summary>
    public float Speedcount;
    public GameObject BarContainer;
    public GameObject swipeUpImage;
    public GameObject Arrow;
    public GameObject[] PlayerName;
    public GameObject Tap_Image;
    public GameObject hintText;
    public GameObject progressBar;
    private Animator anim;

    /// <summary>
    /// Current running speed, the value the rest of the class reads: it scales movement, sets the
    /// animator's jog parameter, sizes dust bursts and is sent to other players.
    /// </summary>
    public float animation_count;
    /// <summary>
    /// Idle counter: it grows by 0.1 each frame without an accepted tap and is reset to zero by
    /// one, and decay starts once it reaches decCount.
    /// </summary>
    public float animation_cancel;
    /// <summary>
    /// Idle threshold, set each LateUpdate outside the tutorial: 0.6 at or above 70% of top speed
    /// and 1 below it, meaning 6 or 10 idle frames before speed starts to drop.
    /// </summary>
    public float decCount = 1;
    /// <summary>
    /// Seconds since the current tap window opened; FixedUpdate closes the window at one second and
    /// clears tapCount.
    /// </summary>
    public float tapTime;
    /// <summary>
    /// Overfill added to the speed ratio when the player keeps tapping at top speed; while it is
    /// above zero Update stops easing the bar, and from 0.2 on, taps cost speed instead of adding
    /// it.
    /// </summary>
    public float extraTapValue;
    /// <summary>
    /// 70% of maxSpeed: the speed given by the first tap, the floor the red zone drains down to and
    /// the line that picks decCount. With a maxSpeed of 7 it is 4.9.
    /// </summary>
    public float percentageOfPower;

    public bool gameStart;
    public bool tapTimeStart;
    public bool firstClick;
    public bool CameraMove;
    public bool RaceEnd;
    public bool swipeOn;
    public bool SpeedBost;
    public bool GamePause;
    public bool GameStop;
    /// <summary>
    /// Set when the bar reaches 1.2; Update then takes 0.05 off the speed each frame until it is
    /// back at percentageOfPower, and taps cost speed meanwhile.
    /// </summary>
    public bool redZone;
    public bool Tutorial;
    public bool tutorial_bool;
    public bool foul;
    /// <summary>
    /// True while the opening tap hint flashes; the tutorial prompts wait until it is false.
    /// </summary>
    public bool tapBool;
    public int tapCount;
    public string Name;
    public Text tutorial_Text;
    public bool tutorial_extra_Speed;
    public Camera cameraEffect;
    public int cameraVal;
    public GameObject dustPrticle;
    public Transform ParticleTransform;
    public Image TutorialRefaree;
    public Image TutorialBox;
    public Text TutorialTapToContinue;
    public Text TutorialText;

    public AudioSource achievment;
    public AudioSource FootSound;

    /// <summary>
    /// Plays a footstep and spawns a dust burst at the particle anchor, parented to the runner so
    /// it moves with it, with the particle cap set to the rounded speed, so 4.6 gives 5.
    /// </summary>
    public void RunSlow()
    {
        FootSound.Play();
        GameObject _dust = Instantiate(dustPrticle, ParticleTransform.position, Quaternion.identity);
        _dust.transform.SetParent(gameObject.transform);

        _dust.transform.position = ParticleTransform.position;

        _dust.transform.rotation = ParticleTransform.transform.rotation;

        _dust.GetComponent<ParticleSystem>().maxParticles = (int)System.Math.Round(animation_count, 0);
        _dust.GetComponent<ParticleSystem>().enableEmission = true;
    }
    void Start()
    {
        // Tutorial mode is read once here; it enables the prompts in Update and the red-zone
        // pause, and turns off the LateUpdate decay tuning.
        Tutorial = man.GetComponent<MainGameController>().TutorialCheck();
        man.GetComponent<MainGameController>().CanTapEvent += HandleCanTapEvent;

        GameStop = true;
        hintText.SetActive(false);
        man.GameStartEvent += HandleGameStartEvent;
        // The bar starts empty and hidden; HandleGameStartEvent shows it.
        progressBar.GetComponent<Transform>().localScale = new Vector3(0, 1, 1);
        BarContainer.SetActive(false);
        SpeedBost = false;
        CameraMove = false;

        tapTime = 0;
        tapTimeStart = false;
        tapCount = 0;

        // Top speed comes from the selected team's skill for the next game, so every speed
        // threshold below scales with it.
        maxSpeed = GameDirector.instance.GameStateManager.GetGameSkill(GameDirector.instance.SelectedTeam.id, GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue;
        Debug.Log("maxSpeed: " + maxSpeed);

        anim = GetComponent<Animator>();

        // The runner's label uses the Google Play user name when signed in, otherwise the stored
        // name for this team and game.
        if (MultiplayerController.Instance.IsAuthenticated())
            Name = GooglePlayGames.PlayGamesPlatform.Instance.localUser.userName;
        else
            Name = GameDirector.instance.players_Info.PlayerNames(GameDirector.instance.gameSelectionManager.GetNextGame().id, GameDirector.instance.SelectedTeam.id);

        percentageOfPower = (maxSpeed * 70) / 100;

        for (int i = 0; i < PlayerName.Length; i++)
        {
            PlayerName[i].GetComponent<TextMesh>().text = Name;
            PlayerName[i].SetActive(false);
        }
    }

    void HandleCanTapEvent()
    {
        GameStop = false;
    }

    private void OnDisable()
    {
        man.GameStartEvent -= HandleGameStartEvent;
    }

    /// <summary>
    /// Start signal from the race manager: shows the bar and name labels, marks the race as started
    /// so the bar tracks speed and taps stop counting as fouls, and starts the tap hint.
    /// </summary>
    void HandleGameStartEvent()
    {
        BarContainer.SetActive(true);

        for (int i = 0; i < PlayerName.Length; i++)
        {
            PlayerName[i].SetActive(true);
        }

        gameStart = true;
        StartCoroutine(tapShow());
    }

    /// <summary>
    /// Flashes the tap hint once and then up to seven more times, 0.4 s on and 0.2 s off, about 4.6
    /// s in all, keeping tapBool set meanwhile; a foul ends it early.
    /// </summary>
    private IEnumerator tapShow()
    {
        yield return new WaitForSeconds(0f);
        tapBool = true;
        Tap_Image.SetActive(true);
        hintText.SetActive(true);
        hintText.GetComponent<Text>().text = "tap";
        yield return new WaitForSeconds(0.4f);
        hintText.SetActive(false);
        for (int i = 0; i < 7; i++)
        {
            yield return new WaitForSeconds(0.2f);
            hintText.SetActive(true);
            yield return new WaitForSeconds(0.4f);
            hintText.SetActive(false);

            if (i == 6)
            {
                Tap_Image.SetActive(false);
                tapBool = false;
            }
            if (foul)
            {
                Tap_Image.SetActive(false);
                tapBool = false;
                break;
            }
        }
    }

    /// <summary>
    /// Sets the animator's Transition flag after a delay, to move from a boost animation back into
    /// the jog.
    /// </summary>
    private IEnumerator callJogAnimation(float sec)
    {
        yield return new WaitForSeconds(sec);
        anim.SetBool("Transition", true);
    }

    /// <summary>
    /// Tutorial nudge: shows a hint for the current speed for 0.3 s and repeats every 0.8 s while
    /// speed stays under 1.5, unless a foul, the finish or the tap hint intervenes. Above 1.5 it
    /// clears tutorial_bool, so Update can start it again if speed falls back into its 0.2 to 0.5
    /// band.
    /// </summary>
    private IEnumerator TutorialMethod()
    {
        Tap_Image.SetActive(false);

        if (animation_count < 0.5f)
            hintText.GetComponent<Text>().text = "Tap Rapidly";
        else if (animation_count >= 0.5f && animation_count < 1.5f)
            hintText.GetComponent<Text>().text = "Tap Faster To Increase Speed";

        hintText.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        hintText.SetActive(false);
        yield return new WaitForSeconds(0.5f);

        if (animation_count > 1.5f)
        {
            Tap_Image.SetActive(false);
            tutorial_bool = false;
        }
        else if (animation_count < 1.5f && !foul && !RaceEnd && !tapBool)
            StartCoroutine(TutorialMethod());
    }

    /// <summary>
    /// Red-zone tutorial: Update has already set GamePause, which stops movement and decay; this
    /// freezes the animator, slides the referee in from off screen, pops the text box, zooms the
    /// camera to 30 and shows tap-to-continue after 2 s.
    /// </summary>
    private IEnumerator TutorialMethod2()
    {
        anim.speed = 0;
        TutorialRefaree.gameObject.SetActive(true);
        iTween.MoveFrom(TutorialRefaree.gameObject, iTween.Hash("x", Screen.width + 1000, "time", 0.5f, "ignoretimescale", true));

        yield return new WaitForSeconds(0.6f);
        TutorialBox.gameObject.SetActive(true);
        LeanTween.scale(TutorialBox.gameObject, new Vector3(1, 1, 1), 0.8f).setEase(LeanTweenType.easeOutElastic);

        // Storing the enumerator lets CloseTutorial2 stop this zoom before it starts the zoom back
        // out.
        StartCoroutine(fieldOfView = ChangeCamFieldOfView(cameraEffect, 30, 2));

        TutorialText.GetComponent<Text>().text = "If you tap too fast, the bar will turn red and reduce your speed";
        yield return new WaitForSeconds(2f);
        TutorialTapToContinue.gameObject.SetActive(true);
    }

    /// <summary>
    /// Started by name from Update on the tap after tap-to-continue appears: hides the box and
    /// referee, zooms back to 45, and a second later clears the pause and tutorial flags and
    /// resumes the animator.
    /// </summary>
    public IEnumerator CloseTutorial2()
    {
        TutorialTapToContinue.gameObject.SetActive(false);
        LeanTween.scale(TutorialBox.gameObject, new Vector3(0, 0, 0), 0.8f).setEase(LeanTweenType.easeOutElastic);
        yield return new WaitForSeconds(1f);
        TutorialRefaree.gameObject.SetActive(false);
        TutorialBox.gameObject.SetActive(false);

        yield return new WaitForSeconds(0);
        // Stops the earlier field-of-view change, if it still runs, by its live enumerator.
        StopCoroutine(fieldOfView);
        StartCoroutine(fieldOfView = ChangeCamFieldOfView(cameraEffect, 45, 5));

        yield return new WaitForSeconds(1);
        tutorial_extra_Speed = false;
        GamePause = false;
        anim.speed = 1;
        Debug.Log("animation count: " + animation_count);
    }

    // The running field-of-view change: each restart below replaces it.
    private IEnumerator fieldOfView;

    /// <summary>
    /// Moves the field of view one iTween step toward newVal, then after 0.01 s starts a new copy
    /// of itself until the value is within 0.1 of the target. Each copy is stored in fieldOfView,
    /// so stopping that field reaches the step still running.
    /// </summary>
    private IEnumerator ChangeCamFieldOfView(Camera cam, float newVal, float _speed)
    {
       float _updatedVal= Mathf.Abs(iTween.FloatUpdate(cam.fieldOfView, newVal, _speed));
        Debug.Log("new value is : "+newVal+ "updated  val is : "+_updatedVal);
        cam.fieldOfView = _updatedVal;
        yield return new WaitForSeconds(0.01f);
       float  posVal = newVal + 0.1f;
        float negVal = newVal - 0.1f;
        if(!(_updatedVal >= negVal && _updatedVal <= posVal))
        StartCoroutine(fieldOfView = ChangeCamFieldOfView(cam, newVal, _speed));
    }

    void Update()
    {
        // The bar eases toward the speed ratio only while no overfill is shown, since FixedUpdate
        // sets the scale directly during overfill. With maxSpeed 7 and speed 3.5 the target is
        // 0.5.
        if (!RaceEnd && gameStart && extraTapValue <= 0)
        {
            Speedcount = animation_count / maxSpeed;

            if (barSpeed <= Speedcount)
            {
                barSpeed = barSpeed + Time.deltaTime;
            }
            else if (barSpeed >= Speedcount)
            {
                barSpeed = barSpeed - Time.deltaTime;
            }

            progressBar.GetComponent<Transform>().localScale = new Vector3(barSpeed, 1, 1);
        }

        if (tapTimeStart)
        {
            tapTime = tapTime + Time.deltaTime;
        }

        // In a multiplayer race the runner's position and speed are sent every frame.
        if (MultiplayerController.Instance.multiCheck)
        {
            DoMultiplayerUpdate();
        }

        // Decay can push speed below zero; this keeps movement and the animator from getting a
        // negative value.
        if (animation_count < 0)
        {
            animation_count = 0;
        }

        // The runner moves toward local back by 0.06 units per unit of speed at 60 frames a second,
        // scaled by deltaTime so the distance does not depend on frame rate.
        if (!GamePause)
            transform.Translate(Vector3.back * animation_count * 0.06f * Time.deltaTime * 60);

        anim.SetFloat("jog", animation_count);

        // tutorial
        if (Tutorial)
        {
            if (!foul && !tapBool && !RaceEnd)
            {
                if (animation_count < 0.5f && animation_count > 0.2f && !tutorial_bool)
                {
                    StartCoroutine(TutorialMethod());
                    tutorial_bool = true;
                }

                // Reaching the red zone in the tutorial pauses the race and shows the explanation;
                // setting GamePause here keeps it from starting twice.
                if (tutorial_extra_Speed && !GamePause)
                {
                    GamePause = true;
                    StartCoroutine(TutorialMethod2());
                }
            }
        }
        // tutorial

        if (Input.GetButtonDown("Fire1") && !RaceEnd && !foul)
        {
            // A tap while the team selection canvas is up only dismisses it.
            if (man.TeamSelectionCanvas.isActiveAndEnabled)
            {
                man.tapCheck = false;
                man.TeamSelectionCanvas.enabled = false;
                return;
            }

            if (TutorialTapToContinue.gameObject.activeSelf)
            {
                StartCoroutine("CloseTutorial2");
                return;
            }

            // Taps on UI elements, or before the can-tap event, do nothing.
            if (!EventSystem.current.IsPointerOverGameObject() && GameStop == false)
            {
                // The first counted tap opens the one-second window FixedUpdate uses to measure
                // the tapping rate.
                if (!tapTimeStart && !redZone)
                {
                    tapTimeStart = true;
                }

                tapCount++;
                // The first tap jumps straight to 70% of top speed with a boost animation, then
                // hands over to the jog after 3 s.
                if (firstClick == false)
                {
                    animation_count = (maxSpeed * 70) / 100;
                    anim.Play("runningboost");
                    StartCoroutine(callJogAnimation(3));
                    firstClick = true;
                }

                if (extraTapValue < 0.2f && !redZone)
                {
                    // Adds 0.07, or 0.1 at speeds of 0.5 or less, only while speed is not above
                    // maxSpeed, so the last tap can overshoot by one step: at 6.95 of 7 a tap
                    // gives 7.02 and later taps add nothing.
                    if (animation_count <= maxSpeed)
                    {
                        if (animation_count > 0.5f)
                        {
                            animation_count = animation_count + 0.07f;
                        }
                        else
                        {
                            animation_count = animation_count + 0.1f;
                        }
                    }

                    animation_cancel = 0;

                    // A tap accepted before the start signal is a foul.
                    if (gameStart == false)
                    {
                        foul = true;
                        man.FoulCanvas();
                    }

                }
                else
                {
                    // Tapping while overfilled or in the red zone costs 0.1 speed.
                    dec_count(0.1f);
                }
            }
        }
        else
        {
            // Without an accepted tap the idle counter rises; once it reaches decCount, speed
            // drops by deltaTime per frame, about one unit a second.
            animation_cancel = animation_cancel + 0.1f;
            if (animation_cancel >= decCount)
            {
                if (animation_count >= 0)
                {
                    dec_count(Time.deltaTime);
                }
            }
        }

        // The drain waits while GamePause is set, so the tutorial explanation costs no speed.
        if (redZone && !GamePause)
        {
            Debug.Log("decreasing speed");
            animation_count = animation_count - 0.05f;

            if (animation_count <= percentageOfPower)
            {
                redZone = false;
            }
        }
    }

    public void FixedUpdate()
    {
        if (tapTimeStart)
        {
            tapTime = tapTime + Time.deltaTime;
            // At the end of each window of about one second, tapSpeed resets the count and the
            // timer.
            if (tapTime >= 1)
            {
                tapSpeed();
            }
        }

        // Three or more taps in the window at top speed grow the overfill by 0.04 per fixed step
        // until the bar reaches 1.2; from a ratio of 1.0 that takes about five steps.
        if (tapCount >= 3 && animation_count >= maxSpeed && progressBar.GetComponent<Transform>().localScale.x < 1.2f)
        {
            extraTapValue = extraTapValue + 0.04f;
            progressBar.GetComponent<Transform>().localScale = new Vector3((animation_count / maxSpeed) + extraTapValue, 1, 1);
        }
        else if (extraTapValue > 0 && tapCount <= 3)
        {
            if (!tutorial_extra_Speed)
            {
                // Overfill drains slowly, by 0.001 per step, and is held during the tutorial
                // pause.
                extraTapValue = extraTapValue - 0.001f;
            }
            progressBar.GetComponent<Transform>().localScale = new Vector3((animation_count / maxSpeed) + extraTapValue, 1, 1);
        }

        //Progress bar color change
        if (progressBar.GetComponent<Transform>().localScale.x <= 0.85f)
        {
            iTween.ColorUpdate(progressBar, iTween.Hash("color", Color.yellow, "time", 0.1f));
        }

        else if (progressBar.GetComponent<Transform>().localScale.x >= 0.85f && progressBar.GetComponent<Transform>().localScale.x <= 1)
        {
            iTween.ColorUpdate(progressBar, iTween.Hash("color", Color.green, "time", 0.1f));
        }

        else if (progressBar.GetComponent<Transform>().localScale.x > 1)
        {
            iTween.ColorUpdate(progressBar, iTween.Hash("color", Color.red, "time", 0.1f));
        }

        // At 1.2 the red zone starts; in the tutorial it also raises the flag that makes Update
        // pause for the explanation.
        if (progressBar.GetComponent<Transform>().localScale.x >= 1.2f && !redZone)
        {
            redZone = true;
            if (Tutorial)
            {
                tutorial_extra_Speed = true;
                Debug.Log("tutorial_extra_Speed: " + tutorial_extra_Speed);
            }
            Debug.Log("Redzone is true");
        }
    }
    void LateUpdate()
    {
        if (!Tutorial)
        {
            if (animation_count >= percentageOfPower)
            {
                decCount = 0.6f;
            }
            else
            {
                decCount = 1;
            }
        }
    }

    private void tapSpeed()
    {
        tapCount = 0;
        tapTime = 0;
    }
    /// <summary>
    /// Idle decay and tap penalties go through here and are skipped while GamePause is set.
    /// </summary>
    public void dec_count(float Count)
    {

        if (!GamePause)
            animation_count = animation_count - Count;
    }
    /// <summary>
    /// The boost-zone trigger shows the swipe prompt; the finish trigger ends the race once, hides
    /// the bar and labels and reports this runner's name to the manager.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "SpeedUp")
        {
            CameraMove = true;
            achievment.Play();
            boostCont();
        }
        if (other.gameObject.tag == "end" && !RaceEnd)
        {
            EndBoastImage();
            RaceEnd = true;
            BarContainer.SetActive(false);

            for (int i = 0; i < PlayerName.Length; i++)
            {
                PlayerName[i].SetActive(false);
            }

            Debug.Log("race ended");
            man.setNames(Name, true, 1);
            man.raceEnd();
        }
    }

    private void boostCont()
    {
        swipeOn = true;
        swipeUpImage.SetActive(true);
    }

    private void EndBoastImage()
    {
        swipeUpImage.SetActive(false);
    }

    /// <summary>
    /// One-time swipe boost: raises top speed by 0.7 and current speed by 0.9, plays the boost
    /// animation and returns to the jog after 1.5 s.
    /// </summary>
    public void speedUp()
    {
        if (!SpeedBost)
        {
            anim.SetBool("Transition", false);
            Debug.Log("swiped");
            StartCoroutine(callJogAnimation(1.5f));
            anim.Play("FinishLineBoost");
            maxSpeed = maxSpeed + 0.7f;
            animation_count = animation_count + 0.9f;
            SpeedBost = true;
            EndBoastImage();
        }
    }

    public void DoMultiplayerUpdate()
    {
        // Sends world x and z plus the current speed.
        MultiplayerController.Instance.SendMyUpdate(this.transform.position.x, this.transform.position.z, this.animation_count);
    }
}
