/*
 * Maps FingerGestures presses and swipes onto the DiskHeroNew on the same GameObject and onto the
 * manager it exposes as man. A press first dismisses whichever overlay is up, checking in this
 * order: tutorial message, player selection canvas, scoreboard. If no tutorial message was
 * showing, the same press also calls diskThrowCalling when CanThrow is set. A left swipe calls Tap
 * only while the game is not stopped, CantSwipeLeft is clear and FirstLeft or SecondtLeft is set;
 * a right swipe calls Tap when SecondtRight is set.
 */
using UnityEngine;

public class DiskInputHandlerNew : MonoBehaviour
{

    void OnEnable()
    {
        FingerGestures.OnFingerDown += HandleOnFingerDown;
        FingerGestures.OnSwipe += HandleOnSwipe;
    }

    void OnDisable()
    {
        FingerGestures.OnFingerDown -= HandleOnFingerDown;
        FingerGestures.OnSwipe -= HandleOnSwipe;
    }


    void HandleOnFingerDown(int fingerIndex, Vector2 fingerPos)
    {
        // A press that closes the tutorial message does nothing else, but closing either canvas
        // still lets the same press throw.
        if (GetComponent<DiskHeroNew>().TutorialTapToContinue.gameObject.activeSelf)
        {
            StartCoroutine(GetComponent<DiskHeroNew>().CloseTutorialMsg());
        }
        else
        {
            if (GetComponent<DiskHeroNew>().man.PlayerSelectedCanvas.isActiveAndEnabled)
            {
                GetComponent<DiskHeroNew>().man.TeamSelectedCanvasClose();
            }
            else
            {
                if (GetComponent<DiskHeroNew>().man.ScoreBoard.activeSelf)
                {
                    GetComponent<DiskHeroNew>().man.ScoreBoardEndShowing();
                }
            }
            if (GetComponent<DiskHeroNew>().CanThrow)
            {
                GetComponent<DiskHeroNew>().diskThrowCalling();
            }
        }
    }

    void HandleOnSwipe(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {
        bool isGameStop = GetComponent<DiskHeroNew>().man.gameStop;
        bool IfSecondTimeRight = GetComponent<DiskHeroNew>().SecondtRight;
        bool IfFirstTimeLeft = GetComponent<DiskHeroNew>().FirstLeft;
        bool IfSecondTimeLeft = GetComponent<DiskHeroNew>().SecondtLeft;
        bool CantSwipeLeft = GetComponent<DiskHeroNew>().CantSwipeLeft;

        if (direction == FingerGestures.SwipeDirection.Left && !isGameStop)
        {
            if (!CantSwipeLeft && (IfFirstTimeLeft || IfSecondTimeLeft))
            {
                GetComponent<DiskHeroNew>().Tap();
            }
        }

        if (direction == FingerGestures.SwipeDirection.Right && IfSecondTimeRight)
        {
            GetComponent<DiskHeroNew>().Tap();
        }
    }
}
