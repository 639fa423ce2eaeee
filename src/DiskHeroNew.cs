/*
 * Runs a swipe-timed discus swing, then an oscillating angle bar, then launches the disk with a
 * velocity built from both. A first Tap sets animation_count to a third of maxSpeed.
 * RightSwipeAllow and CanSwipeLeftAgain each open a timing window tied to a clip, and a Tap inside
 * a window adds up to another third, scaled by the clip time left. CheckRightSwipe and ThrowOrIdle
 * reset the swing if a window closes without a tap. The manager's AngleBarStart event starts
 * AngleSelection, and diskThrowCalling turns y_val and animation_count into the disk's velocity,
 * with tutorial coroutines pausing the manager before each phase.
 */
#pragma warning disable 0108
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using System;
using Random = UnityEngine.Random;
using System.Linq;
public class DiskHeroNew : MonoBehaviour
{

    public DiskManagerNew man;
    Animator anim;

    public string[] ClipNames;
    public float[] ClipMaxTime;

    public float maxSpeed;
    public float animation_count;

    public bool FirstLeft;
    public bool SecondtRight;
    public bool SecondtLeft;
    public bool CantSwipeLeft;

    public bool DiscusThrow;

    public bool CanThrow;

    public bool ThrowStart;

    public Image Bar;

    //Angle
    float y_val;
    float angleSpeed;
    bool AngleCheck;
    public Text AngleText;
    public RectTransform NewTestAngle;

    //Throwing
    public Vector3 throwDirection;
    public GameObject faceDirection;
    public LayerMask ignoreLayer;
    public GameObject Disk;

    public string Name;
    float multiplier;

    public Image[] SwipeImages;


    //Tutorial
    bool Tutorial;
    bool callingEnd;

    public Image TutorialReferee;
    public Transform[] TutorialRefereeTransforms;

    public Image TutorialBox;
    public Text TutorialText;
    public Text TutorialTapToContinue;

    public Image[] TutorialMsgImages;

    public ParticleSystem AirTrail;
    public Image AnimationBarContainer;
    public Image AnimationBarGlow;
    public Image AnimationBarBar;

    public string animationName;
    public float animationMaxTime;



    Vector3 dir = Vector3.zero;

