/*
 * Routes finger-down events from FingerGestures for the long jump: it subscribes in Start and
 * unsubscribes in OnDisable. A press first dismisses an open tutorial or starts the game from the
 * scoreboard or the player-selected screen. Otherwise it feeds the run-up taps, or triggers the
 * jump during slow motion.
 */
using UnityEngine;

public class InputLongJump : MonoBehaviour {

	
	private Animator anim;
	private bool jumpCalled;
	public GameObject Hero;
	public Vector2 StartPos, EndPos;
	void OnDisable()
	{	
		FingerGestures.OnFingerDown -= HandleOnFingerDown;
	}
	void Start () {

		if (MultiplayerController.Instance.multiCheck) {
			// The hero object is looked up by name, which depends on whether the game is
			// multiplayer.
			Hero = GameObject.Find ("HeroMulti");
		} else {
			Hero = GameObject.Find ("HeroSingle");

		}

		anim = Hero.GetComponent<Animator> ();
		
		FingerGestures.OnFingerDown += HandleOnFingerDown;
	
	}

	void HandleOnFingerDown(int fingerIndex, Vector2 fingerPos){

		if (Hero.GetComponent<HeroLongJumpScript>().TutorialTapToContinue.gameObject.activeSelf) {

			StartCoroutine (Hero.GetComponent<HeroLongJumpScript> ().CloseTutorial2 ());

			return;
		}

		if (GetComponent<LongJumpManager>().ScoreBoard.activeSelf) {

			GetComponent<LongJumpManager> ().startGame ();

			return;
		}

		if (GetComponent<LongJumpManager> ().PlayerSelectedCanvas.isActiveAndEnabled) {

			GetComponent<LongJumpManager> ().startGame ();

			return;

		}

		if (!Hero.GetComponent<HeroLongJumpScript> ().GameStop) {
				Hero.GetComponent<HeroLongJumpScript> ().SetClickPos (fingerPos);

				StartPos = fingerPos;

				// Outside slow motion a press counts as a run-up tap. In slow motion, with power
				// built up, it jumps and restores normal time.
				if (!Hero.GetComponent<HeroLongJumpScript> ().SlowMo && GetComponent<LongJumpManager> ().gameStart) {

					Hero.GetComponent<HeroLongJumpScript>().Tap ();
				
				} else if (Hero.GetComponent<HeroLongJumpScript>().animation_count > 0 && !jumpCalled && Hero.GetComponent<HeroLongJumpScript>().SlowMo && Hero.GetComponent<HeroLongJumpScript>().canJump &&  GetComponent<LongJumpManager>().gameStart) {

					Hero.GetComponent<HeroLongJumpScript> ().jumpHero ();

					Hero.GetComponent<HeroLongJumpScript> ().CanSetAngle = false;

					Hero.GetComponent<HeroLongJumpScript> ().SlowMo = false;

					Hero.GetComponent<HeroLongJumpScript> ().JumpCam = true;

					Time.timeScale = 1f;
				}
			}
	}

}
