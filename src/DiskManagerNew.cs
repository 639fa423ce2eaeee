/*
 * Runs one discus round from intro to results: Start picks an intro (tutorial message, a team
 * canvas, or a replay of earlier turns), and each intro ends in a camera move that starts a
 * two-image countdown and raises GameStart. ThrowCamSet, RemoveBarsAddAngle and DiscCamSet then
 * show the speed bar, slide in the angle bar (raising AngleBarStart) and follow the disc until
 * HitGround is set. complete scores the throw into GameDirector.instance.HeroTurnInfo and advances
 * Turn, then either reloads the scene for the next throw or, after the third, builds p_info from
 * the hero's best and three random rivals, sorts it and fills the end canvas. Practice mode
 * instead compares the distance with ChallengeTime and shows a stamina popup, and the tutorial
 * restarts on a foul or completes on a fair throw. Many steps are chained by tween callbacks and
 * coroutines named by string, so those method names must stay in step with the strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms.GameCenter;
using GameAnalyticsSDK;

using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.Analytics;

using UnityEngine.UI;
using UnityEngine.SceneManagement;

using UnityEngine.SocialPlatforms.Impl;
public class DiskManagerNew : MonoBehaviour
{
	public Canvas EndCanvas;
	public Canvas PlayerSelectedCanvas;
	public Canvas PauseCanvas;
	public Canvas LoadingCanvas;
	public Canvas Practice;

	public Text[] Names, Scores;
	public GameObject[] endMenuScoreImages;

	public GameObject PausePlateForm;
	public Transform[] PauseTransforms;
	public Camera MainCam;
	public Transform[] CamTransforms;
	public bool Tutorial;
	public Canvas TutorialCanvas;
	public Image TutorialCompleteImage;
	public Button ContinueTutorial;
	public Canvas TutorialCompleteCanvas;
	public bool HitGround;
	public GameObject crowd;
	public GameObject[] Sounds;

	// First Bar
	public Image BarContainer;
	public Sprite[] gameStartImages;
	public GameObject gameImage;
	public Image AngleBarContainer;
	public Transform[] AngleBarTransforms;
	public Text[] HeroTurnScors;
	public GameObject ScoreBoard;
	public GameObject[] MarkFlags;
	public GameObject DiscPosition;
	public GameObject FoulRafree;
	public Text PracticeHeading;
	public Image PracticeStaminaImage;
	public GameObject Timer;

	public Button[] PracticeMenuButtons;
	 
	public event Action GameStart;
	public event Action AngleBarStart;
	/// <summary>
	/// Stays true until GameStarting runs at the end of the countdown.
	/// </summary>
	public bool gameStop=true;

	/// <summary>
	/// Next free index into p_info; GetHeroScores and SetScores each fill one slot and advance it.
	/// </summary>
	private int scoreCount;
	float[] tempArray;
	
	static System.Action<bool> uy;
	/// <summary>
	/// Result table for the end screen: the hero plus three rivals, filled and sorted by
	/// GameComplete.
	/// </summary>
	ScoreModel[] p_info = new ScoreModel[4];

	void Awake()
	{
		// Time.timeScale is global and survives scene loads, so a load made while pause had it at
		// 0 would otherwise start frozen.
		Time.timeScale = 1.0f;	
	}

    void Start ()
    {
		
		Tutorial = GetComponent<MainGameController>().TutorialCheck ();
		gameObject.GetComponent<MainGameController> ().CanTapEvent += HandleCanTapEvent;
		gameStop = true;

		// In practice with Turn 0 no intro coroutine starts, so the camera only moves when
		// CanTapEvent fires.
		if (Tutorial == false) 
		{
			if (GameDirector.instance.Practice == false) 
			{
				if(GameDirector.instance.Turn <= 0)
				{
					// Started by name so TeamSelectedCanvasClose can stop it by the same string
					// before it calls CamMoveToStartPosition itself.
					StartCoroutine ("TeamSelectedCanvas");
				} 
				else
				{
					// Turn above 0 means this scene was reloaded after an earlier throw, so the
					// earlier results are replayed first.
					StartCoroutine ("ScoreBoardStartShowing");	
				}

			} 
			else 
			{
				crowd.SetActive (false);
				if (GameDirector.instance.Turn <= 0) 
				{
				} 
				else 
				{
					StartCoroutine ("ScoreBoardStartShowing");	
				}
			}
		} 
		else 
		{
			TutorialMassageShow ();
		}
    }

	private void CamMoveToStartPosition()
	{
		// Four-second eased move; when it finishes, StartTheGame begins the countdown, so every
		// path into this method leads to a new countdown.
		LeanTween.move (MainCam.gameObject, CamTransforms[1], 4.0f).setEase(LeanTweenType.easeOutQuart).setOnComplete (StartTheGame);
	}

	public void ThrowCamSet()
	{
		LeanTween.move (MainCam.gameObject, CamTransforms[2],1.0f).setEase(LeanTweenType.easeOutQuart);
		// The rotation takes 2 s while the move takes 1 s, so the camera keeps turning after it
		// arrives.
		LeanTween.rotate (MainCam.gameObject, CamTransforms[2].transform.eulerAngles,2f).setEase(LeanTweenType.easeOutQuart);
		// set Speed Bar
		BarContainer.gameObject.SetActive (true);
		LeanTween.scale (BarContainer.gameObject, Vector3.one, 0.5f).setEase (LeanTweenType.easeOutBounce);
		// Set image
		resetGameImage();
		// gameStartImages is used by index: 0 and 1 are the countdown, 2 the foul banner, 3 the
		// throw prompt and 4 the new-record banner.
		gameImage.GetComponent<Image>().overrideSprite =  gameStartImages[3];
		gameImage.SetActive(true);
		LeanTween.scale(gameImage,Vector3.one,0.5f).setEase(LeanTweenType.easeOutBounce);
		// iTween feeds alphaUpdateGameImage values from the current alpha down to 0 over 0.4 s
		// after a 1 s delay, then calls RemoveBarsAddAngle by name on this object.
		iTween.ValueTo( gameImage.gameObject, iTween.Hash("from", gameImage.GetComponent<Image>().color.a, "to", 0f, "onupdate", "alphaUpdateGameImage", "onupdatetarget", this.gameObject, "time",0.4f , "delay", 1.0f, "oncomplete" , "RemoveBarsAddAngle" , "oncompletetarget" , this.gameObject  ));

	}
	public void DiscCamSet()
	{

		MainCam.gameObject.transform.rotation = CamTransforms [3].transform.rotation;
			// Snaps the camera 8 units above the disc at the fixed z of CamTransforms[3] before
			// FollowCam takes over each frame.
			MainCam.gameObject.transform.position = new Vector3 (DiscPosition.transform.position.x, DiscPosition.transform.position.y + 8f, CamTransforms [3].transform.position.z);
		StartCoroutine ("FollowCam");
	}

	IEnumerator FollowCam()
	{
		// A zero-second wait still yields until the next frame, so each pass moves the camera once
		// per frame.
		yield return new WaitForSeconds (0.0f);
		// Height is clamped: a disc at y 3 puts the camera at 6.7, one at y 40 puts it at 30.
		MainCam.gameObject.transform.position = new Vector3(DiscPosition.transform.position.x, Mathf.Clamp(DiscPosition.transform.position.y, 6.7f, 30f) ,CamTransforms[3].transform.position.z);

		if (HitGround == false) 
		{
			// Starts a fresh copy of itself rather than looping, so following ends on the first
			// frame after HitGround becomes true.
			StartCoroutine ("FollowCam");
		}
	}


	private void RemoveBarsAddAngle()
	{
		BarContainer.gameObject.SetActive (false);
		gameImage.SetActive (false);
		resetGameImage ();
		// AngleBarTransforms[1] is the on-screen slot and [0] the hidden one that DisableAngleBar
		// returns to.
		LeanTween.move (AngleBarContainer.gameObject, AngleBarTransforms [1].transform.position, 0.5f).setEase (LeanTweenType.easeInOutExpo);
		if (Tutorial == false) 
		{
			// Invoking an event with no subscribers throws, so outside the tutorial something must
			// subscribe to AngleBarStart before a throw.
			AngleBarStart ();
		}
	}

	public void DisableAngleBar()
	{
		LeanTween.move (AngleBarContainer.gameObject, AngleBarTransforms [0].transform.position, 0.5f).setEase (LeanTweenType.easeInOutExpo);
	}

	public void TeamSelectedCanvasClose()
	{
		// Stops the timed version so the camera move is not started a second time when its three
		// seconds run out.
		StopCoroutine ("TeamSelectedCanvas");
		PlayerSelectedCanvas.gameObject.SetActive (false);
		CamMoveToStartPosition ();
	}
	public void TutorialMassageShow()
	{
		TutorialCanvas.enabled = true;
	}
	public IEnumerator TeamSelectedCanvas()
	{
		PlayerSelectedCanvas.enabled = true;
		yield return new WaitForSeconds (3f);
		PlayerSelectedCanvas.enabled = false;
		CamMoveToStartPosition ();
	}
	public IEnumerator ScoreBoardStartShowing()
	{
		// Rewrites the labels and flags for every stored turn, as the UI objects are rebuilt on
		// each scene load.
		for (int i = 0; i < GameDirector.instance.Turn; i++) 
		{
			HeroTurnScors [i].text = (GameDirector.instance.HeroTurnInfo [i].PlayerScore).ToString ();
			// A nonzero test: fouls are stored with flag position 0, so they get no flag.
			if (GameDirector.instance.HeroTurnInfo [i].FlagPosition > 0 || GameDirector.instance.HeroTurnInfo [i].FlagPosition < 0) 
			{
				MarkFlags[i].transform.position = new Vector3(GameDirector.instance.HeroTurnInfo[i].FlagPosition, MarkFlags[i].transform.position.y, MarkFlags[i].transform.position.z);
				MarkFlags [i].SetActive (true);
			}
		}

		ScoreBoard.SetActive (true);
		yield return new WaitForSeconds (3f);
		ScoreBoard.SetActive (false);
		CamMoveToStartPosition ();
	}

	public void ScoreBoardEndShowing()
	{
		// Stopping the timed coroutine keeps it from calling CamMoveToStartPosition again after
		// this early close.
		StopCoroutine ("ScoreBoardStartShowing");

		ScoreBoard.SetActive (false);
		CamMoveToStartPosition ();
	}

	public void TutorialMassageEnd()
	{
		TutorialCanvas.enabled = false;
		CamMoveToStartPosition ();
	}
	private void HandleCanTapEvent()
	{
		CamMoveToStartPosition ();
	}

	private void StartTheGame()
	{
		StartCoroutine ("raceStart");
	}

	private IEnumerator raceStart()
	{
		// Waits one frame before the countdown images begin.
		yield return new WaitForSeconds (0.0f);
		// Set Image
		gameImage.transform.localScale = Vector3.zero;
		gameImage.GetComponent<Image>().overrideSprite =  gameStartImages[0];
		gameImage.SetActive (true);
		LeanTween.scale(gameImage,Vector3.one,0.5f).setEase(LeanTweenType.easeOutBounce);
		iTween.ValueTo( gameImage.gameObject, iTween.Hash("from", gameImage.GetComponent<Image>().color.a, "to", 0f, "onupdate", "alphaUpdateGameImage", "onupdatetarget", this.gameObject, "time",0.4f , "delay", 1.0f ));

		// The first image pops in and fades out 1.4 s later, so two seconds leaves it gone before
		// the second image replaces it.
		yield return new WaitForSeconds (2f);
		gameImage.SetActive (false);
		resetGameImage ();
		gameImage.GetComponent<Image>().overrideSprite =  gameStartImages[1];
		gameImage.SetActive(true);
		LeanTween.scale(gameImage,Vector3.one,0.5f).setEase(LeanTweenType.easeOutBounce);
		// Only the second image's fade calls GameStarting, so play begins about 3.4 s after the
		// countdown starts.
		iTween.ValueTo( gameImage.gameObject, iTween.Hash("from", gameImage.GetComponent<Image>().color.a, "to", 0f, "onupdate", "alphaUpdateGameImage", "onupdatetarget", this.gameObject, "time",0.4f , "delay", 1.0f , "oncomplete" , "GameStarting" , "oncompletetarget" , this.gameObject  ));

	}

	private void GameStarting()
	{
		// Raises GameStart before clearing gameStop; with no subscribers the invoke throws and
		// gameStop stays true.
		GameStart ();
		gameStop = false;
	}
	private void alphaUpdateGameImage (float newAlpha) {
		// Red, green and blue come from TutorialCompleteImage; only the alpha comes from the
		// tween.
		gameImage.GetComponent<Image>().color = new Color(TutorialCompleteImage.color.r, TutorialCompleteImage.color.g, TutorialCompleteImage.color.b, newAlpha);
	}
	private void alphaUpdateBarContainer (float newAlpha) {
		BarContainer.color = new Color(BarContainer.color.r, BarContainer.color.g, BarContainer.color.b, newAlpha);
	}

	private void resetGameImage()
	{
		gameImage.SetActive(false);
		// Scale zero makes the next LeanTween.scale pop the image from nothing to full size.
		gameImage.transform.localScale = Vector3.zero;
		// Restores full alpha after a fade, taking the colour from TutorialCompleteImage as
		// alphaUpdateGameImage does.
		gameImage.GetComponent<Image>().color = new Color(TutorialCompleteImage.color.r, TutorialCompleteImage.color.g, TutorialCompleteImage.color.b,1);
	}


	public void pause()
	{
		GameAnalytics.NewDesignEvent ("GUI:Discuss:Pause",1f);
		// Scaled time stops here, so the pause tweens use setIgnoreTimeScale or they would never
		// move.
		Time.timeScale = 0.0f;
		PauseCanvas.enabled = true;
		// PauseTransforms holds the panel's rest position [0], shown position [1] and exit
		// position [2].
		LeanTween.move (PausePlateForm, PauseTransforms [1].position, 0.5f).setIgnoreTimeScale(true);
	}
	public void pauseClose()
	{
		GameAnalytics.NewDesignEvent ("GUI:Discuss:PauseClose",1f);
		// timeScale stays 0 until RestPause runs when this slide-out finishes.
		LeanTween.move (PausePlateForm, PauseTransforms [2].position, 0.5f).setIgnoreTimeScale(true).setOnComplete(RestPause);
	}

	private void RestPause()
	{
		PauseCanvas.enabled = false;
		Time.timeScale = 1.0f;
		// Returns the panel to its start so the next pause slides in from the same place.
		LeanTween.move (PausePlateForm, PauseTransforms [0].position, 0.5f).setIgnoreTimeScale(true);
	}

	public void NewRecord()
	{
		gameImage.transform.localScale = Vector3.zero;
		gameImage.GetComponent<Image>().overrideSprite =  gameStartImages[4];
		gameImage.SetActive (true);
		LeanTween.scale(gameImage,Vector3.one,0.5f).setEase(LeanTweenType.easeOutBounce);
		iTween.ValueTo( gameImage.gameObject, iTween.Hash("from", gameImage.GetComponent<Image>().color.a, "to", 0f, "onupdate", "alphaUpdateGameImage", "onupdatetarget", this.gameObject, "time",0.4f , "delay", 1.0f ));
	}

	public void complete(int id, bool win, bool foul, string Name, float DistanceCoverd, bool winCheck)
	{
		
		// In the tutorial a fair throw completes it and a foul replays it; no turn is stored
		// either way.
		if (Tutorial == true) 
		{
			if (foul == false) 
			{
				StartCoroutine ("TutorialComplete");
			} 
			else 
			{
				StartCoroutine ("RestartTutorial");
			}
		} 
		else 
		{
			if (GameDirector.instance.Practice == false) 
			{
                // Only a fair throw longer than ScoreOfTheDay replaces the daily record.
                if (Tutorial == false && foul == false && DistanceCoverd > GetComponent<MainGameController> ().ScoreOfTheDay) 
                {
                    NewRecord();
					gameObject.GetComponent<MainGameController> ().ChangeDailyScore (DistanceCoverd,"Meter",Name);
					GameDirector.instance.SaveGameDailyScore();
                }
				
                if (foul == true) 
                {
                    FoulRafree.GetComponent<Animator>().Play("Whistle");

					gameImage.GetComponent<Image>().overrideSprite =  gameStartImages[2];
					gameImage.SetActive (true);
					LeanTween.scale(gameImage,Vector3.one,0.5f).setEase(LeanTweenType.easeOutBounce);
					iTween.ValueTo( gameImage.gameObject, iTween.Hash("from", gameImage.GetComponent<Image>().color.a, "to", 0f, "onupdate", "alphaUpdateGameImage", "onupdatetarget", this.gameObject, "time",0.4f , "delay", 1.0f , "oncompletetarget" , this.gameObject , "oncomplete" , "resetGameImage" ));
					GameAnalytics.NewDesignEvent ("GUI:Discuss:Foul",1f);
                }	
                
				
				
				// The distance is rounded to two places for display and storage, so 52.347 becomes
				// 52.35.
				double tempD = DistanceCoverd;
				for (int i = 0; i < GameDirector.instance.Turn; i++) 
				{
					HeroTurnScors [i].text = (GameDirector.instance.HeroTurnInfo [i].PlayerScore).ToString ();
					if (GameDirector.instance.HeroTurnInfo [i].FlagPosition > 0 || GameDirector.instance.HeroTurnInfo [i].FlagPosition < 0) 
					{
						MarkFlags[i].transform.position = new Vector3(GameDirector.instance.HeroTurnInfo[i].FlagPosition, MarkFlags[i].transform.position.y, MarkFlags[i].transform.position.z);
						MarkFlags [i].SetActive (true);
					}
				}
				// Shows the current throw in the slot for this turn before it is stored; Turn
				// reaches 2, so HeroTurnScors needs at least three labels.
				HeroTurnScors[GameDirector.instance.Turn].text =  Math.Round (tempD, 2).ToString ();
				StartCoroutine ("CallingScoreBoared");
				// Turns 0 and 1 reload the scene for another throw, and turn 2 ends the match
				// after three throws. The coroutines only read state after their delays, when the
				// entry below is already stored and Turn advanced.
				if (GameDirector.instance.Turn < 2) 
				{
					StartCoroutine ("ResetingGame");
					Debug.Log ("turn count " + GameDirector.instance.Turn);

				} 
				else 
				{
					StartCoroutine ("GameComplete");
				}
				if (foul == true) 
				{
					// A foul keeps its distance as the score but stores flag position 0, so no
					// flag marks it on later boards; the hero is always stored with player id 1.
					GameDirector.instance.HeroTurnInfo [GameDirector.instance.Turn] = new ScoreModel (GameDirector.instance.gameSelectionManager.GetNextGame ().id, 1, Name, Math.Round (tempD, 2),0);
				} 
				else 
				{
					GameDirector.instance.HeroTurnInfo [GameDirector.instance.Turn] = new ScoreModel (GameDirector.instance.gameSelectionManager.GetNextGame ().id, 1, Name, Math.Round (tempD, 2),DiscPosition.transform.position.x);
				}
				// The reloaded scene reads this count in Start to replay the score board rather
				// than the team canvas.
				GameDirector.instance.Turn = GameDirector.instance.Turn + 1;
			} 
			else 
			{
				float ChallengeTime = GetComponent<MainGameController> ().ChallengeTime;

				// A throw below ChallengeTime counts as a normal turn; reaching it wins straight
				// away. With ChallengeTime 50, 48.2 is stored as a turn and 50 wins.
				if (DistanceCoverd < ChallengeTime) 
				{
					if (foul == true) 
					{
						FoulRafree.GetComponent<Animator>().Play("Whistle");

						gameImage.GetComponent<Image>().overrideSprite =  gameStartImages[2];
						gameImage.SetActive (true);
						LeanTween.scale(gameImage,Vector3.one,0.5f).setEase(LeanTweenType.easeOutBounce);
						iTween.ValueTo( gameImage.gameObject, iTween.Hash("from", gameImage.GetComponent<Image>().color.a, "to", 0f, "onupdate", "alphaUpdateGameImage", "onupdatetarget", this.gameObject, "time",0.4f , "delay", 1.0f , "oncompletetarget" , this.gameObject , "oncomplete" , "resetGameImage" ));
						GameAnalytics.NewDesignEvent ("GUI:Discuss:foul",1f);

					}	
					double tempD = DistanceCoverd;
					for (int i = 0; i < GameDirector.instance.Turn; i++) 
					{
						HeroTurnScors [i].text = (GameDirector.instance.HeroTurnInfo [i].PlayerScore).ToString ();
						if (GameDirector.instance.HeroTurnInfo [i].FlagPosition > 0 || GameDirector.instance.HeroTurnInfo [i].FlagPosition < 0) 
						{
							MarkFlags[i].transform.position = new Vector3(GameDirector.instance.HeroTurnInfo[i].FlagPosition, MarkFlags[i].transform.position.y, MarkFlags[i].transform.position.z);
							MarkFlags [i].SetActive (true);
						}
					}
					HeroTurnScors[GameDirector.instance.Turn].text =  Math.Round (tempD, 2).ToString ();
					StartCoroutine ("CallingScoreBoared");	
					if (GameDirector.instance.Turn < 2) 
					{
						StartCoroutine ("ResetingGame");
						Debug.Log ("turn count " + GameDirector.instance.Turn);

					} 
					else 
					{
						// The third practice throw below the target ends in LosePractice rather
						// than the results screen.
						StartCoroutine ("LosePractice");

					}
					if (foul == true) 
					{
						GameDirector.instance.HeroTurnInfo [GameDirector.instance.Turn] = new ScoreModel (GameDirector.instance.gameSelectionManager.GetNextGame ().id, 1, Name, Math.Round (tempD, 2),0 );
					} 
					else 
					{
						GameDirector.instance.HeroTurnInfo [GameDirector.instance.Turn] = new ScoreModel (GameDirector.instance.gameSelectionManager.GetNextGame ().id, 1, Name, Math.Round (tempD, 2),DiscPosition.transform.position.x );
					}
					GameDirector.instance.Turn = GameDirector.instance.Turn + 1;
				} 
				else 
				{
					// A win stores no turn and does not advance Turn.
					StartCoroutine ("WinPractice");

				}
			}
		}
	}
	private IEnumerator CallingScoreBoared()
	{
		// The board shows two seconds after the throw, while the result banners play.
		yield return new WaitForSeconds (2f);

		ScoreBoard.SetActive (true);
	}

	public IEnumerator TutorialComplete()
	{
		// The continue button stays disabled until CompleteTutorial has run.
		ContinueTutorial.enabled = false;
		yield return new WaitForSeconds (2f);
		GetComponent<MainGameController>().CompleteTutorial ();
		ContinueTutorial.enabled = true;
		TutorialCompleteCanvas.enabled = true;
		TutorialCompleteImage.gameObject.SetActive (true);
		LeanTween.scale (TutorialCompleteImage.gameObject, Vector3.one, 0.5f).setEase (LeanTweenType.easeOutBounce).setIgnoreTimeScale (true);
		yield return new WaitForSeconds (2f);
		// Fades through alphaUpdate, which changes only TutorialCompleteImage's alpha.
		iTween.ValueTo( TutorialCompleteImage.gameObject, iTween.Hash("from", TutorialCompleteImage.color.a, "to", 0f, "onupdate", "alphaUpdate", "onupdatetarget", this.gameObject, "time",0.4f ));
		yield return new WaitForSeconds (1f);
		TutorialCompleteImage.gameObject.SetActive (false);
		// The image is hidden a second after the 0.4 s fade starts, and the restart follows half a
		// second later.
		StartCoroutine ("RestartGame");
	}
		
	private void alphaUpdate (float newAlpha) {
		TutorialCompleteImage.color = new Color(TutorialCompleteImage.color.r, TutorialCompleteImage.color.g, TutorialCompleteImage.color.b, newAlpha);
	} 
	//--------------------------Reset-------------------------------
	public void StartResetCoroutine()
	{
		StartCoroutine ("RestartGame");
	}
	private IEnumerator RestartGame()
	{
		yield return new WaitForSeconds (0.5f);
		// Delegates the real reset to MainGameController.restart after half a second.
		gameObject.GetComponent<MainGameController> ().restart ();
	}

	private IEnumerator RestartTutorial()
	{
		gameImage.GetComponent<Image>().overrideSprite =  gameStartImages[2];
		gameImage.SetActive (true);
		LeanTween.scale(gameImage,Vector3.one,0.5f).setEase(LeanTweenType.easeOutBounce);
		iTween.ValueTo( gameImage.gameObject, iTween.Hash("from", gameImage.GetComponent<Image>().color.a, "to", 0f, "onupdate", "alphaUpdateGameImage", "onupdatetarget", this.gameObject, "time",0.4f , "delay", 1.0f  ));

		yield return new WaitForSeconds (2f);
		// resetGameImage already hides the image; the SetActive call after it has no further
		// effect.
		resetGameImage ();
		gameImage.SetActive (false);
		gameObject.GetComponent<MainGameController> ().restart ();
	}
		
	private void LevelUpCelebration()
	{
		// The sprite is loaded by path from a Resources folder, so the asset must stay at that
		// path.
		gameImage.GetComponent<Image>().overrideSprite =   (Sprite)Resources.Load("NewGameUI/Counting/Levelup", typeof(Sprite));
		gameImage.SetActive (true);
		LeanTween.scale(gameImage,Vector3.one,0.5f).setEase(LeanTweenType.easeOutBounce);
		gameObject.GetComponent<MainGameController> ().LevelUp ();

	}
	private void CelebrationEnd()
	{
		gameImage.SetActive (false);
	}
	// for Practise
	public IEnumerator LosePractice()
	{
		// PracticeMenuButtons shows [0] after a loss and [1] and [2] after a win.
		PracticeMenuButtons [0].gameObject.SetActive (true);
		PracticeMenuButtons [1].gameObject.SetActive (false);
		PracticeMenuButtons [2].gameObject.SetActive (false);
		yield return new WaitForSeconds (0.0f);
		PracticeHeading.text = "Failed to increase Stamina!";
		PracticeStaminaImage.overrideSprite = (Sprite)Resources.Load("NewGameUI/Practice/NotIncrease", typeof(Sprite));
		StartCoroutine ("PracticePopUpshow");
	}
	public IEnumerator WinPractice()
	{
		PracticeMenuButtons [0].gameObject.SetActive (false);
		PracticeMenuButtons [1].gameObject.SetActive (true);
		PracticeMenuButtons [2].gameObject.SetActive (true); 
		// The level-up banner shows until CelebrationEnd, and MainGameController.LevelUp runs.
		LevelUpCelebration ();

		yield return new WaitForSeconds (0.0f);
		// Power is increased before the popup text changes, so the popup reflects the new stamina.
		gameObject.GetComponent<MainGameController> ().increasePlayerPower ();
		PracticeHeading.text = "Stamina Increased!";
		PracticeStaminaImage.overrideSprite =   (Sprite)Resources.Load("NewGameUI/Practice/IncreaseStem", typeof(Sprite));
		StartCoroutine ("PracticePopUpshow");
	}

	public IEnumerator PracticePopUpshow()
	{
		
		// Three seconds give the score board and banners time to show before the popup.
		yield return new WaitForSeconds (3f);
		GameDirector.instance.ServerTimer.SaveTime (GameDirector.instance.gameSelectionManager.GetNextGame ().id);
		// The practice cooldown starts here as 7:59:59, after the throw time is saved for this
		// game id.
		Timer.GetComponent<Timer> ().TimeStart (7, 59, 59);
		Debug.Log ("function called");

		yield return new WaitForSeconds (1.5f);

		// About 4.5 s after LevelUpCelebration, this hides the shared image; after a loss it is
		// usually hidden already.
		CelebrationEnd ();

		ScoreBoard.SetActive (false);
		Practice.enabled = true;
		// Swaps the loading canvas for the practice popup once the cooldown is running.
		LoadingCanvas.enabled=false;
	}
	private void setName()
	{
		int stringSize = 6;
		// Runs once per name label, so Names must have no more entries than p_info.
		for(int i = 0 ; i < Names.Length ; i++)
		{
			// Scores are shown to one decimal, so 61.84 shows as 61.8; the same rounded value goes
			// to the leaderboard.
			double result =  Math.Round(p_info [i].PlayerScore,1);
			float leaderboardScore = (float)result;
			// Player id 1 marks the hero, as set by GetHeroScores; only that row reports a score,
			// sets share text and gets a distinct background.
			if (p_info [i].PlayerId == 1) 
			{
				if (GameDirector.instance.Practice == false && Tutorial == false)
				{
					GameDirector.instance.ScoreSaveOnLeaderBoard (leaderboardScore,"YOUR_LEADERBOARD_ID_A",GameDirector.instance.gameSelectionManager.GetNextGame().id);
				}
				if (GameDirector.instance.Practice == false) 
				{
					GetComponent<MainGameController> ().FaceBookGameTitle = "I threw the discus a distance of " + result + "M in Blocky Athletics";
					GetComponent<MainGameController>().FaceBookGameDescription = "Did you know the men's competition has been a part of the modern Summer Olympic Games since the first Olympiad in 1896. Play this and other games in Blocky Athletics today!";
				}
				else
				{
					GetComponent<MainGameController> ().FaceBookGameTitle = "New level achieved";
					GetComponent<MainGameController>().FaceBookGameDescription = "I completed "+GetComponent<MainGameController>().HeroLevel+" with a new high score of "+ result ;
				}

				endMenuScoreImages[i].GetComponent<Image>().overrideSprite =   (Sprite)Resources.Load("NewGameUI/New_Base/player_Score", typeof(Sprite));
			}
			// Names longer than six characters are cut to six and marked, so "Alexander" shows as
			// "Alexan...".
			if (p_info [i].PlayerName.Length > stringSize) {
				
				Names [i].text = p_info [i].PlayerName.Substring (0, stringSize) + "...";
			} else {
				Names [i].text = p_info [i].PlayerName;
			}
			Scores [i].text = result.ToString ();
		}	

	}

	public void sortArray(ScoreModel[] arrayData)
	{
		int i, j;
		// Each pass swaps neighbours when the left score is lower, giving highest first; with 4
		// entries, 3 passes of 3 comparisons are enough. Example [40, 55, 48, 60] becomes [55, 48,
		// 60, 40], then [55, 60, 48, 40], then [60, 55, 48, 40].
		int count = arrayData.Length-1;
		for(i=0;i<count;i++)
		{
			for(j=0;j<count;j++)
			{
				// The strict test leaves tied scores in their current order, so a hero tied with a
				// rival stays ahead of them.
				if(arrayData[j].PlayerScore < arrayData[j+1].PlayerScore)
				{
					exchange(arrayData, j, j+1);
				}
			}
		}	
		// Labels are filled only after sorting, so row 0 is always the top score.
		setName ();
	}
	public void exchange(ScoreModel[] data, int current, int next)
	{
		ScoreModel temp = data[current];
		data[current] = data[next];
		data[next] = temp;
	}


	// Leader Board GPGS---------------
	public bool Authenticated
	{
		get 
		{
			// Returns true if the local user is authenticated.
			return Social.Active.localUser.authenticated;
		}
	}
	public void ScoreSaveOnLeaderBoard(float Score)
	{
			// Reports only when a user is signed in; the float is cast to long, so 62.9 becomes
			// 62.
			if (Authenticated) { 
				// Report Scores using unity social services.
				Social.ReportScore ((long)Score, "YOUR_LEADERBOARD_ID_B",(bool success) => {
					if (success) {
						Debug.Log ("Login successful!");
					} else {
						Debug.LogWarning ("Failed to sign in with Google Play Games.");
					}
				});
			}
	}
	public void SetScores(int PlayerId)
	{
		// The cast truncates, so a power of 3.8 picks the level-3 range.
		int userPower = (int)GetComponent<MainGameController>().user_converted_power;
		string PlayerName = GameDirector .instance.players_Info.PlayerNames (GameDirector.instance.gameSelectionManager.GetNextGame().id, PlayerId);
		float PlayerScore = 0f;
		// Each level raises the window by 5: level p gives a score between 30+5p and 45+5p, so
		// level 3 gives 45 to 60. A power outside 0 to 10 matches no case and leaves the score at
		// 0.
		switch (userPower) {
		case 0:
			PlayerScore = UnityEngine.Random.Range (30f, 45f);
			Debug.Log ("Level of hero "+userPower);
			break;
		case 1:
			PlayerScore = UnityEngine.Random.Range (35f, 50f);
			Debug.Log ("Level of hero "+userPower);
			break;
		case 2:
			PlayerScore = UnityEngine.Random.Range (40f, 55f);
			Debug.Log ("Level of hero "+userPower);
			break;
		case 3:
			PlayerScore = UnityEngine.Random.Range (45f, 60f);
			Debug.Log ("Level of hero "+userPower);
			break;
		case 4:
			PlayerScore = UnityEngine.Random.Range (50f, 65f);
			Debug.Log ("Level of hero "+userPower);
			break;
		case 5:
			PlayerScore = UnityEngine.Random.Range (55f, 70f);
			Debug.Log ("Level of hero "+userPower);
			break;
		case 6:
			PlayerScore = UnityEngine.Random.Range (60f, 75f);
			Debug.Log ("Level of hero "+userPower);
			break;
		case 7:
			PlayerScore = UnityEngine.Random.Range (65f, 80f);
			Debug.Log ("Level of hero "+userPower);
			break;
		case 8:
			PlayerScore = UnityEngine.Random.Range (70f, 85f);
			Debug.Log ("Level of hero "+userPower);
			break;
		case 9:
			PlayerScore = UnityEngine.Random.Range (75f, 90f);
			Debug.Log ("Level of hero "+userPower);
			break;
		case 10:
			PlayerScore = UnityEngine.Random.Range (80f, 95f);
			Debug.Log ("Level of hero "+userPower);
			break;
		}
		// scoreCount is the next free p_info slot. GetHeroScores fills slot 0, and three rivals fill slots
		// 1 to 3, so p_info's length of 4 allows this only once per scene. Rival ids are scoreCount+1,
		// which makes them 2 to 4 and keeps them distinct from the hero's id of 1.
		p_info [scoreCount] = new ScoreModel (GameDirector.instance.gameSelectionManager.GetNextGame().id, scoreCount + 1, PlayerName,PlayerScore ,DiscPosition.transform.position.x);
		scoreCount++;
	}
	private void GetHeroScores()
	{
		double heroBest = 0;
		// Reads exactly three turns, which only exist once the third throw is stored.
		for (int i = 0; i < 3; i++) 
		{
			// The hero's result is the best of the three, so turns of 48.21, 52.35 and 50.1 give
			// 52.35. Fouls keep their distance, so they can count as the best.
			if (GameDirector.instance.HeroTurnInfo [i].PlayerScore > heroBest) 
			{
				heroBest = GameDirector.instance.HeroTurnInfo [i].PlayerScore;
			}
		}
		// The name is taken from the first turn's entry.
		p_info [scoreCount] = new ScoreModel (GameDirector.instance.gameSelectionManager.GetNextGame().id , 1, GameDirector.instance.HeroTurnInfo[0].PlayerName, heroBest, DiscPosition.transform.position.x);
		scoreCount++;
	}
	private IEnumerator ResetingGame()
	{
		yield return new WaitForSeconds (3f);
		// Reloading rebuilds this component, so p_info and scoreCount start fresh; progress
		// carries over only through the state held by GameDirector.instance.
		SceneManager.LoadScene(GameDirector.instance.gameSelectionManager.GetNextGame().subgames[0].sceneName) ;
	}
	/// <summary>
	/// The order matters: the hero is added before the rivals so that scoreCount starts at 0, and sorting
	/// and naming happen only after all four entries exist.
	/// </summary>
	private IEnumerator GameComplete()
	{
		yield return new WaitForSeconds (3f);
		ScoreBoard.SetActive (false);
		yield return new WaitForSeconds (1f);
		// The next button is shown before the scores are built and the end canvas is enabled.
		gameObject.GetComponent<MainGameController> ().nextButtonShow ();
		GetHeroScores ();
		for (int i = 0; i < 3; i++) {
			// Selected_AI_Id supplies the rival ids used to look up names; the rivals' p_info ids
			// still come from scoreCount.
			SetScores (GameDirector .instance.Selected_AI_Id[i]);
		}

		sortArray(p_info);
		// Sounds[1] plays as the end canvas appears.
		Sounds[1].GetComponent<AudioSource>().Play();
		EndCanvas.enabled = true;

	}
}
