/*
 * Sends FingerGestures taps and swipes to the HeroWeightLifting and liftMenager components. Before
 * the game ends, a tap first closes the tutorial message, or else starts the game from the score
 * board or player-selected canvas. If neither applies, the tap falls through to the gameplay
 * checks. Once GameStart is set, the first tap calls FirstCall, and every tap is routed by screen
 * half. Handlers are added in Start and removed in OnDisable.
 */
using UnityEngine;

public class InputLiftingHero : MonoBehaviour {
	
	public GameObject Hero;
	public GameObject Man;
	public bool FirstTap;
	public bool Lifted;
	
	public void OnDisable()
		{
			// Unregister FingerDown event
			FingerGestures.OnFingerDown -= HandleOnFingerDown;
			FingerGestures.OnFingerSwipe -= HandleOnFingerSwipe;
			
		}
	
	
		void Start () {
			// Register to the FingerDown event
			FingerGestures.OnFingerDown += HandleOnFingerDown;
			FingerGestures.OnFingerSwipe += HandleOnFingerSwipe;
		}
		
		void HandleOnFingerSwipe (int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity )
		{
			// is the index up ?
			if (direction == FingerGestures.SwipeDirection.Up && !Lifted) {	
			// Lifted makes the swipe lift only once, and only while canPull is set and the swipe
			// prompt is visible.
			if (Hero.GetComponent<HeroWeightLifting> ().canPull && Hero.GetComponent<HeroWeightLifting>().SwipeUpObj.activeSelf) {
					Lifted = true;
					Hero.GetComponent<HeroWeightLifting> ().Lift ();
				}
			}
		}
		
		void HandleOnFingerDown(int fingerIndex, Vector2 fingerPos)
		{
			if (! Hero.GetComponent<HeroWeightLifting> ().GameEnd) {
						if (Hero.GetComponent<HeroWeightLifting> ().TutorialTapToContinue.gameObject.activeSelf) {
								StartCoroutine (Hero.GetComponent<HeroWeightLifting> ().CloseTutorialMsg ());
								return;
						}
						if (Man.GetComponent<liftMenager> ().ScoreBoard.activeSelf) {
								Man.GetComponent<liftMenager> ().startGame ();
								return;
						}
						if (Man.GetComponent<liftMenager> ().PlayerSelectedCanvas.isActiveAndEnabled) {
								Man.GetComponent<liftMenager> ().startGame ();
								return;
						}
				}
		
			if (Hero.GetComponent<HeroWeightLifting> ().GameStart) {
						// Taps are ignored while both pull flags are set and MustStay is false.
						if (Hero.GetComponent<HeroWeightLifting> ().LeftcanPull && Hero.GetComponent<HeroWeightLifting> ().RightcanPull &&
						! Hero.GetComponent<HeroWeightLifting> ().MustStay) {
								return;
						}
						if (! FirstTap) {
								Hero.GetComponent<HeroWeightLifting> ().FirstCall ();
								FirstTap = true;
								Debug.Log ("function called");
						}
			
						// Screen.width / 2 uses integer division, so a width of 1081 gives 540; a
						// tap exactly on that x calls neither method.
						if (fingerPos.x > (Screen.width / 2)) {
								Hero.GetComponent<HeroWeightLifting> ().LeftTap ();
				
						}
			
						if (fingerPos.x < (Screen.width / 2)) {
								Hero.GetComponent<HeroWeightLifting> ().RightTap ();
				
						}



				}
					
	}
}
