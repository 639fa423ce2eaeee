/*
 * Runs one player's javelin attempt, from tapping up speed through choosing an angle to releasing
 * the throw. Each Tap raises animation_count, and Update lowers it again once taps stop. That
 * count drives the jog animation, the per-frame forward movement in LateUpdate and the power bar
 * scale in FixedUpdate. Crossing the "AngleSetArea" trigger starts slow motion (or, in the
 * tutorial, a paused explanation closed by CloseTutorial2), which swaps the power bar for the
 * angle and timer panels while AngleSelection swings y_val back and forth. javThrow then launches
 * the javelin using y_val as the angle and animation_count times multiplyer as the speed, and a
 * "Faul" trigger ends the attempt through PopUpCall.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;


public class heroJavelinThrow : MonoBehaviour
{

    public Camera cameraEffect;

    public string Name;

    /// <summary>
    /// Supplies gameStart, camFollow, the team canvas, the tutorial check and the completion call
    /// used by the run.
    /// </summary>
    public JTController man;

    public Camera[] cams;

    Animator anim;

    public GameObject progressBar, barContainer, angleContainer,TimerContainer,TimerBar;

    /// <summary>
    /// AngleCheck picks the direction of the angle sweep: true counts angleSpeed up, false counts
    /// it down. GameStop lets Update drive anim.speed from the count.
    /// </summary>
    public bool AngleCheck = true, GameStop = true;

    public GameObject[] javilin;

    public GameObject hand, Angle;

    public RectTransform NewTestAngle;

    public Text AngleText;

    public GameObject[] PlayerNames;

    public bool TimerStart = false, IsGrounded, javilinThrow, CanSetAngle,foul, win, SlowMo, redZone, tapTimeStart, canThrow,tutorialTextBool,disableRedHint, gamePause;

    /// <summary>
    /// animation_count is the current run speed that taps raise and idle frames lower.
    /// animation_cancel is the time since the last counted tap. extraTapValue is added on top of
    /// the bar fill.
    /// </summary>
    public float maxSpeed, animation_count, animation_cancel, multiplyer, y_val, angleSpeed, extraTapValue, tapTime, percentageOfPower;

    /// <summary>
    /// barSpeed is the displayed bar fill, which moves toward speedCount by 0.01 per physics step.
    /// </summary>
    float speedCount, barSpeed;

    int tapCount;

    public GameObject Tap_Image;

    public bool tapBool;

    public GameObject hintText;

    public bool tutorial_bool;
    public bool slowMoStop;
    public bool tutorial_extra_Speed;
    public Transform CurrentCamPos;
    public Camera BarCam;
    /// <summary>
    /// Keeps the newest zoom coroutine so that a later zoom can stop it before starting its own.
    /// </summary>
    IEnumerator camZoom;

    public Image ScoreBoardFlag;
    public Text ScoreBoardInitial;
    public Text ScoreBoardPlayerName;

    public bool Tutorial;
    public Image TutorialRefaree,TutorialBox;
    public Text TutorialTapToContinue,TutorialText;

    public AudioSource FootSteps, ThrowSound, BodyFallSound;


    public void Walk()
    {
        FootSteps.Play();
    }

    public void BodyFall()
    {
        BodyFallSound.Play();
    }
    void Start()
    {
        // Stores 1 for the tutorial key every time a run starts.
        PlayerPrefs.SetInt("Javelin_tutorial", 1);

        GameStop = true;

        hintText.SetActive(false);

        IsGrounded = true;

        progressBar.GetComponent<Transform>().localScale = new Vector3(0f, 1f, 1f);

        angleContainer.SetActive(false);   //angleContainer Transform position
        TimerContainer.SetActive(false);

        anim = GetComponent<Animator>();

        // The javelin rides in the hand with its own script off until javlinThrow releases it.
        javilin[0].transform.SetParent(hand.transform);

        javilin[0].GetComponent<JavScript>().enabled = false;

        // maxSpeed is the team's skill value for the next game. It caps tap gains and sets the
        // 100% mark of the power bar.
        maxSpeed = GameDirector.instance.GameStateManager.GetGameSkill(GameDirector.instance.SelectedTeam.id, GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue;

        if (MultiplayerController.Instance.IsAuthenticated()) {
            Name = PlayGamesPlatform.Instance.localUser.userName;
        } else {
            Name = GameDirector.instance.players_Info.PlayerNames(GameDirector.instance.gameSelectionManager.GetNextGame().id, GameDirector.instance.SelectedTeam.id);
        }

        SlowMo = false;
        // Each test fails only when maxSpeed is above its first bound, so the bands are
        // upper-bounded. For example, 6.0 fails the 5, 5.3, 5.6 and 5.9 tests and gets 200. At 5
        // or below the value is 210, and from 7.4 up to 8 it is 165. Above 8 no branch runs and
        // multiplyer keeps its serialized value.
        if (maxSpeed <= 5f && maxSpeed < 5.3f) {
            multiplyer = 210;
        } else if (maxSpeed <= 5.3f && maxSpeed < 5.6f) {
            multiplyer = 209f;

        } else if (maxSpeed <= 5.6f && maxSpeed < 5.9f) {
            multiplyer = 209f;

        } else if (maxSpeed <= 5.9f && maxSpeed < 6.2f) {
            multiplyer = 208f;
        } else if (maxSpeed <= 6.2f && maxSpeed < 6.5f) {
            multiplyer = 200f;
        } else if (maxSpeed <= 6.5f && maxSpeed < 6.8f) {
            multiplyer = 190f;
        } else if (maxSpeed <= 6.8f && maxSpeed < 7.1f) {
            multiplyer = 180f;
        } else if (maxSpeed <= 7.1f && maxSpeed < 7.4f) {
            multiplyer = 172f;
        } else if (maxSpeed <= 7.4f && maxSpeed < 7.7f) {
            multiplyer = 168f;
        } else if (maxSpeed <= 8f) {
            multiplyer = 165f;
        }

        for (int i = 0; i < PlayerNames.Length; i++)
        {

            PlayerNames[i].GetComponent<TextMesh>().text = Name;
        }

        // Three quarters of maxSpeed, e.g. 4.5 for a maxSpeed of 6. Once the count falls to this
        // level, a tap clears the red zone in Tap.
        percentageOfPower = (maxSpeed * 75f) / 100;


        ScoreBoardFlag.overrideSprite = (Sprite)Resources.Load("WorldSelect/flags/" + GameDirector.instance.SelectedTeam.name, typeof(Sprite));
        ScoreBoardInitial.text = GameDirector.instance.SelectedTeam.initial;
        ScoreBoardPlayerName.text = Name;

        // Decides, once per run, whether the tutorial pauses in Update and OnTriggerEnter happen.
        Tutorial = man.GetComponent<MainGameController>().TutorialCheck();

    }
    public void TapShowCall()
    {
        StartCoroutine("tapShow");
    }
    void StopViewingTap()
    {
        // Stops the blinking by coroutine name, then forces its flags and images off because the
        // coroutine may be halfway through a blink.
        StopCoroutine("tapShow");
        tapBool = false;
        Tap_Image.SetActive(false);
        hintText.SetActive(false);
    }

    // TUTORIAL COROUTINE
    public IEnumerator CloseTutorial2()
    {
        // Reverses the open sequence of TutorialMethod2 or slowMoStopMethod: it shrinks the box,
        // hides the referee, zooms back to 45 and moves the camera to the position saved in
        // CurrentCamPos.
        TutorialTapToContinue.gameObject.SetActive(false);
        LeanTween.scale(TutorialBox.gameObject, new Vector3(0, 0, 0), 0.8f).setEase(LeanTweenType.easeOutElastic);
        yield return new WaitForSeconds(1f);
        TutorialRefaree.gameObject.SetActive(false);
        TutorialBox.gameObject.SetActive(false);


        yield return new WaitForSeconds(0f);
        // No zoom has run yet when the angle prompt is the first one to close.
        if (camZoom != null) StopCoroutine(camZoom);
        StartCoroutine(camZoom = ChangeCamFieldOfView(cameraEffect, 45f, 5f));
        LeanTween.move(cameraEffect.gameObject, CurrentCamPos, 1f).setEase(LeanTweenType.easeOutQuad);

        yield return new WaitForSeconds(1f);
        // Clearing these flags lets the count decay again, restores LateUpdate movement and lets
        // Update's red-zone pause trigger once more.
        tutorial_extra_Speed = false;
        gamePause = false;

        GameStop = false;
        // Set only by the angle-area tutorial. It repeats slowMotion's panel swap and slowdown,
        // but without the throwstate and run_loop animator calls.
        if (slowMoStop)
        {

            slowMoStop = false;

            Time.timeScale = 0.3f;
            StartCoroutine(jumpOn());
            iTween.MoveBy(barContainer, iTween.Hash("x", -1000f, "time", 0.3f, "ignoretimescale", true));  //ITween Function
            angleContainer.SetActive(true);
            iTween.MoveFrom(angleContainer, iTween.Hash("x", -1000f, "time", 0.3f, "ignoretimescale", true));  //ITween Function
            TimerContainer.SetActive(true);
            iTween.MoveFrom(TimerContainer, iTween.Hash("x", -1000f, "time", 0.3f, "ignoretimescale", true));  //ITween Function
        }

        // Undoes the camera freeze and the zero animator speed that the tutorial openings applied.
        cameraEffect.gameObject.GetComponent<cameraFollow>().CamNotFollow = false;
        anim.speed = 1;
    }
    // TAP SHOW AND HIDE COROUTINE
    IEnumerator tapShow()
    {
        // After 1 second the hint shows for 0.4 s, then blinks 7 more times (0.2 s off, 0.4 s on),
        // about 5.6 s in all. On the last blink the tap image is hidden and tapBool is cleared.
        yield return new WaitForSeconds(1f);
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
        }
    }

    // TUTORIAL TEXT METHOD
    IEnumerator TutorialMethod()
    {
        Tap_Image.SetActive(false);
        hintText.SetActive(true);

        // The message follows the count: below 0.5 it asks for rapid taps, and from 0.5 up to 1.5
        // it asks for faster taps. If the run is paused, airborne or fouled, the text is left
        // unchanged.
        if (animation_count < 0.5f && !slowMoStop && IsGrounded && !foul)
        {
            hintText.GetComponent<Text>().text = "Tap Rapidly";
        }
        else if (animation_count >= 0.5f && animation_count < 1.5f && !slowMoStop && IsGrounded && !foul)
        {
            hintText.GetComponent<Text>().text = "Tap Faster To Increase Speed";
        }


        hintText.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        // After a foul the hint stays visible instead of being hidden.
        if (!foul)
        {
            hintText.SetActive(false);
        }
        yield return new WaitForSeconds(0.5f);

        // When the run is past 1.5, the tap image and the tutorial flag are cleared.
        if (animation_count > 1.5f)
        {
            Tap_Image.SetActive(false);
            tutorial_bool = false;
        }
        else if (animation_count < 1.5f && !tapBool && !SlowMo && IsGrounded)
        {

        }
    }

    IEnumerator TutorialMethod2()
    {
        // Opens the red-zone tutorial: it freezes the follow camera and the animator and saves the
        // camera position so that CloseTutorial2 can return there.
        cameraEffect.gameObject.GetComponent<cameraFollow>().CamNotFollow = true;

        anim.speed = 0;
        CurrentCamPos.position = cameraEffect.gameObject.transform.position;
        TutorialRefaree.gameObject.SetActive(true);
        iTween.MoveFrom(TutorialRefaree.gameObject, iTween.Hash("x", Screen.width + 1000f, "time", 0.5f, "ignoretimescale", true));
        yield return new WaitForSeconds(0.6f);
        TutorialBox.gameObject.SetActive(true);
        LeanTween.scale(TutorialBox.gameObject, new Vector3(1, 1, 1), 0.8f).setEase(LeanTweenType.easeOutElastic);

        // Zooms in to 30 while moving the camera onto the bar camera's transform so that the red
        // bar is in view.
        StartCoroutine(camZoom = ChangeCamFieldOfView(cameraEffect, 30f, 2f));
        LeanTween.move(cameraEffect.gameObject, BarCam.gameObject.transform, 1f).setEase(LeanTweenType.easeOutQuad);

        TutorialText.GetComponent<Text>().text = "If you tap too fast, the bar will turn red and reduce your speed";
        yield return new WaitForSeconds(2f);
        TutorialTapToContinue.gameObject.SetActive(true);

    }
    /// <summary>
    /// Each pass eases the field of view one iTween step toward newVal, waits 0.01 s and starts a
    /// new copy of itself until the value is within 0.1 of the target. camZoom is updated on each
    /// restart so that StopCoroutine(camZoom) stops the live copy.
    /// </summary>
    IEnumerator ChangeCamFieldOfView(Camera cam, float newVal, float _speed)
    {

        float _updatedVal = Mathf.Abs(iTween.FloatUpdate(cam.fieldOfView, newVal, _speed));

        cam.fieldOfView = _updatedVal;
        yield return new WaitForSeconds(0.01f);

        float upperBound = newVal + 0.1f, lowerBound = newVal - 0.1f;
        if (!(_updatedVal >= lowerBound && _updatedVal <= upperBound))
        {
            StartCoroutine(camZoom = ChangeCamFieldOfView(cam, newVal, _speed));
        }
    }


    // Slow Motion Stop Tutorial
    IEnumerator slowMoStopMethod()
    {
        // Stops the speed-hint coroutine by its string name so that no hint text overlaps the
        // pause.
        StopCoroutine("TutorialMethod");

        for (int i = 0; i < PlayerNames.Length; i++)
        {

            PlayerNames[i].SetActive(false);
        }
        // SlowMo stops dec_count from draining the count. Together with slowMoStop it sets
        // LateUpdate movement to zero during the pause.
        SlowMo = true;

        anim.speed = 0;
        // Saves the current camera spot, which CloseTutorial2 moves back to after the bar view.
        CurrentCamPos.position = cameraEffect.gameObject.transform.position;
        TutorialRefaree.gameObject.SetActive(true);
        iTween.MoveFrom(TutorialRefaree.gameObject, iTween.Hash("x", Screen.width + 1000f, "time", 0.5f, "ignoretimescale", true));
        yield return new WaitForSeconds(0.6f);
        TutorialBox.gameObject.SetActive(true);
        LeanTween.scale(TutorialBox.gameObject, new Vector3(1, 1, 1), 0.8f).setEase(LeanTweenType.easeOutElastic);

        LeanTween.move(cameraEffect.gameObject, BarCam.gameObject.transform, 1f).setEase(LeanTweenType.easeOutQuad);

        TutorialText.GetComponent<Text>().text = "Stop Tapping. Your Power is locked! After Continue tap once to set angle and jump.";
        yield return new WaitForSeconds(2f);
        TutorialTapToContinue.gameObject.SetActive(true);

    }


    // ANGLE METHOD;
    public IEnumerator AngleSelection()
    {
        // Called once per LateUpdate while CanSetAngle is set, and runs fully before its only
        // yield. Each call moves angleSpeed 0.2 toward the current end, so y_val changes by about
        // 2 per frame and crosses 0 to 100 in about 50 frames.
        if (AngleCheck)
        {    //ANGLE INCREMENT
            angleSpeed += 0.2f;
            if (angleSpeed >= 10f)
            {
                AngleCheck = false;
            }
        }
        if (!AngleCheck)
        {    //ANGLE DECREMENT
            angleSpeed -= 0.2f;
            if (angleSpeed <= 0f)
            {
                AngleCheck = true;
            }
        }

        // y_val is the throw angle in degrees used by javlinThrow. The marker's y is y_val*2-70,
        // so 0 gives -70 and 100 gives 130.
        y_val = Mathf.Round(angleSpeed * 10);
        NewTestAngle.localPosition = new Vector3(-15, (y_val * 2) - 70, 0);
        AngleText.text = y_val.ToString();

        yield return new WaitForSeconds(0f);
    }

    void Update()
    {       //HERROSPEEDINCREMENT

        // The jog blend parameter is capped at 1.5 even though the count can rise higher.
        if (animation_count <= 1.5f)
        {
            anim.SetFloat("jog", animation_count);
        }
        else
        {
            anim.SetFloat("jog", 1.5f);
        }

        // Animator speed follows the count only while GameStop is set and the game is not paused.
        // A count of 0.5 plays at 0.5, a count of 1 or more at 1, and a count below 0.3 at 0.8. At
        // exactly 0.3 no branch matches and the speed is left as it was.
        if (!gamePause && GameStop)
        {
            if (animation_count > 0.3f && animation_count <= 1f && !tutorialTextBool)
            {
                anim.speed = animation_count;

            }
            else if (animation_count > 0.3f && animation_count >= 1f && !tutorialTextBool)
            {
                anim.speed = 1f;
            }
            else if (animation_count < 0.3f && !tutorialTextBool)
            {
                anim.speed = 0.8f;
            }
        }
        // Keeps dec_count's steps from leaving the count negative.
        if (animation_count < 0)
        {
            animation_count = 0;
        }

        if (man.camFollow == true)
        {
            cameraFollow.cameraPosition.x = transform.position.x + 3.2f;
        }

        // Once 0.2 s pass with no counted tap, dec_count removes 0.05 on every frame, so the decay
        // rate depends on frame rate.
        animation_cancel += Time.deltaTime;
        if (animation_cancel >= 0.2f && animation_count >= 0)
        {
            dec_count();
        }


        // Three or more taps within the current one-second window while at maxSpeed add 0.02 per
        // frame to the bar bonus, up to about 0.2, as long as the bar is below 1.2. In the red
        // zone, outside the tutorial pause, the bonus instead drains 0.08 per frame.
        if (tapCount >= 3 && animation_count >= maxSpeed && progressBar.GetComponent<Transform>().localScale.x < 1.2f) {
            if (extraTapValue < 0.2f && !redZone) {
                extraTapValue += 0.02f;
            }
        } else if (extraTapValue > 0 && redZone && !tutorial_extra_Speed && extraTapValue >= 0)
        {
            extraTapValue -= 0.08f;
        }


        // Bar colour bands: up to 0.75 yellow, up to 1 green, above 1 red.
        if (progressBar.GetComponent<Transform>().localScale.x <= 0.75f)
        {
            iTween.ColorUpdate(progressBar, iTween.Hash("color", Color.yellow, "time", 0.1f));
        }
        else
        {
            if (progressBar.GetComponent<Transform>().localScale.x >= 0.75f && progressBar.GetComponent<Transform>().localScale.x <= 1f)
            {
                iTween.ColorUpdate(progressBar, iTween.Hash("color", Color.green, "time", 0.1f));
            }
            else if (progressBar.GetComponent<Transform>().localScale.x > 1f)
            {
                iTween.ColorUpdate(progressBar, iTween.Hash("color", Color.red, "time", 0.1f));
            }
        }
        // At a fill of 1.15 the red zone starts, and taps stop adding speed until the count falls
        // to percentageOfPower. Touching "redBarDisable" turns this check off.
        if (progressBar.GetComponent<Transform>().localScale.x >= 1.15f && !redZone && !disableRedHint)
        {
            redZone = true;
            if (Tutorial)
            {

                tutorial_extra_Speed = true;
            }
        }


        // Fires once, because gamePause then blocks it again. It stops the tap hint, opens the
        // red-zone tutorial and freezes the run.
        if (Tutorial && !foul && !javilinThrow && tutorial_extra_Speed && !SlowMo && !gamePause)
        {
            StopViewingTap();
            StartCoroutine("TutorialMethod2");
            gamePause = true;
            GameStop = true;
        }
    }


    void tapSpeed()
    {   //TAP_SPEED
        // Called once each second by FixedUpdate, so tapCount counts only the taps in the current
        // window.
        tapCount = 0;
        tapTime = 0;
    }

    void LateUpdate()
    {

        // Fills the timer by scaled time. At the 0.3 time scale of slow motion it fills in about
        // 3.3 real seconds.
        if (TimerStart && !javilinThrow && TimerBar.GetComponent<Image>().fillAmount <= 1f)
        {
            TimerBar.GetComponent<Image>().fillAmount += Time.deltaTime;
        }

        if (CanSetAngle)
        {
            StartCoroutine(AngleSelection());
        }

        // Moves the hero along local back by a fixed distance per frame, not scaled by deltaTime.
        // Above maxSpeed the step is 5, in slow motion 1, and during a tutorial pause 0.
        if (!javilinThrow)
        {
            if (animation_count > maxSpeed)
            {
                if (Tutorial && (slowMoStop || tutorial_extra_Speed))
                {
                    transform.Translate(Vector3.back * 0);
                }
                else
                {
                    if (SlowMo)
                    {

                        transform.Translate(Vector3.back * 1);
                    }
                    else
                    {

                        transform.Translate(Vector3.back * 5);
                    }
                }
            }


            else if (animation_count <= maxSpeed)
            {
                if (Tutorial && (slowMoStop || tutorial_extra_Speed))
                {
                    transform.Translate(Vector3.back * 0);

                }
                else
                {
                    if (SlowMo)
                    {

                        transform.Translate(Vector3.back * 1);
                    }
                    else
                    {
                        // Below maxSpeed the step grows with the count: a count of 0.5 moves 0.8
                        // per frame and a count of 2 moves 3 per frame.
                        if (animation_count <= 0f)
                        {
                            transform.Translate(Vector3.back * animation_count);
                        }
                        else if (animation_count <= 1f)
                        {
                            transform.Translate(Vector3.back * (animation_count + 0.3f));
                        }
                        else if (animation_count >= 1f)
                        {

                            transform.Translate(Vector3.back * (animation_count + 1f));
                        }
                    }
                }
            }

        }
    }

    private void FixedUpdate()
    {
        if (tapTimeStart)
        {
            tapTime += Time.deltaTime;
            if (tapTime >= 1)
            {
                tapSpeed();
            }
        }
        // The bar target is the fraction of maxSpeed plus the bonus. A count of 6 against a
        // maxSpeed of 6 with a 0.2 bonus aims at 1.2, the red band.
        speedCount = (animation_count / maxSpeed) + extraTapValue;

        if (barSpeed <= speedCount)
        {
            barSpeed += 0.01f;
        }
        else if (barSpeed > speedCount)
        {
            barSpeed -= 0.01f;
        }
        progressBar.GetComponent<Transform>().localScale = new Vector3(barSpeed, 1, 1);
    }

    public void Tap()
    {
        // The first tap, while the team canvas is still showing, fails this check. It only hides
        // the canvas below and sets gameStart, so counting starts with the next tap.
        if (man.gameStart && !gamePause)
        {
            // A red-zone lock is cleared only by a tap made after the count has decayed to 75% of
            // maxSpeed.
            if (animation_count <= percentageOfPower && redZone)
            {
                redZone = false;
            }
            tapCount += 1;
            if (!tapTimeStart && man.gameStart)
            {
                tapTimeStart = true;
            }

            if (!javilinThrow && animation_count <= maxSpeed && !redZone)
            {
                // Each tap adds one twentieth of maxSpeed, e.g. 0.3 when maxSpeed is 6, so 20
                // quick taps reach the cap from a stop. The test comes before the add, so one tap
                // can go past maxSpeed.
                animation_count = animation_count + (maxSpeed / 20f);
            }
            // Red-zone taps do not reset the idle timer, so the count keeps decaying while the
            // player over-taps.
            if (!redZone)
            {
                animation_cancel = 0f;
            }
        }
        if (man.SelectedTeamCanvas.isActiveAndEnabled)
        {
            man.SelectedTeamCanvas.enabled = false;
            man.gameStart = true;

        }
    }

    public void dec_count()
    {
        // The count holds steady during slow motion and tutorial pauses.
        if (!SlowMo && !gamePause)
        {
            animation_count = animation_count - 0.05f;
        }
    }

    IEnumerator javlinThrow()
    {

        // Any throw uses a count of at least 1.5 in the velocity below.
        if (animation_count < 1.5f)
        {
            animation_count = 1.5f;
        }

        angleContainer.SetActive(false);
        TimerContainer.SetActive(false);

        // Restores normal time and turns off input before release. A Rigidbody is added only if
        // the javelin has none yet.
        Time.timeScale = 1f;
        gameObject.GetComponent<InputJT>().enabled = false;
        if (!javilin[0].GetComponent<Rigidbody>()) {
            javilin[0].AddComponent<Rigidbody>();
        }
        // JavScript stays off for a fouled attempt.
        if (!foul)
        {

            javilin[0].GetComponent<JavScript>().enabled = true;
        }
        else
        {
            javilin[0].GetComponent<JavScript>().enabled = false;
        }

        // javilinThrow is set only after this wait, so LateUpdate keeps moving the hero for these
        // 0.2 s.
        yield return new WaitForSeconds(0.2f);

        ThrowSound.Play();
        javilin[0].transform.SetParent(gameObject.transform);
        javilin[0].transform.eulerAngles = new Vector3(354.3f, 274.5f, 0);

        float angle;
        Vector3 axis;
        transform.rotation.ToAngleAxis(out angle, out axis);
        // Turns Vector3.left by y_val degrees about the back axis. The speed is the count times
        // multiplyer, e.g. 6 × 200 = 1200.
        Vector3 dir = Quaternion.AngleAxis(y_val, Vector3.back) * Vector3.left;
        javilin[0].GetComponent<Rigidbody>().velocity = dir * (animation_count * multiplyer);
        cams[0].GetComponent<cameraFollow>().CamNotFollow = true;
        JavCam.JavCamStart = true;
        // Above 30 degrees the switch to the second camera waits 1 s in CamDelay. Otherwise the
        // second camera is tilted to 20 degrees on x and switched on at once.
        if (y_val > 30f) {
            StartCoroutine("CamDelay");
        } else {
            cams[1].transform.eulerAngles = new Vector3(20f,cams[1].transform.eulerAngles.y,cams[1].transform.eulerAngles.z);
            cams[0].enabled = false;
            cams[1].enabled = true;
        }
        
        javilinThrow = true;
        man.camFollow = false;

        IsGrounded = false;

    }

    IEnumerator CamDelay() {
        yield return new WaitForSeconds(1f);
        cams[0].enabled = false;
        cams[1].enabled = true;
    }
    
    /// <summary>
    /// Starts the release coroutine by name, plays the throw animation and slides the timer and
    /// angle panels off screen.
    /// </summary>
    public void javThrow()
    {

        StartCoroutine("javlinThrow");
        anim.Play("Javelin_throw");
        iTween.MoveBy(TimerContainer, iTween.Hash("x", -1000f, "time", 0.5f, "ignoretimescale", true));    //ITween Function
        iTween.MoveBy(angleContainer, iTween.Hash("x", -1000f, "time", 0.5f, "ignoretimescale", true));    //ITween Function
    }

    public void PopUpCall(bool winCall, bool foulCall, string nameCall)
    {
        javilin[0].GetComponent<JavScript>().enabled = false;
        int game;
        // Passes 3 to complete for practice and 4 otherwise.
        if (GameDirector.instance.Practice)
        {
            game = 3;
        }
        else
        {
            game = 4;
        }
        GameStop = true;
        man.complete(game, winCall, foulCall, nameCall,0f,false);
    }
    IEnumerator jumpOn()
    {

        // Hides the power bar, then after 0.3 s of scaled time (about 1 real second at 0.3) turns
        // on the timer, the angle sweep and throwing.
        barContainer.SetActive(false);
        yield return new WaitForSeconds(0.3f);

        TimerStart = true;
        CanSetAngle = true;
        canThrow = true;

    }
    void OnTriggerEnter(Collider other)
    {

        // After this trigger, the bar can no longer start the red zone.
        if (other.gameObject.name == "redBarDisable") {
            disableRedHint = true;
        }


        // A foul line crossed before release ends the attempt: it restores normal time, reports a
        // foul through PopUpCall and removes the angle and timer panels.
        if (other.gameObject.tag == ("Faul") && !javilinThrow && !foul)
        {
            Time.timeScale = 1f;
            foul = true;
            win = false;
            SlowMo = false;
            PopUpCall(win, foul, Name);
            anim.SetBool("throwstate", false);
            anim.Play("jog");
            iTween.MoveBy(TimerContainer, iTween.Hash("x", -1000f, "time", 0.5f, "ignoretimescale", true));    //ITween Function
            iTween.MoveBy(angleContainer, iTween.Hash("x", -1000f, "time", 0.5f, "ignoretimescale", true));    //ITween Function
            angleContainer.SetActive(false);   //angleContainer Transform position
            TimerContainer.SetActive(false);

        }

        // The angle phase opens only if the runner arrives faster than a count of 1. A slower
        // arrival passes through with no effect.
        if (other.gameObject.tag == ("AngleSetArea") && animation_count > 1f)
        {

            for (int i = 0; i < PlayerNames.Length; i++)
            {

                PlayerNames[i].SetActive(false);
            }
            // In the tutorial the run pauses for an explanation, and CloseTutorial2 later applies
            // the slowdown. Otherwise slow motion starts here, once, guarded by SlowMo.
            if (Tutorial)
            {
                slowMoStop = true;
                gamePause = true;
                StartCoroutine(slowMoStopMethod());
            }


            if (!Tutorial && !SlowMo)
            {
                StartCoroutine(slowMotion());
                SlowMo = true;
            }



        }
    }

    IEnumerator slowMotion()
    {
        yield return new WaitForSeconds(0f);
            anim.SetBool("throwstate", true);
            anim.Play("run_loop");
            // Slows the game to 0.3 and slides the bar out while sliding the angle and timer
            // panels in. Their timing ignores the time scale.
            Time.timeScale = 0.3f;
            StartCoroutine(jumpOn());
            iTween.MoveBy(barContainer, iTween.Hash("x", -1000f, "time", 0.3f, "ignoretimescale", true));    //ITween Function
            angleContainer.SetActive(true);
            iTween.MoveFrom(angleContainer, iTween.Hash("x", -1000f, "time", 0.3f, "ignoretimescale", true));  //ITween Function
            TimerContainer.SetActive(true);
            iTween.MoveFrom(TimerContainer, iTween.Hash("x", -1000f, "time", 0.3f, "ignoretimescale", true));  //ITween Function
    }
}
