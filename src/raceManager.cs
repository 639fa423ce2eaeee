/*
 * Runs one 100M race scene from the pre-race wait to the end screen. Start picks how the race
 * begins: a timed team-selection canvas, the tutorial message, the controller's CanTapEvent, or
 * the multiplayer ready event. Every path goes through StartRacePlease into the raceStart
 * countdown, which ends by raising GameStartEvent. Each finisher calls setNames, which uses
 * nameCount as its finishing position to fill the result rows, record the player's score, and
 * update the AI streaks once per race. raceEnd, pause and FoulCanvas handle the end screen,
 * pausing and false starts. Several coroutines are started and stopped by string name, so the
 * names must match the method names.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;
using System;


public class raceManager : MonoBehaviour
{

    public event Action GameStartEvent;
	public UnityEngine.UI.Image GameRank;
	public Canvas Pause;
	public Canvas endPopUp;
	public Canvas Foul;
	public Canvas TeamSelectionCanvas;
	public Canvas TutorialCanvas;
	public Canvas TutorialCompleteCanvas;
	public UnityEngine.UI.Image TutorialCompleteImage;

	/// <summary>
	/// Counts finishers already recorded in this race; raceStart resets it to 0, and setNames uses
	/// it as the index of the next row.
	/// </summary>
	public int nameCount;
	public Canvas Loading;
	public bool camStart;
	/// <summary>
	/// Cleared in raceStart and set by the first finisher, so AI streaks change at most once per
	/// race.
	/// </summary>
	public bool GameWinCheck;
	public bool tapCheck;
	public Canvas Practice;
	public UnityEngine.UI.Text raceStartText;
	public UnityEngine.UI.Text[] Names;
	public UnityEngine.UI.Text[] Scores;
	public GameObject HintText;
	public GameObject rafree;
	public GameObject FoulRafree;
	public GameObject crowd;
	public GameObject[] Players;
	public GameObject GunFire;
	public GameObject Hero;
	public GameObject[] AIHead;
	public GameObject ribbon;
	public GameObject next;
	public GameObject[] ResetButton;
	public GameObject TapImage;
	public GameObject PauseMenu;
	public GameObject endPopUpMenu;
	public GameObject board;
	public GameObject[] endMenuButtons;
	public GameObject[] endMenuScoreImages;
	public GameObject mainCamera;
	public Sprite[] gameStartImages;
	public GameObject gameImage;
	public GameObject Timer;
	public Vector3 PausePos;
	/// <summary>
	/// Set after a tutorial false start; while it is true, raceStart no longer sets camStart.
	/// </summary>
	public bool foulBool;

	public UnityEngine.UI.Text PracticeHeading;
	public UnityEngine.UI.Image PracticeStaminaImage;
	public UnityEngine.UI.Button[] PracticeMenuButtons;

	public UnityEngine.UI.Image[] LinesTutorial;
	public GameObject[] msgsTutorial;
	public UnityEngine.UI.Button ContinueTutorial;
	public bool Tutorial;

	public AudioSource GameBG;
	public AudioSource endSound;
	public AudioSource GunSound;
	public AudioSource WhistleSound;
	public AudioSource Cheer;
	public AudioSource Sad;

	void Awake()
	{
		// Awake runs before Start, so in multiplayer TutorialCheck already reports the tutorial as
		// complete and the tutorial is skipped.
		if (MultiplayerController.Instance.multiCheck)
		{
			GetComponent<MainGameController>().CompleteTutorial();
		}
    }
    // Use this for initialization
    void Start()
    {	
		Tutorial = GetComponent<MainGameController>().TutorialCheck();
        GetComponent<MainGameController>().CanTapEvent += HandleCanTapEvent;
        // A normal race on its first turn shows the team canvas, and a practice race on a later
        // turn starts at once. Every other case waits for CanTapEvent or the multiplayer ready
        // event.
        if (Tutorial == false)
		{
			if (GameDirector.instance.Practice == false)
			{
				if (GameDirector.instance.Turn <= 0)
				{
					StartCoroutine("TeamSelectedCanvas");
				}
			}
			else
			{
				if (GameDirector.instance.Turn > 0)
				{
					HandleCanTapEvent();
				}
			}
		}
		else
		{
			TutorialMassageShow();
		}
		gameImage.SetActive(false);
		Input.multiTouchEnabled = true;
		PausePos = PauseMenu.transform.position;
		// The static ready event is unsubscribed in OnDisable, so a destroyed manager is not
		// called by a later race.
		if (MultiplayerController.Instance.multiCheck)
		{
			for (int i = 0; i < ResetButton.Length; i++ )
			{
				ResetButton[i].SetActive(false);
			}
		}
		if (MultiplayerController.Instance.multiCheck)
		{
			MultiplayerController.AllPlayersReadyDone += StartRacePlease;
		}
		
		if (GameDirector.instance.Practice || Tutorial)
		{
			crowd.SetActive(false);
			// Index 0 is the player, so only the opponents are hidden in practice and tutorial.
			for (int i = 1; i < Players.Length; i++)
			{
				Players[i].SetActive(false);
			}
		}
		ribbon = GameObject.Find("ribben");
		// Resets the time scale in case a previous scene left it at 0 after a pause or foul.
		Time.timeScale = 1;
		raceStartText.enabled = false;

		// Uses a stored mute flag, where 1 means silent; any other value, including a missing key,
		// turns sound on.
		if(PlayerPrefs.GetInt("mute") == 1)
		{
			AudioListener.volume = 0;
			Debug.Log("game is mute");
		}
		else
		{
			AudioListener.volume = 1;
		}
    }

    public IEnumerator TeamSelectedCanvas()
	{
		TeamSelectionCanvas.enabled = true;
		yield return new WaitForSeconds(3);
		TeamSelectionCanvas.enabled = false;
		// In multiplayer the race starts once every player is ready (AllPlayersReadyDone), once.
		if (!MultiplayerController.Instance.multiCheck)
		StartRacePlease();
	}

	public void startGame() {	
		// The coroutine was started by name, so it can be stopped by name here. Stopping it keeps
		// the timed canvas from starting a second race.
		StopCoroutine("TeamSelectedCanvas");
		TeamSelectionCanvas.enabled = false;
		StartRacePlease();
	}

	public void TutorialMassageEnd() {
		TutorialCanvas.enabled = false;
		StartRacePlease();
	}

	public void TutorialMassageShow()
	{
		TutorialCanvas.enabled = true;
	}

    void HandleCanTapEvent()
    {
		StartRacePlease();
    }

	public void StartRacePlease()
	{
        // Started by name so that foulCanvasShow can stop it with StopCoroutine("raceStart").
        StartCoroutine("raceStart");
		if (MultiplayerController.Instance.multiCheck)
		{
			for (int i = 0; i < ResetButton.Length; i++)
			{
				ResetButton[i].SetActive(false);
			}
		}
	}

    public IEnumerator raceStart()
    {
		// Clears the player's stopped flag and restores normal time before the countdown, which
		// matters after a restart or foul.
		Players[0].GetComponent<playerRunRace>().GameStop = false;
		Time.timeScale = 1;
		gameImage.GetComponent<UnityEngine.UI.Image>().overrideSprite = gameStartImages[0];
		GunFire.SetActive(false);
        yield return new WaitForSeconds(0);
		if (Tutorial) {
			yield return new WaitForSeconds(1);
			raceStartText.enabled = true;
			raceStartText.text = "wait for gun fire";
			yield return new WaitForSeconds(2);
			raceStartText.enabled = false;
		}
		tapCheck = true;
		// After a tutorial foul, the restart skips setting camStart.
		if(foulBool == false)
		{
			camStart = true;
		}
		GameWinCheck = false;
		cameraFollow.cameraPosition.x = 0;
        // The countdown uses scaled time: 3 seconds to the start image, 1 more to the referee's
        // gun animation, and 1 more to the shot. The shot comes 5 seconds after the call, or 8
        // seconds in the tutorial.
        yield return new WaitForSeconds(3);
		GetComponent<MainGameController>().cameraPositionFunction(mainCamera.transform.position);
		gameImage.SetActive(true);
        yield return new WaitForSeconds(1);
		rafree.GetComponent<Animator>().Play("gunfire");
        yield return new WaitForSeconds(1);
		gameImage.GetComponent<UnityEngine.UI.Image>().overrideSprite = gameStartImages[1];
		GunSound.Play();
        GunFire.SetActive(true);
        GetComponent<timerTwo>().startTime = true;
		// Runners start moving only here, at the same moment the race timer starts.
		GameStartEvent();
        Debug.Log("character is on");
        yield return new WaitForSeconds(1);
		// Resets the finish order one second after the shot, so every finisher afterwards fills
		// rows starting at 0.
		nameCount = 0;
		gameImage.SetActive(false);

    }

	public void NewRecord() {
		// Scales up from zero with a bounce. The tween then fades its alpha to 0 over 0.4 seconds,
		// starting after a 1-second delay.
		gameImage.transform.localScale = Vector3.zero;
		gameImage.GetComponent<UnityEngine.UI.Image> ().overrideSprite = gameStartImages [5];
		gameImage.SetActive (true);
		LeanTween.scale (gameImage, Vector3.one, 0.5f).setEase (LeanTweenType.easeOutBounce);
		iTween.ValueTo(gameImage.gameObject, iTween.Hash("from", gameImage.GetComponent<UnityEngine.UI.Image>().color.a, "to", 0.0f, "onupdate", "alphaUpdateGameImage", "onupdatetarget", gameObject, "time", 0.4f, "delay", 1f));
	}

	/// <summary>
	/// iTween calls this by name on each fade step with the current alpha; the color channels come
	/// from TutorialCompleteImage.
	/// </summary>
	void alphaUpdateGameImage(float newAlpha)
	{
		gameImage.GetComponent<UnityEngine.UI.Image>().color = new Color(TutorialCompleteImage.color.r, TutorialCompleteImage.color.g, TutorialCompleteImage.color.b, newAlpha);
	}

	public void setNames(string Name, bool winCheck, int PlayerID)
	{
		
		// When three finishers are already recorded, this fourth call stops the race timer.
		if(nameCount == 3) GetComponent<timerTwo>().startTime = false;
		// Rounds to two decimals, so a timer value of 12.3456 is shown and saved as 12.35.
		float score = (float)System.Math.Round(gameObject.GetComponent<timerTwo>().guitime, 2);
		
		// PlayerID 1 is the human player; the AIs report Ids 2 to 4.
		if(PlayerID == 1)
		{
			if (GameDirector.instance.Practice == false && !Tutorial) {
				GetComponent<MainGameController> ().FaceBookGameTitle = "I achieved a new high score in 100M Race";
				GetComponent<MainGameController> ().FaceBookGameDescription = "I finished in position " + (nameCount + 1) + " in 100M Race with a finish time of " + score + " in Blocky Athletics";
				// nameCount here is the player's zero-based position, so positions 0 to 2 count as
				// a podium finish and choose the rank sprite of the same number.
				if (nameCount < 3) {
					Players [0].GetComponent<Animator> ().Play ("Win");
					GameRank.overrideSprite = Resources.Load ("NewGameUI/Counting/" + nameCount, typeof(Sprite)) as Sprite;
					GameRank.enabled = true;
					Cheer.Play ();
				}
				else {
					Players [0].GetComponent<Animator> ().Play ("Lose");
					Sad.Play ();
				}
				GameDirector.instance.players_Info.SaveScorePrefs (GameDirector.instance.gameSelectionManager.GetNextGame().id, score, Name);
				GameDirector.instance.ScoreSaveOnLeaderBoard (score, "LEADERBOARD_ID", GameDirector.instance.gameSelectionManager.GetNextGame().id);
				float dailyScore = GetComponent<MainGameController> ().ScoreOfTheDay;
				// Lower times are better. A stored daily score of 0 or less counts as no record,
				// so any time sets a new one; otherwise 11.8 against 12.5 beats it.
				if (dailyScore > 0) {
					if (score < dailyScore) {
						NewRecord ();
						gameObject.GetComponent<MainGameController>().ChangeDailyScore(score, "Sec", Name);
						GameDirector.instance.SaveGameDailyScore();
					}
				}
				else {
					NewRecord ();
					gameObject.GetComponent<MainGameController>().ChangeDailyScore(score, "Sec", Name);
					GameDirector.instance.SaveGameDailyScore();
				}
				// Highlights the player's row before nameCount is increased at the end of this
				// method.
				endMenuScoreImages[nameCount].GetComponent<UnityEngine.UI.Image>().overrideSprite = Resources.Load ("NewGameUI/New_Base/player_Score", typeof(Sprite)) as Sprite;
			}
			else {
				if (!Tutorial) {
					// The practice run succeeds only if it beats ChallengeTime. Success shows
					// buttons 1 and 2 and raises stamina; failure shows button 0 only.
					if (GetComponent<MainGameController> ().ChallengeTime > score) {
						GetComponent<MainGameController> ().FaceBookGameTitle = "New level achieved";
						GetComponent<MainGameController> ().FaceBookGameDescription = "I completed " + GetComponent<MainGameController> ().HeroLevel + " with a new high score of " + score;
						PracticeMenuButtons [0].gameObject.SetActive (false);
						PracticeMenuButtons [1].gameObject.SetActive (true);
						PracticeMenuButtons [2].gameObject.SetActive (true);

						Cheer.Play ();
						Players [0].GetComponent<Animator> ().Play ("Win");
						PracticeHeading.text = "Stamina Increased!";
						PracticeStaminaImage.overrideSprite = Resources.Load ("NewGameUI/Practice/IncreaseStem", typeof(Sprite)) as Sprite;
						GetComponent<MainGameController> ().increasePlayerPower ();
						LevelUpCelebration ();
					}
					else {
						GetComponent<MainGameController> ().FaceBookGameTitle = "New level achieved";
						GetComponent<MainGameController> ().FaceBookGameDescription = "I completed " + GetComponent<MainGameController> ().HeroLevel + " with a new high score of " + score;
						PracticeMenuButtons [0].gameObject.SetActive (true);
						PracticeMenuButtons [1].gameObject.SetActive (false);
						PracticeMenuButtons [2].gameObject.SetActive (false);
						Sad.Play ();
						Players [0].GetComponent<Animator> ().Play ("Lose");
						PracticeHeading.text = "Failed to increase Stamina!";
						PracticeStaminaImage.overrideSprite = Resources.Load ("NewGameUI/Practice/NotIncrease", typeof(Sprite)) as Sprite;
					}
				}
			}
			
		}
		// Only the first finisher of a race against the AIs updates the AI win/loss streaks.
		// winCheck is false from AIs, so an AI winning records an AI win and resets its loss count.
		if(GameWinCheck == false && GameDirector.instance.Practice == false && !Tutorial)
		{
			if(nameCount == 0)
			{
				GameWinCheck = true;
				if(winCheck)
				{

					Debug.Log("check win true");
					GameDirector.instance.AIRecords.AILostHistory(GameDirector.instance.gameSelectionManager.GetNextGame().id, 1);
					GameDirector.instance.AIRecords.AIWinReset(GameDirector.instance.gameSelectionManager.GetNextGame().id);
				}
				else
				{					
					Debug.Log("check win false");
					GameDirector.instance.AIRecords.AIWinHistory(GameDirector.instance.gameSelectionManager.GetNextGame().id, 1);
					GameDirector.instance.AIRecords.AILostReset(GameDirector.instance.gameSelectionManager.GetNextGame().id);
				}
			}
			
		}
		// Only the first four finishers are written, so Names and Scores need at least four
		// entries.
		if(nameCount <= 3)
		{
			int limit = 6;
			// Names longer than 6 characters are cut and marked, so "Runner01" shows as
			// "Runner...".
			if (Name.Length > limit)
			{
				Name = Name.Substring(0, limit);
				Names[nameCount].text = Name + "...";
				
			}
			else{
				Names[nameCount].text = Name;
			}
			
			Scores[nameCount].text =score.ToString();
			nameCount += 1;
		}
	}

	void LevelUpCelebration () {
		gameImage.GetComponent<UnityEngine.UI.Image>().overrideSprite = gameStartImages[4];
		gameImage.SetActive (true);
		GetComponent<MainGameController> ().LevelUp ();
	}

	void CelebrationEnd () {
		gameImage.SetActive (false);
	}


	//Called when end popup to be show
	public void raceEnd()
	{
		StartCoroutine("endPopUpShow");
		// Moves the camera target to the finish ribbon's x position while the end sequence runs.
		cameraFollow.cameraPosition.x = ribbon.transform.position.x;
	}

	public IEnumerator endPopUpShow()
	{
		// Waits 4 seconds of scaled time in total before the end content, so the finish can play
		// out.
		GetComponent<timerTwo>().TimeStopPlayer = true;
		yield return new WaitForSeconds(1);
		yield return new WaitForSeconds(3);
		GameRank.enabled = false;
		// Practice saves a server time and starts the 8-hour countdown before the practice canvas
		// is shown.
		if (GameDirector.instance.Practice && !Tutorial) {
			GameDirector.instance.ServerTimer.SaveTime(GameDirector.instance.gameSelectionManager.GetNextGame().id);
			Timer.GetComponent<Timer> ().TimeStart (7, 59, 59);
			GetComponent<timerTwo> ().startTime = false;
			Debug.Log ("function called");
			yield return new WaitForSeconds (1.5f);
			CelebrationEnd ();
			endPopUp.enabled = false;
			Practice.enabled = true;
			Loading.enabled = false;
			GameBG.Stop ();
			endSound.Play ();
			StopCoroutine ("endPopUpShow");
		}
		else if (Tutorial) {
			// The tutorial branch marks the tutorial complete, shows its completion image with a
			// bounce, fades it through alphaUpdate, and then restarts the scene.
			ContinueTutorial.enabled = false;
			yield return new WaitForSeconds(2);
			GetComponent<MainGameController>().CompleteTutorial();
			ContinueTutorial.enabled = true;
			TutorialCompleteCanvas.enabled = true;
			TutorialCompleteImage.gameObject.SetActive(true);
			LeanTween.scale(TutorialCompleteImage.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBounce).setIgnoreTimeScale(true);
			yield return new WaitForSeconds(2);
			iTween.ValueTo(TutorialCompleteImage.gameObject, iTween.Hash("from", TutorialCompleteImage.color.a, "to", 0.0f, "onupdate", "alphaUpdate", "onupdatetarget", gameObject, "time", 0.4f));
			yield return new WaitForSeconds(1);
			TutorialCompleteImage.gameObject.SetActive(false);
			StartCoroutine("RestartGame");
			StopCoroutine ("endPopUpShow");
		}
		else if (GameDirector.instance.Practice == false) {
			// In the normal race, the end popup slides in from 1000 units to the right, using
			// unscaled time.
			yield return new WaitForSeconds(1.3f);
			endPopUp.enabled = true;
			iTween.MoveFrom(endPopUpMenu, iTween.Hash("x", 1000f, "time", 1.5f, "ignoretimescale", true));
			GetComponent<MainGameController>().nextButtonShow();
			GameBG.Stop();
			endSound.Play();
		}
	}

	void alphaUpdate(float newAlpha )
	{
	    TutorialCompleteImage.color = new Color(TutorialCompleteImage.color.r, TutorialCompleteImage.color.g, TutorialCompleteImage.color.b, newAlpha);
	}

	public void StartResetCoroutine () {
		StartCoroutine("RestartGame");
	}

	IEnumerator RestartGame (){
		yield return new WaitForSeconds(0.5f);
		GetComponent<MainGameController>().restart();
	}
	//Called on pausebutton clicked
	public void pause()
	{
		// Resets the saved position first, because pauseClose moves the menu down by 1000 units
		// and MoveFrom starts relative to where the menu currently sits.
		PauseMenu.transform.position = PausePos;
		GameAnalytics.NewDesignEvent("GUI:Race:Pause", 1);
		Pause.enabled = true;
		iTween.MoveFrom(PauseMenu, iTween.Hash("y", 1000f, "time", 1f, "ignoretimescale", true));
		// A time scale of 0 freezes physics and scaled timers, so the menu tween is set to ignore
		// time scale. The opponents' AI scripts are also turned off.
		Time.timeScale = 0;
		Players[0].GetComponent<playerRunRace>().GamePause = true;
		// Assumes Players 1 to 3 each carry an AI component.
		Players[1].GetComponent<AI>().enabled = false;
		Players[2].GetComponent<AI>().enabled = false;
		Players[3].GetComponent<AI>().enabled = false;
	}

	public void pauseClose()
	{
		GameAnalytics.NewDesignEvent("GUI:Race:resume", 1);
		// Time is restored before starting the coroutine, because its WaitForSeconds uses scaled
		// time and would never finish at a scale of 0.
		Time.timeScale = 1;
		iTween.MoveBy(PauseMenu, iTween.Hash("y", -1000f, "time", 1.5f, "ignoretimescale", true));
		StartCoroutine(pauseCloseEnum());
	}

	IEnumerator pauseCloseEnum()
	{
		yield return new WaitForSeconds(0.2f);

		Debug.Log("pause close enum called");
		Pause.enabled = false;
		Players[0].GetComponent<playerRunRace>().GamePause = false;
		Players[1].GetComponent<AI>().enabled = true;
		Players[2].GetComponent<AI>().enabled = true;
		Players[3].GetComponent<AI>().enabled = true;
		yield return new WaitForSeconds(0);
		
	}

	//Called when false start on game
	public void FoulCanvas()
	{
		StartCoroutine("foulCanvasShow");
		FoulRafree.GetComponent<Animator>().Play("Whistle");
	}
	
	IEnumerator foulCanvasShow()
	{
		// Stops the string-started countdown so GameStartEvent is never raised for a false start.
		StopCoroutine("raceStart");
		// In multiplayer, a false start leaves the room right away.
		if(MultiplayerController.Instance.multiCheck)
        MultiplayerController.Instance.leaveRoom ();

		yield return new WaitForSeconds(0.5f);
		WhistleSound.Play();
		GameAnalytics.NewDesignEvent("GUI:Race:foul", 1);
		yield return new WaitForSeconds(1);
        gameImage.GetComponent<UnityEngine.UI.Image>().overrideSprite = gameStartImages[3];
        gameImage.SetActive(true);
		// Outside the tutorial, the foul canvas is shown and time is frozen until the player picks
		// an option. The tutorial reloads the scene after 3 more seconds instead.
		if (!Tutorial) {
			yield return new WaitForSeconds (1.5f);
			gameImage.SetActive (false);
			Players [0].GetComponent<playerRunRace> ().enabled = false;
			Foul.enabled = true;
			Time.timeScale = 0;
		}
		else {
			raceStartText.enabled = false;
			yield return new WaitForSeconds(1.5f);
			StartCoroutine(tutorialFoul());
			foulBool = true;
		}
	}

	IEnumerator tutorialFoul()
	{
		yield return new WaitForSeconds(3);
		gameImage.SetActive(false);
		// Reloads the first subgame scene of the next game, so the tutorial race starts over.
		SceneManager.LoadScene(GameDirector.instance.gameSelectionManager.GetNextGame().subgames[0].sceneName);
	}
	void OnDisable(){
		// Matches the subscription in Start; removing a handler that was never added is harmless
		// for a C# event.
		MultiplayerController.AllPlayersReadyDone -= StartRacePlease;

	}
}
