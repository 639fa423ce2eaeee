/*
 * Turns FingerGestures touch events into calls on the SwimmingHero on the same object. A
 * finger-down starts the game while the team-selection canvas shows. Otherwise it dismisses a
 * tutorial prompt, performs the dive on the first touch, and acts as Tap in the paddle area. After
 * the dive, strokes are downward swipes that must alternate sides. moveUp records which side is
 * due, so repeated swipes on one side add nothing. SwimmingHero writes playingAnim during turn
 * animations, and that blocks strokes here.
 */
using UnityEngine;

/// <summary>
/// for managing clicking inputs from user to modderate animation accordingly
/// </summary>
public class SwimmingInputHandler : MonoBehaviour
{
    /// <summary>
    /// Written by SwimmingHero.FixedUpdate while a turn animation plays.
    /// </summary>
    public bool playingAnim;
    /// <summary>
    /// When false, the next counted stroke must be a right-half swipe; when true, a left-half
    /// swipe. Each accepted swipe flips it.
    /// </summary>
    public bool moveUp;
    public bool moveDownCheck;
    /// <summary>
    /// Set on the first accepted touch. It freezes the power bar and unlocks swipes and side
    /// touches.
    /// </summary>
    public bool FirstJump;
    /// <summary>
    /// Counts repeated touches on one side. A run of them flips moveUp.
    /// </summary>
    public int counter;
    /// <summary>
    /// Set on every accepted stroke. AnimCall clears it unless TotalStop is set.
    /// </summary>
    public bool StopAnimation;
    public bool TotalStop;

    void OnDisable()
    {
        FingerGestures.OnFingerDown -= HandleOnFingerDown;
        FingerGestures.OnFingerSwipe -= HandleOnFingerSwipe;
    }
    /// <summary>
    /// Subscribing user touch input events, on each enable to match the unsubscribe in OnDisable
    /// </summary>
    void OnEnable()
    {
        // Lets separate fingers on the two halves of the screen register at the same time.
        Input.multiTouchEnabled = true;
        FingerGestures.OnFingerDown += HandleOnFingerDown;
        FingerGestures.OnFingerSwipe += HandleOnFingerSwipe;
    }

