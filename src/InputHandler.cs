/*
 * Turns finger gestures on the hero object into hudleHeroNew calls. A finger-down goes through
 * ClickEvent, and an upward drag triggers RunningBoost while swipeOn is set. Listeners are added
 * in Start and removed in OnDisable.
 */
using UnityEngine;


/// <summary>
/// Input handler to make a distinction between when a player is tapping or swiping
/// </summary>
public class InputHandler : MonoBehaviour
{
    /// Unbind the gesture event listeners when the component gets disabled
    void OnDisable()
    {
        FingerGestures.OnFingerDown -= HandleOnFingerDown;
        FingerGestures.OnFingerDragMove -= HandleOnFingerDragMove;
    }

    /// Bind the gesture event listeners
    void Start()
    {
        FingerGestures.OnFingerDown += HandleOnFingerDown;
        FingerGestures.OnFingerDragMove += HandleOnFingerDragMove;
    }

    void HandleOnFingerDown(int fingerIndex, Vector2 fingerPos)
    {

        ClickEvent(fingerPos, fingerIndex);


    }

    /// <summary>
    /// Checks run in order, and each earlier match returns, so one touch does one thing. It closes
    /// the tutorial prompt or skips team selection first. While the game runs, a touch on the right
    /// half taps (x above 540 on a 1080-wide screen) and the left half jumps, which the tutorial
    /// allows only once Firstime is false.
    /// </summary>
    public void ClickEvent(Vector2 Pos, int fingerNumber)
    {


        if (GetComponent<hudleHeroNew>().TutorialTapToContinue.gameObject.activeSelf)
        {
            StartCoroutine(GetComponent<hudleHeroNew>().CloseTutorial2());
            return;
        }

        if (GetComponent<hudleHeroNew>().man.TeamselectionCanvas.isActiveAndEnabled)
        {
            GetComponent<hudleHeroNew>().man.tapCheck = false;
            GetComponent<hudleHeroNew>().man.startGame();
            return;
        }
       
        if (!GetComponent<hudleHeroNew>().GameStop)
        {
            if (Pos.x > (Screen.width / 2))
            {

                GetComponent<hudleHeroNew>().Tap();

            }
            else if (GetComponent<hudleHeroNew>().Tutorial)
            {
                if (!GetComponent<hudleHeroNew>().Firstime)
                {
                    GetComponent<hudleHeroNew>().jumpHero(0);
                }

            }
            else
            {
                GetComponent<hudleHeroNew>().jumpHero(0);
            
            }

        }
    }

    void HandleOnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
    {
        // Only a drag step that moves more than 5 in y counts as a swipe.
        if (delta.y > 5 && GetComponent<hudleHeroNew>().swipeOn)
        {
            GetComponent<hudleHeroNew>().RunningBoost();
        }
    }
}