    /// <summary>
    /// Flashes the glow twice at 0.03 s intervals and then hides the whole bar. The glow is
    /// visible for one interval per loop and hidden for the next.
    /// </summary>
    IEnumerator animationBarGlowMethod()
    {
        for (int i = 0; i < 2; ++i)
        {
            AnimationBarGlow.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.03f);
            AnimationBarGlow.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.03f);
        }
        AnimationBarContainer.gameObject.SetActive(false);

    }
    public IEnumerator TutorialFirstMsg()
    {
        // man.gameStop stays true until CloseTutorialMsg clears it.
        man.gameStop = true;

        for (int i = 0; i < TutorialMsgImages.Length; ++i)
        {
            TutorialMsgImages[i].gameObject.SetActive(false);
        }
        // Only the first message image is left visible.
        TutorialMsgImages[0].gameObject.SetActive(true);

        yield return new WaitForSeconds(1);
        TutorialReferee.gameObject.SetActive(true);
        iTween.MoveTo(TutorialReferee.gameObject, iTween.Hash("x", TutorialRefereeTransforms[1].position.x, "time", 0.5f, "easetype", iTween.EaseType.easeOutSine, "ignoretimescale", true));
        TutorialBox.gameObject.SetActive(true);
        TutorialText.text = "Swipe left then right and left again to swing the discuss.";
        // The referee and box animate with time scale ignored, and the box scales in after a 0.5 s
        // delay. The continue prompt appears 2 s later.
        LeanTween.scale(TutorialBox.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBounce).setIgnoreTimeScale(true).delay = 0.5f;
        yield return new WaitForSeconds(2);
        TutorialTapToContinue.gameObject.SetActive(true);
    }

    public IEnumerator TutorialSecondMsg()
    {
        // Speed 0 freezes the thrower's animation under the second message, and CloseTutorialMsg
        // restores motion.
        anim.speed = 0f;
        man.gameStop = true;
        for (int i = 0; i < TutorialMsgImages.Length; ++i)
        {
            TutorialMsgImages[i].gameObject.SetActive(false);
        }
        TutorialMsgImages[1].gameObject.SetActive(true);
        yield return new WaitForSeconds(2);

        TutorialReferee.gameObject.SetActive(true);
        iTween.MoveTo(TutorialReferee.gameObject, iTween.Hash("x", TutorialRefereeTransforms[1].position.x, "time", 0.5f, "easetype", iTween.EaseType.easeOutSine, "ignoretimescale", true));
        TutorialBox.gameObject.SetActive(true);
        TutorialText.text = "After power is locked tap to choose the angle to throw discuss when cursor faces you.";
        LeanTween.scale(TutorialBox.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBounce).setIgnoreTimeScale(true).delay = 0.5f;
        yield return new WaitForSeconds(2);
        TutorialTapToContinue.gameObject.SetActive(true);
    }

    public IEnumerator CloseTutorialMsg()
    {
        TutorialTapToContinue.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        LeanTween.scale(TutorialBox.gameObject, Vector3.zero, 0.5f).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(0.5f);
        TutorialBox.gameObject.SetActive(false);
        iTween.MoveTo(TutorialReferee.gameObject, iTween.Hash("x", TutorialRefereeTransforms[0].position.x, "time", 0.5f, "easetype", iTween.EaseType.easeInSine));
        yield return new WaitForSeconds(0.5f);
        man.gameStop = false;

        // ThrowStart tells which message is being closed. Before the swing it re-arms the first
        // left swipe. After ThrowingStart it resumes at speed 0.1, and HandleAngleBarStart then
        // ramps the speed up to 0.8.
        if (!ThrowStart)
        {
            SwipeImages[0].gameObject.SetActive(true);
            FirstLeft = true;
        }

        else
        {
            anim.speed = 0.1f;
            HandleAngleBarStart();
        }

    }

    void Start()
    {
        man = GameObject.Find("_manager").GetComponent<DiskManagerNew>();
        anim = gameObject.GetComponent<Animator>();
        // The manager raises these events to start the swing and the angle phase.
        man.GameStart += HandleGameStart;
        man.AngleBarStart += HandleAngleBarStart;
        // ClipMaxTime holds the time left in clips 0 and 1 at the moment their windows open.
        ClipMaxTime = new float[2];
        ClipNames = new string[3];

        ClipNames[0] = "Take 0010";
        ClipNames[1] = "Take 0011";
        ClipNames[2] = "Take 0012";
        maxSpeed = GameDirector.instance.GameStateManager.GetGameSkill(GameDirector.instance.SelectedTeam.id, GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue;
        // The display name comes from the Play Games profile when signed in, otherwise from the
        // team's player info.
        if (MultiplayerController.Instance.IsAuthenticated())
        {
            Name = GooglePlayGames.PlayGamesPlatform.Instance.localUser.userName;
        }
        else
            Name = GameDirector.instance.players_Info.PlayerNames(GameDirector.instance.gameSelectionManager.GetNextGame().id, GameDirector.instance.SelectedTeam.id);

        Tutorial = man.GetComponent<MainGameController>().TutorialCheck();
    }

    void HandleGameStart()
    {

        if (Tutorial)
            StartCoroutine("TutorialFirstMsg");

        else
        {
            SwipeImages[0].gameObject.SetActive(true);
            FirstLeft = true;
        }

    }
    void Update()
    {
        // While the bar is shown, its fill is the clip time left divided by the time left when the
        // window opened, so it drains from 1 toward 0. With 0.6 s at opening and 0.4 s left, it
        // shows about 0.67.
        if (AnimationBarContainer.gameObject.activeSelf)
        {
            float currentTime = CurrentTime(animationName);
            float setAnimationCount = SetAnimationCount(currentTime, animationName);
            AnimationBarBar.fillAmount = AnimaionBarValue(setAnimationCount, animationMaxTime);
        }
    }

    /// <summary>
    /// Equals SelectedTime / maxTime, since the percent steps cancel. A maxTime of 0 gives infinity
    /// or NaN.
    /// </summary>
    public float AnimaionBarValue(float SelectedTime, float maxTime)
    {
        float percent = SelectedTime * 100 / maxTime;
        return percent / 100f;
    }
    /// <summary>
    /// Adds (SelectedTime / maxTime) * maxSpeed / 3 to animation_count. With maxSpeed 4.5, 0.3 s
    /// left of a 0.6 s window adds 0.75.
    /// </summary>
    void addingValue(float SelectedTime, float maxTime)
    {
        float percent = SelectedTime * 100 / maxTime;
        float added = percent * ((maxSpeed / 3f)) / 100f;
        animation_count += added;
    }
    public void Tap()
    {
        // The first tap of a swing sets the base power to a third of maxSpeed, e.g. 1.5 for
        // maxSpeed 4.5.
        if (FirstLeft)
        {
            FirstLeft = false;
            animation_count = (maxSpeed / 3f);
            anim.Play("FirstLeft");
            SwipeImages[0].gameObject.SetActive(false);
        }
        // The right-swipe window counts only while CantSwipeLeft is also set, and the tap is
        // scored by the time left in clip 0.
        if (SecondtRight && CantSwipeLeft)
        {
            StartCoroutine("animationBarGlowMethod");
            SecondtRight = false;
            SwipeImages[1].gameObject.SetActive(false);
            float currentTime = CurrentTime(ClipNames[0]);
            float setAnimationCount = SetAnimationCount(currentTime, ClipNames[0]);
            // Time left above 0.65 s is scored as 0.84 s.
            if (setAnimationCount > 0.65f)
            {
                setAnimationCount = 0.84f;
            }
            addingValue(setAnimationCount, ClipMaxTime[0]);
        }
        if (SecondtLeft)
        {
            StartCoroutine("animationBarGlowMethod");
            SwipeImages[0].gameObject.SetActive(false);
            float currentTime = CurrentTime(ClipNames[1]);
            float setAnimationCount = SetAnimationCount(currentTime, ClipNames[1]);
            // Time left below 0.45 s is scored as the fixed value below, so a late tap still earns
            // a set share.
            if (setAnimationCount < 0.45f)
            {
                setAnimationCount = 0.631066f;
            }
            addingValue(setAnimationCount, ClipMaxTime[1]);

            SecondtLeft = false;
        }
    }

    /// <summary>
    /// Opens the right-swipe window. The time left in clip 0 at this moment becomes both the window
    /// length and the bar's denominator.
    /// </summary>
    public void RightSwipeAllow()
    {
        SwipeImages[1].gameObject.SetActive(true);
        SecondtRight = true;
        CantSwipeLeft = true;
        float currentTime = CurrentTime(ClipNames[0]);
        ClipMaxTime[0] = SetAnimationCount(currentTime, ClipNames[0]);
        AnimationBarContainer.gameObject.SetActive(true);
        animationMaxTime = ClipMaxTime[0];
        animationName = ClipNames[0];

    }

    /// <summary>
    /// SecondtRight still being true means no tap came during the window, so the swing is reset;
    /// otherwise the right swing plays.
    /// </summary>
    public void CheckRightSwipe()
    {
        if (SecondtRight)
        {
            SecondtRight = false;
            StartCoroutine("RestartMethod");
            anim.Play("Idle");
            AnimationBarContainer.gameObject.SetActive(false);
            StopCoroutine("animationBarGlowMethod");
        }
        else
            anim.Play("Right");

    }

    public void CanSwipeLeftAgain()
    {
        SwipeImages[0].gameObject.SetActive(true);
        CantSwipeLeft = false;
        SecondtLeft = true;
        float currentTime = CurrentTime(ClipNames[1]);
        ClipMaxTime[1] = SetAnimationCount(currentTime, ClipNames[1]);
        AnimationBarContainer.gameObject.SetActive(true);
        animationMaxTime = ClipMaxTime[1];
        animationName = ClipNames[1];

    }

    /// <summary>
    /// Same rule for the second left window: without a tap the swing resets, and with one the throw
    /// animation plays.
    /// </summary>
    public void ThrowOrIdle()
    {
        if (SecondtLeft)
        {
            StartCoroutine("RestartMethod");
            anim.Play("Idle");
            AnimationBarContainer.gameObject.SetActive(false);
            StopCoroutine("animationBarGlowMethod");
        }
        else
            anim.Play("Throw");

    }

    /// <summary>
    /// Vibrates, then after 2 s restores the first-swipe prompt and clears the power and every
    /// swing flag, so the next Tap starts over.
    /// </summary>
    IEnumerator RestartMethod()
    {
        Handheld.Vibrate();
        SwipeImages[1].gameObject.SetActive(false);
        yield return new WaitForSeconds(2);
        SwipeImages[0].gameObject.SetActive(true);

        animation_count = 0f;
        CantSwipeLeft = false;
        SecondtRight = false;
        SecondtLeft = false;
        FirstLeft = true;
    }

    /// <summary>
    /// Returns the length of the controller clip with this name, or 0 when none matches.
    /// </summary>
    float animation_Length(string ClipName)
    {
        float Length_Clip = 0;
        var tempController = anim.runtimeAnimatorController;
        for (var i = 0; i < tempController.animationClips.Length; i++)
        {
            if (tempController.animationClips[i].name == ClipName)
            {
                Length_Clip = tempController.animationClips[i].length;
                return Length_Clip;
            }

        }
        return Length_Clip;
    }

    /// <summary>
    /// Time left in the clip: a 1.0 s clip played for 0.4 s gives 0.6.
    /// </summary>
    float SetAnimationCount(float CurrentTime, string animationName)
    {
        float Length_Clip = animation_Length(animationName);
        return Length_Clip - CurrentTime;
    }

    float CurrentTime(string ClipName)
    {
        float Time = 0f;
        AnimatorStateInfo currentAnimatorStateInfo = anim.GetCurrentAnimatorStateInfo(0);
        AnimatorClipInfo[] myAnimatorClip = anim.GetCurrentAnimatorClipInfo(0);

        for (var i = 0; i < myAnimatorClip.Length; i++)
        {
            if (myAnimatorClip[i].clip.name == ClipName)
            {
                // normalizedTime counts completed loops in its integer part, so on a looping clip
                // this can exceed the clip length. A clip that is not in layer 0's current state
                // gives 0.
                Time = myAnimatorClip[i].clip.length * currentAnimatorStateInfo.normalizedTime;
                return Time;
            }

        }
        return Time;
    }

    void ThrowingStart()
    {
        // The bar shows the charged share of maxSpeed: 1.5 + 0.75 + 1.0 = 3.25 with maxSpeed 4.5
        // fills about 0.72.
        Bar.fillAmount = animation_count / maxSpeed;
        anim.speed = 0.1f;
        man.ThrowCamSet();
        ThrowStart = true;


        if (Tutorial)
            StartCoroutine("TutorialSecondMsg");
    }

    /// <summary>
    /// If the disk has not been thrown when this runs, the attempt is closed through man.complete
    /// without a launch.
    /// </summary>
    public void ThrowEnd()
    {
        if (!DiscusThrow)
        {
            anim.speed = 1;
            CanThrow = false;
            man.DisableAngleBar();
            man.complete(1, false, true, Name,0,false);
        }
    }
    #region Angle Selection
    void HandleAngleBarStart()
    {
        // iTween calls UpdateCharacterSpeed by name on each step, moving anim.speed from its
        // current value to 0.8 over one second.
        iTween.ValueTo(gameObject, iTween.Hash("from", anim.speed, "to", 0.8f, "onupdate", "UpdateCharacterSpeed", "onupdatetarget", gameObject, "time", 1f));
        StartCoroutine("AngleSelection");
        CanThrow = true;
    }


    void UpdateCharacterSpeed(float NewVal)
    {
        anim.speed = NewVal;
    }

    /// <summary>
    /// Each run moves angleSpeed 0.25 toward the current end, waits a frame and restarts itself by
    /// name until DiscusThrow is set. On the call that reaches 10, the second block also runs and
    /// returns it to 9.75. So angleSpeed stays between 0 and 9.75 and y_val between 0 and 98, since
    /// Mathf.Round takes 97.5 to the even 98. The marker's local y stays between -95 and 101.
    /// </summary>
    public  IEnumerator AngleSelection()
    {

        if (AngleCheck)
        {

            angleSpeed += 0.25f;
            if (angleSpeed >= 10f)
            {
                AngleCheck = false;
            }
        }

        if (!AngleCheck)
        {

            angleSpeed -= 0.25f;
            if (angleSpeed <= 0f)
            {
                angleSpeed = 0f;
                AngleCheck = true;
            }

        }

        y_val = Mathf.Round(angleSpeed * 10);
        NewTestAngle.localPosition = new Vector3(-15, y_val * 2 - 95, 0);
        AngleText.text = y_val.ToString();
        yield return new WaitForSeconds(0);
        if (!DiscusThrow)
        {
            StartCoroutine("AngleSelection");
        }


    }
    #endregion

    public void diskThrowCalling()
    {
        // DiscusThrow makes the launch one-shot and also stops AngleSelection's restarts and
        // ThrowEnd's fallback.
        if (!DiscusThrow)
        {
            AirTrail.gameObject.SetActive(true);
            DiscusThrow = true;
            man.DisableAngleBar();
            anim.speed = 1;
            throwDirection.y = transform.rotation.y;

            Disk.AddComponent<Rigidbody>();

            Debug.Log("(ANGLE) y_val: " + y_val);


            float angle = 0;
            Vector3 axis = Vector3.zero;


            transform.rotation.ToAngleAxis(out angle, out axis);

            Debug.Log("true");
            RaycastHit hit = new RaycastHit();
            Physics.Raycast(transform.position, faceDirection.transform.right, out hit, 1000.0f, ~ignoreLayer);
            // The velocity is dir * animation_count * 3, with y_val used as the rotation in
            // degrees.
            multiplier = 3f;
            if (hit.collider != null && hit.collider.name == "Restricted Direction Left")
            {
                dir = Quaternion.AngleAxis(y_val, Vector3.forward) * Vector3.back;
                Debug.Log("Restricted Direction Left");
                Debug.Log("Direction is " + dir);
                Disk.transform.parent = null;
                Disk.GetComponent<Rigidbody>().velocity = (dir * animation_count * multiplier);
                Debug.Log("velocity is " + Disk.GetComponent<Rigidbody>().velocity);
            }
            else if (hit.collider != null && hit.collider.name == "Restricted Direction Right")
            {
                Debug.Log("Restricted Direction Right");
                dir = Quaternion.AngleAxis(y_val, Vector3.forward) * Vector3.forward;
                Disk.transform.parent = null;
                Disk.GetComponent<Rigidbody>().velocity = (dir * animation_count * multiplier);
                Debug.Log("velocity is " + Disk.GetComponent<Rigidbody>().velocity);
            }
            else if (hit.collider != null && hit.collider.name == "Restricted Direction Back")
            {
                Debug.Log("Restricted Direction Back");
                dir = Quaternion.AngleAxis(y_val, Vector3.forward) * Vector3.right;
                Debug.Log("Direction is " + dir);
                Debug.Log("animation count is " + animation_count);
                Disk.transform.parent = null;
                Disk.GetComponent<Rigidbody>().velocity = (dir * animation_count * multiplier);
                Debug.Log("velocity is " + Disk.GetComponent<Rigidbody>().velocity);
            }
            else
            {
                // Fallback when no named collider is hit: with y_val 45, dir is about (-0.71,
                // 0.71, 0), and animation_count 3 gives a velocity of about (-6.4, 6.4, 0). Only
                // this branch switches to the disc camera.
                dir = Quaternion.AngleAxis(y_val, Vector3.back) * Vector3.left;
                Debug.Log("Direction is " + dir);
                Debug.Log("animation count is " + animation_count);
                Disk.transform.parent = null;
                Disk.GetComponent<Rigidbody>().velocity = (dir * animation_count * multiplier);
                Debug.Log("velocity is " + Disk.GetComponent<Rigidbody>().velocity);
                 man.DiscCamSet();
            }
        }
    }
}
