/*
 * Routes each finger press from FingerGestures to the heroJavelinThrow component on the same
 * object. The checks run in priority order and each one returns, so one press does a single
 * action: close the tutorial, restart the game from the scoreboard or team screen, or act in play.
 * The handler is subscribed in Start and removed in OnDisable.
 */
using UnityEngine;

public class InputJT : MonoBehaviour
{
    void OnDisable()
    {
        FingerGestures.OnFingerDown -= HandleOnFingerDown;
    }

    // Use this for initialization
    void Start()
    {
        FingerGestures.OnFingerDown += HandleOnFingerDown;
    }

    void HandleOnFingerDown(int fingerIndex, Vector2 fingerPos)
    {
		if (this.GetComponent<heroJavelinThrow> ().TutorialTapToContinue.gameObject.activeSelf) {
			StartCoroutine (this.GetComponent<heroJavelinThrow> ().CloseTutorial2 ());
			return;
		}
	
		if (this.GetComponent<heroJavelinThrow> ().man.ScoreBoard.activeSelf) {
			this.GetComponent<heroJavelinThrow> ().man.startGame ();
			return;
		}

		if (this.GetComponent<heroJavelinThrow> ().man.SelectedTeamCanvas.isActiveAndEnabled) {
			this.GetComponent<heroJavelinThrow> ().man.startGame ();
			return;
		}



		// In play, outside slow motion a press calls Tap. In slow motion it throws only when
		// animation_count is above 0.2 and canThrow is set, and it clears SlowMo and CanSetAngle
		// before calling javThrow.
		if (this.GetComponent<heroJavelinThrow> ().man.gameStart) {
			if (!this.GetComponent<heroJavelinThrow> ().SlowMo) {
				this.GetComponent<heroJavelinThrow> ().Tap ();
			}
			else if (this.GetComponent<heroJavelinThrow> ().animation_count > 0.2 && this.GetComponent<heroJavelinThrow> ().SlowMo && this.GetComponent<heroJavelinThrow> ().canThrow) {
				this.GetComponent<heroJavelinThrow> ().SlowMo = false;
				this.GetComponent<heroJavelinThrow> ().CanSetAngle = false;
				this.GetComponent<heroJavelinThrow> ().javThrow ();
			}
		}

    }
}