    /// <summary>
    /// Handling Finger Swipe input events to determine user distance for animation  
    /// </summary>
    /// <param name="fingerIndex"></param>
    /// <param name="startPos"></param>
    /// <param name="direction"></param>
    private void HandleOnFingerSwipe(int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {

        // Swipes only count while the manager is running, and in tutorial mode only after the
        // swimming message has been closed.
        if (!GetComponent<SwimmingHero>().man.gameStop)
        {
            if (GetComponent<SwimmingHero>().TutorialSecondMsg || !GetComponent<SwimmingHero>().Tutorial)
            {
                // A right-half down swipe after the dive counts only when moveUp is false. It is
                // ignored during turns and in the paddle area, where touches are used instead.
                if (startPos.x > Screen.width / 2 && !playingAnim && FirstJump && !GetComponent<SwimmingHero>().PadelArea)// to ensure that no other swipe should work before first jump is completed
                {
                    if (direction == FingerGestures.SwipeDirection.Down)
                    {

                        if (!moveUp)
                        {
                            if (!StopAnimation)
                            {
                                StopAnimation = true;
                            }
                            GetComponent<SwimmingHero>().Tap();
                            moveUp = true;
                            // The hint moves from SwipeUpObj[1] to SwipeUpObj[0]. It stays put
                            // once SwipeOff is set or while a tutorial prompt is waiting.
                            if (!GetComponent<SwimmingHero>().SwipeOff && !GetComponent<SwimmingHero>().TutorialTapToContinue.gameObject.activeSelf)
                            {

                                GetComponent<SwimmingHero>().SwipeUpObj[1].SetActive(false);
                                GetComponent<SwimmingHero>().SwipeUpObj[0].SetActive(true);
                            }
                        }
                    }
                }

                // The left-half stroke mirrors the right one: it needs moveUp true and sets it
                // back to false.
                if (startPos.x < Screen.width / 2 && !playingAnim && FirstJump && !GetComponent<SwimmingHero>().PadelArea)
                {
                    if (direction == FingerGestures.SwipeDirection.Down)
                    {

                        if (moveUp)
                        {
                            if (!StopAnimation)
                            {
                                StopAnimation = true;
                            }
                            GetComponent<SwimmingHero>().Tap();
                            moveUp = false;
                            if (!GetComponent<SwimmingHero>().SwipeOff && !GetComponent<SwimmingHero>().TutorialTapToContinue.gameObject.activeSelf)
                            {
                                GetComponent<SwimmingHero>().SwipeUpObj[0].SetActive(false);
                                GetComponent<SwimmingHero>().SwipeUpObj[1].SetActive(true);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handling finger Down input events to determine user interaction for animation and events  
    /// </summary>
    /// <param name="fingerIndex"></param>
    /// <param name="fingerPos"></param>
    private void HandleOnFingerDown(int fingerIndex, Vector2 fingerPos)
    {
        // While the team-selection canvas is active, any touch starts the game and does nothing
        // else.
        if (GetComponent<SwimmingHero>().man.SelectedTeamsCanvas.isActiveAndEnabled)
        {
            GetComponent<SwimmingHero>().man.startGame();
        }
        else
        {
            // A touch while the tap prompt shows closes the tutorial message. The same touch then
            // goes on through the checks below.
            if (GetComponent<SwimmingHero>().TutorialTapToContinue.gameObject.activeSelf)
            {
                StartCoroutine(GetComponent<SwimmingHero>().CloseTutorialMsg());
            }
            // if game is not paused then do this animation
            if (!GetComponent<SwimmingHero>().man.gameStop)
            {
                if (GetComponent<SwimmingHero>().PadelArea)  // check if player IS IN PADEL AREA
                {
                    GetComponent<SwimmingHero>().Tap();
                }
                else
                {
                    // The first touch is the dive, even before the whistle. In that case Tap
                    // reports it to the manager as a foul.
                    if (!FirstJump)
                    {
                        if (!GetComponent<SwimmingHero>().man.SelectedTeamsCanvas.isActiveAndEnabled)
                        {
                            FirstJump = true;
                            GetComponent<SwimmingHero>().TapImageEnd();
                            GetComponent<SwimmingHero>().Tap();
                            if (!GetComponent<SwimmingHero>().Tutorial)
                            {
                                GetComponent<SwimmingHero>().SwipeUpObj[1].SetActive(true);
                            }
                        }
                    }

                    // Touches, not swipes, can also flip the expected side. On the right with
                    // moveUp true, the third touch in a row sets moveUp to false. On the left with
                    // moveUp false, the sixth sets it to true. A touch on the other side resets
                    // the count to 0.
                    if (fingerPos.x > Screen.width / 2 && !playingAnim && FirstJump)
                    {
                        if (!moveUp)
                        {
                            counter = 0;
                        }
                        if (moveUp)
                        {
                            counter += 1;
                            if (counter > 2) // to ensure stabaled backword movement after certain taps
                            {
                                counter = 0;
                                moveUp = false;
                            }
                        }
                    }
                    else if (fingerPos.x < Screen.width / 2 && !playingAnim && FirstJump)
                    {
                        if (moveUp) // for left side taps 
                        {
                            counter = 0;
                        }
                        if (!moveUp)
                        {
                            counter += 1;
                            if (counter > 5)
                            {
                                counter = 0;
                                moveUp = true;
                            }
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Calling animation to stop on finger swipe 
    /// </summary>
    public void AnimCall()
    {
        // TotalStop keeps StopAnimation set permanently.
        if (!TotalStop)
        {
            StopAnimation = false;
        }
    }

}
