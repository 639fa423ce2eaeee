/*
 * Runs a two-step throw for the DiskHero on the same GameObject from FingerGestures touch events.
 * A first press records the touch point through SetClickPos. The release that follows, once
 * animation_count is above 0.5, opens angle selection: it sets CanSetAngle, shows AngleTimer and
 * sets SecondTime. After that, a second press throws, or Update throws once its three-second bar
 * fills; either way the call goes through ThrowDisk, which clears CanSetAngle and calls
 * diskThrowCalling. When Tutorial is 0, the press and the timer also wait for angleSelPause.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DiskInputHandler : MonoBehaviour
{
    public event Action CameraMoveEvent;

    public GameObject manager;
    /// <summary>
    /// Set once a release has opened angle selection. From then on presses no longer move the click
    /// position, and the next press can throw. Nothing in this class clears it.
    /// </summary>
    public bool SecondTime;
    public GameObject AngleTimer;
    public Image TimeBar;
    /// <summary>
    /// Seconds spent in angle selection, counted in Update. Both the bar and the automatic throw
    /// measure it against 3 seconds.
    /// </summary>
    public float timer;

    /// <summary>
    /// Handlers are added in OnEnable and removed here, so enabling the component again adds them
    /// again.
    /// </summary>
    void OnDisable()
    {
        FingerGestures.OnFingerDown -= HandleOnFingerDown;
        FingerGestures.OnFingerUp -= HandleOnFingerUp;
    }

    void OnEnable()
    {
        FingerGestures.OnFingerDown += HandleOnFingerDown;
        FingerGestures.OnFingerUp += HandleOnFingerUp;
    }


    void HandleOnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
        if (SecondTime == false)
        {
            // While angle selection is already open, a release has no effect.
            if (GetComponent<DiskHero>().CanSetAngle)
            {

            }
            else
            {
                if (!GetComponent<DiskHero>().DiscThrow)
                {
                    if (GetComponent<DiskHero>().GameStartCheck)
                    {
                        if (GetComponent<DiskHero>().animation_count > .5f)
                        {
                            if (!GetComponent<DiskHero>().ThrowhAuto)
                            {
                                // ThrowPause starts only when Tutorial is 0 and pauseThrow is
                                // clear, but angle selection opens in either case.
                                if (GetComponent<DiskHero>().Tutorial == 0)
                                {
                                    if (!GetComponent<DiskHero>().pauseThrow)
                                    {
                                        GetComponent<DiskHero>().StartCoroutine(GetComponent<DiskHero>().ThrowPause());
                                    }
                                }
                                SetAngle();
                                SecondTime = true;
                            }
                        }
                    }
                }
            }
        }
    }

    void HandleOnFingerDown(int fingerIndex, Vector2 fingerPos)
    {
        if (SecondTime == false)
        {
            if (GetComponent<DiskHero>().DiscThrow == false)
            {
                if (GetComponent<DiskHero>().GameStartCheck)
                {
                    GetComponent<DiskHero>().SetClickPos(fingerPos);
                }
            }
        }

        // This block runs independently of the one above. On the first press SecondTime is still
        // false, so this block is skipped. Once SecondTime is set, the block above is skipped
        // instead.
        if (GetComponent<DiskHero>().CanSetAngle)
        {
            if (SecondTime)
            {
                if (!GetComponent<DiskHero>().DiscThrow)
                {
                    if (GetComponent<DiskHero>().Tutorial == 0)
                    {
                        if (GetComponent<DiskHero>().angleSelPause)
                        {
                            ThrowDisk();
                        }
                    }
                    else
                    {
                        ThrowDisk();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clearing CanSetAngle first also stops Update from counting the timer or throwing a second
    /// time.
    /// </summary>
    public void ThrowDisk()
    {
        GetComponent<DiskHero>().CanSetAngle = false;
        AngleTimer.SetActive(false);
        GetComponent<DiskHero>().diskThrowCalling();
    }

    private void SetAngle()
    {
        GetComponent<DiskHero>().CanSetAngle = true;
        AngleTimer.SetActive(true);
    }

    void Update()
    {
        if (GetComponent<DiskHero>().CanSetAngle)
        {
            if (!GetComponent<DiskHero>().DiscThrow)
            {
                if (GetComponent<DiskHero>().Tutorial == 0)
                {
                    if (GetComponent<DiskHero>().angleSelPause)
                    {
                        // timer / 3 stays at or below 1 for the first three seconds. For example,
                        // after 1.5 s fillAmount is 0.5, and the first frame past 3 s throws
                        // instead.
                        if (timer / 3f <= 1)
                        {
                            timer += Time.deltaTime;
                            TimeBar.fillAmount = timer / 3f;
                        }
                        else
                        {
                            ThrowDisk();
                            AngleTimer.SetActive(false);
                        }
                    }
                }
                else
                {
                    if (timer / 3f <= 1)
                    {
                        timer += Time.deltaTime;
                        TimeBar.fillAmount = timer / 3f;
                    }
                    else
                    {
                        ThrowDisk();
                        AngleTimer.SetActive(false);
                    }
                }
            }
        }
    }
}
