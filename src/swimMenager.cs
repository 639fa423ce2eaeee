/*
 * Runs one swimming round in a scene. Start reads the tutorial flag and GameDirector's Practice
 * and Turn, then shows the team banner, starts the countdown, or opens the tutorial; it also loads
 * four flag sprites. raceStart runs the countdown, starts timerTwo and raises GameStart, and
 * foulPopup cancels it. Each swimmer crossing calls endRace, which in a race hands off to
 * SetNames: the shared finishers counter picks the results row, and the hero's entry also posts
 * scores. endPopUpShow then shows the practice, tutorial or race-end screen. pause and pauseClose
 * freeze and restore timeScale together with the swimmer scripts.
 */
using UnityEngine;
using System.Collections;
using GameAnalyticsSDK;
using UnityEngine.UI;
using Facebook.Unity;
using System;

public class swimMenager : MonoBehaviour
{
	/// <summary>
	/// Raised from raceStart right after timerTwo's startTime is set to true.
	/// </summary>
	public event Action GameStart;
	/// <summary>
	/// Index 0 is the hero with SwimmingHero, and indices 1 to 3 carry SwimmingAI, as pause and
	/// pauseClose assume; a PlayerId of 1 to 4 maps to index 0 to 3.
	/// </summary>
	public GameObject[] players;
	public Canvas raceEnd;
	public GameObject endPopUpMenu;

	public Canvas Pause;
	public GameObject PauseMenu;
	/// <summary>
	/// Starts true; raceStart clears it and foulPopup sets it again.
	/// </summary>
	public bool gameStop = true;

	public SpriteRenderer[] FlagImages;
	public Image GameRank;

	public SwimmingHero swimmingHeroScript;

	public GameObject hero;

	public Canvas foul;
	public Canvas Loading;
	public Canvas Practice;
	public Canvas SelectedTeamsCanvas;

	public GameObject rafree;

	public Text raceStartText;
	/// <summary>
	/// Number of swimmers already placed; SetNames uses it as the row index into Names, Scores and
	/// endMenuScoreImages before incrementing, so it runs from 0 to 4 over a full four-swimmer
	/// race.
	/// </summary>
	int finishers = 0;
	public GameObject crowd;

	public Text[] Names, Scores;

	public bool GameWinCheck = false;

	/// <summary>
	/// Captured in Start so pause can return the menu here after pauseClose has moved it 1000 units
	/// down.
	/// </summary>
	public Vector3 PausePos;

	public GameObject[] endMenuScoreImages;

	/// <summary>
	/// Indices used: 0 before the whistle, 1 after it, 3 for a foul, 4 for a new record.
	/// </summary>
	public Sprite[] gameStartImages;
	public GameObject gameImage;

	public bool GameEnd;

	/// <summary>
	/// Indexed by PlayerId minus 1 for a last-place finish, and at 0 for a failed practice.
	/// </summary>
	public ParticleSystem[] Breathing;

	public bool Tutorial;
	public Canvas TutorialCanvas;
	public Image TutorialCompleteImage;
	public Button ContinueTutorial;
	public Canvas TutorialCompleteCanvas;

	public Text PracticeHeading;
	public Image PracticeStaminaImage;

	public GameObject Timer;

	/// <summary>
	/// Index 0 is shown on a failed challenge; indices 1 and 2 are shown when it is met.
	/// </summary>
	public Button[] PracticeMenuButtons;

	public AudioSource GameBG, endSound, WhistleSound, Cheer, Sad, WaterSound;

	/// <summary>
	/// Plays the whistle half a second after starting; both the countdown and a foul use it.
	/// </summary>
	IEnumerator PlayWhistle()
	{
		yield return new WaitForSeconds(0.5f);
		WhistleSound.Play();
	}

	void Start()
	{
		gameStop = true;

		// Read once here; every later check tests this field instead of asking MainGameController
		// again.
		Tutorial = GetComponent<MainGameController>().TutorialCheck();

		// Each CanTapEvent from MainGameController starts a raceStart countdown through
		// HandleCanTapEvent.
		GetComponent<MainGameController>().CanTapEvent += HandleCanTapEvent;

		if (Tutorial == false)
		{
			// A normal race shows the selected-teams banner, which starts the countdown after 3
			// seconds unless startGame cuts it short.
			if (GameDirector.instance.Practice == false)
			{				
				if (GameDirector.instance.Turn <= 0)
				{
					StartCoroutine("TeamSelectedCanvas");
				}
				else
				{
					StartCoroutine("TeamSelectedCanvas");
				}
			}
			else
			{
				// In practice the countdown starts at once only when Turn is above 0; otherwise
				// nothing in Start begins it.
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
				
		PausePos = PauseMenu.transform.position;		
		Input.multiTouchEnabled = true;
		
		// Practice and tutorial are solo: the crowd and every swimmer after index 0 are hidden.
		if (GameDirector.instance.Practice || Tutorial == true)
		{
			crowd.SetActive(false);
			
			for (int i = 1; i < players.Length; i++)
			{
				players [i].SetActive(false);
			}
		}

		// Resets timeScale to 1, so a value of 0 left by a pause does not carry over.
		Time.timeScale = 1f;
		raceStartText.enabled = false;
		// Flags follow player order: 0 is the hero's team, and 1 to 3 are the AI teams in
		// Selected_AI_Id order. Sprites load by team name, so a missing file leaves a null sprite.
		FlagImages [0].sprite = Resources.Load<Sprite>("WorldSelect/flags/" + GameDirector.instance.SelectedTeam.name);
		FlagImages[1].sprite = Resources.Load<Sprite>("WorldSelect/flags/" + GameDirector.instance.TeamNameReturn(GameDirector.instance.Selected_AI_Id[0]));
		FlagImages[2].sprite = Resources.Load<Sprite>("WorldSelect/flags/" + GameDirector.instance.TeamNameReturn(GameDirector.instance.Selected_AI_Id[1]));
		FlagImages[3].sprite = Resources.Load<Sprite>("WorldSelect/flags/" + GameDirector.instance.TeamNameReturn(GameDirector.instance.Selected_AI_Id[2]));
	}

	/// <summary>
	/// Because the banner coroutine was started by name, stopping it by name cancels its pending
	/// 3-second wait before the countdown starts directly.
	/// </summary>
	public void startGame()
	{
		StopCoroutine("TeamSelectedCanvas");
		SelectedTeamsCanvas.enabled = false;
		StartCoroutine("raceStart");
	}

	public IEnumerator TeamSelectedCanvas()
	{
		SelectedTeamsCanvas.enabled = true;
		yield return new WaitForSeconds(3f);
		SelectedTeamsCanvas.enabled = false;
		StartCoroutine("raceStart");
	}

	public void TutorialMassageShow()
	{
		TutorialCanvas.enabled = true;
	}

	private void HandleCanTapEvent()
	{
		StartCoroutine("raceStart");
	}

	public void TutorialMassageEnd()
	{
		TutorialCanvas.enabled = false;
		StartCoroutine(players[0].GetComponent<SwimmingHero>().TutorialStartMsg());
	}

	/// <summary>
	/// Timeline: at 0 s gameStop clears; at 2 s the ready image shows; at 5 s the referee animates
	/// and the whistle sounds at 5.5 s; at 5.2 s the go image, timer and GameStart; at 6.2 s the
	/// image hides.
	/// </summary>
	public IEnumerator raceStart()
	{
		gameStop = false;
		gameImage.GetComponent<Image>().overrideSprite = gameStartImages[0];
		GameWinCheck = false;
		cameraFollow.cameraPosition.x = 0f;
		yield return new WaitForSeconds(2f);
		gameImage.SetActive(true);
		yield return new WaitForSeconds(3f);
		StartCoroutine("PlayWhistle");
		rafree.GetComponent<Animator>().Play("Whistle");		
		yield return new WaitForSeconds(0.2f);
		gameImage.GetComponent<Image>().overrideSprite = gameStartImages[1];
		GetComponent<timerTwo>().startTime = true;
		// Raising GameStart needs at least one subscriber, since invoking a null event delegate
		// throws.
		GameStart();
		Debug.Log("character is on");
		yield return new WaitForSeconds(1f);
		gameImage.SetActive(false);
	}


	public void pause()
	{
		// Returns the menu to its Start position before it slides in from y 1000, since pauseClose
		// left it moved.
		PauseMenu.transform.position = PausePos;
		GameAnalytics.NewDesignEvent("GUI:swimming:Pause", 1f);
		Time.timeScale = 0f;
		// Besides timeScale 0, the hero and the three AI scripts are disabled; the menu tween
		// ignores timescale so it still moves.
		hero.GetComponent<SwimmingHero>().enabled = false;

		players [1].GetComponent<SwimmingAI>().enabled = false;
		players [2].GetComponent<SwimmingAI>().enabled = false;
		players [3].GetComponent<SwimmingAI>().enabled = false;

		Pause.enabled = true;
		iTween.MoveFrom(PauseMenu, iTween.Hash("y", 1000f, "time", 1f, "ignoretimescale", true));
	}

	/// <summary>
	/// Pops image 4 in from scale 0 with a bounce, then after a 1 s delay fades its alpha to 0 over
	/// 0.4 s through alphaUpdateGameImage.
	/// </summary>
	public void NewRecord()
	{
		gameImage.transform.localScale = Vector3.zero;
		gameImage.GetComponent<Image>().overrideSprite = gameStartImages[4];
		gameImage.SetActive(true);
		LeanTween.scale(gameImage, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBounce);
	
		iTween.ValueTo(gameImage.gameObject, iTween.Hash("from", gameImage.GetComponent<Image>().color.a, "to", 0.0f, "onupdate", "alphaUpdateGameImage", "onupdatetarget", gameObject, "time", 0.4f, "delay", 1f));		
	}

	/// <summary>
	/// Fills the results row at index finishers for one swimmer, then increments it. Only PlayerId
	/// 1, the hero, touches the leaderboard, daily score, share text, sounds and score image.
	/// </summary>
	void SetNames(string Name, float Score, int PlayerId, GameObject Player)
	{


		if (PlayerId == 1)
		{
			if (GameDirector.instance.Practice == false && Tutorial == false)
			{
				GameDirector.instance.ScoreSaveOnLeaderBoard(Score, GoogleConstans.leaderboard_swimming, GameDirector.instance.gameSelectionManager.GetNextGame().id);
				
				float ScorePersonal = GetComponent<MainGameController>().ScoreOfTheDay;
				

				
				// Lower time is better: with a stored daily score, a record needs Score below it,
				// so 31.2 beats 32.5; a stored 0 or less counts as none, so any time sets it.
				if (ScorePersonal > 0)
				{					
					if (Score < GetComponent<MainGameController>().ScoreOfTheDay)
					{
						NewRecord();
						gameObject.GetComponent<MainGameController>().ChangeDailyScore(Score, "Sec", Name);
						GameDirector.instance.SaveGameDailyScore();
					}
				}
				else
				{
					NewRecord();
					gameObject.GetComponent<MainGameController>().ChangeDailyScore(Score, "Sec", Name);
					GameDirector.instance.SaveGameDailyScore();


				}							
				
			}			

			if (GameDirector.instance.Practice == true)
			{				
				GetComponent<MainGameController>().FaceBookGameTitle = "New level achieved";
				GetComponent<MainGameController>().FaceBookGameDescription = "I completed " + GetComponent<MainGameController>().HeroLevel + " with a new high score of " + Score;
			}
			else
			{
				GetComponent<MainGameController>().FaceBookGameTitle = "I swam two laps in " + Score + " in Blocky Athletics";	GetComponent<MainGameController>().FaceBookGameDescription = "Did you know, Swimming was part of the first modern Olympic games in 1896 in Athens. Find more facts like this in Blocky athletics.";
			}
			
			// Here finishers is the hero's 0-based place: 0 to 2 get a cheer and the rank sprite
			// NewGameUI/Counting/0 to 2, and 3, last of four, plays the sad sound.
			if (finishers < 3)
			{
				if (Tutorial == false && GameDirector.instance.Practice == false)
				{
					Cheer.Play();
					GameRank.enabled = true;
					GameRank.overrideSprite = (Sprite)Resources.Load("NewGameUI/Counting/" + finishers, typeof(Sprite));
				}
			}
			else
			{
				if (Tutorial == false && GameDirector.instance.Practice == false)
				{
					Sad.Play();
				}
			}

			endMenuScoreImages [finishers].GetComponent<Image>().overrideSprite = (Sprite) Resources.Load("NewGameUI/New_Base/player_Score", typeof(Sprite));




		}
		// finishers reaches 3 only at the fourth and last finisher, so the timer runs until everyone is
		// in.
		if (finishers == 3)
		{
			GetComponent<timerTwo>().startTime = false;
			
		}

		// Names over 6 characters are cut to 6 and get "...", so "Alexander" shows as "Alexan...".
		int maxLength = 6;

		if (Name.Length > maxLength)
		{
			Name = Name.Substring(0,maxLength);
			Names [finishers].text = Name + "...";
		}
		else
		{
			Names [finishers].text = Name;
		}
		// Rounded to 2 decimals, so 31.256 shows as 31.26.
		Scores [finishers].text = Math.Round(Score, 2).ToString();
		// The animation gets finishers before the increment, which is this swimmer's 0-based
		// place.
		StartCoroutine(CallingAnimations(Player, finishers, PlayerId));
		finishers++;
	}

	/// <summary>
	/// place is the finishing index: 0 to 2 win, 3 loses. PlayerId 1 to 4 maps to array index 0 to
	/// 3.
	/// </summary>
	IEnumerator CallingAnimations(GameObject Player, int place, int PlayerId)
	{
		yield return new WaitForSeconds(1f);
		if (place < 3)
		{
			Player.GetComponent<Animator>().Play("Winning");
		}
		else
		{
			Player.GetComponent<Animator>().Play("Losing");
			Breathing[PlayerId - 1].gameObject.SetActive(true);
		}
		yield return new WaitForSeconds(1f);
		FlagImages [PlayerId - 1].gameObject.SetActive(true);
		// The fade ignores timescale, so it finishes even while the game is paused.
		iTween.FadeFrom(FlagImages [PlayerId - 1].gameObject, iTween.Hash("alpha", 0f, "time", 1f, "ignoretimescale", true));

	}

	/// <summary>
	/// Repeats the NewRecord pop and fade with the Levelup sprite, a 0.5 s fade delay and a scale
	/// tween that ignores timescale, then calls LevelUp.
	/// </summary>
	void LevelUpCelebration()
	{				
		gameImage.GetComponent<Image>().overrideSprite = (Sprite) Resources.Load("NewGameUI/Counting/Levelup", typeof(Sprite));
		gameImage.gameObject.transform.localScale = Vector3.zero;
		gameImage.SetActive(true);
		LeanTween.scale(gameImage.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBounce).setIgnoreTimeScale(true);
		
		iTween.ValueTo(gameImage.gameObject, iTween.Hash("from", gameImage.GetComponent<Image>().color.a, "to", 0.0f, "onupdate", "alphaUpdateGameImage", "onupdatetarget", gameObject, "time", 0.4f, "delay", 0.5f));		

		GetComponent<MainGameController>().LevelUp();
	}

	void CelebrationEnd()
	{	
		gameImage.SetActive(false);
	}

	/// <summary>
	/// Called once per finishing swimmer; the score is timerTwo's current guitime, so places and
	/// times follow the order of calls.
	/// </summary>
	public void endRace(int id, string Name, bool winCheck, GameObject Player)
	{
		float Score = GetComponent<timerTwo>().guitime;
			// In practice no row is filled, so finishers stays 0 and the AI record updates below
			// are skipped.
			if (GameDirector.instance.Practice == false)
			{
				SetNames(Name, Score, id, Player);
			}
			if (id == 1 || GameDirector.instance.Practice == true)
			{
				StartCoroutine(endPopUpShow());
				// A time at or under ChallengeTime raises power and celebrates in any mode; a
				// slower time changes the UI only in practice.
				if (Score <= GetComponent<MainGameController>().ChallengeTime)
				{
					PracticeMenuButtons[0].gameObject.SetActive(false);
					PracticeMenuButtons[1].gameObject.SetActive(true);
					PracticeMenuButtons[2].gameObject.SetActive(true);
					
					LevelUpCelebration();
					GetComponent<MainGameController>().increasePlayerPower();
					PracticeHeading.text = "Stamina Increased!";
					PracticeStaminaImage.overrideSprite = (Sprite)Resources.Load("NewGameUI/Practice/IncreaseStem", typeof(Sprite));
					Player.GetComponent<Animator>().Play("Winning");
				}
				else
				{
					if (GameDirector.instance.Practice) {
						PracticeMenuButtons[0].gameObject.SetActive(true);
						PracticeMenuButtons[1].gameObject.SetActive(false);
						PracticeMenuButtons[2].gameObject.SetActive(false);
					PracticeHeading.text = "Failed to increase Stamina!";
					PracticeStaminaImage.overrideSprite = (Sprite)Resources.Load("NewGameUI/Practice/NotIncrease", typeof(Sprite));
					
					Player.GetComponent<Animator>().Play("Losing");
					Breathing[0].gameObject.SetActive(true);
				}
			}
		}
		// Only the first finisher updates the AI records for that game id: the hero first (a true
		// winCheck) counts as an AI loss, an AI first as an AI win.
		if (finishers == 1 && winCheck)
		{
			GameDirector.instance.AIRecords.AILostHistory(GameDirector.instance.gameSelectionManager.GetNextGame().id, 1);
			GameDirector.instance.AIRecords.AIWinReset(GameDirector.instance.gameSelectionManager.GetNextGame().id);
		}
		else if (finishers == 1)
		{
			GameDirector.instance.AIRecords.AIWinHistory(GameDirector.instance.gameSelectionManager.GetNextGame().id, 1);
			GameDirector.instance.AIRecords.AILostReset(GameDirector.instance.gameSelectionManager.GetNextGame().id);
		}
	}

	public IEnumerator endPopUpShow()
	{
		if (GameDirector.instance.Practice == true && Tutorial == false)
		{
			// Practice records the time through ServerTimer for the next game's id and starts the
			// Timer at 7, 59, 59.
			GameDirector.instance.ServerTimer.SaveTime(GameDirector.instance.gameSelectionManager.GetNextGame().id);
			this.Timer.GetComponent<Timer>().TimeStart(7, 59, 59);

			yield return new WaitForSeconds(2f);
			// The background object is found by name, so a scene without "backgroundsound" throws
			// here.
			GameBG = GameObject.Find("backgroundsound").GetComponent<AudioSource>();
			
			StartCoroutine(GameBG.GetComponent<BGSoundDontDestroy>().DestroyObject());
					WaterSound.Stop();
			CelebrationEnd();
			
			raceEnd.enabled = false;
			Practice.enabled = true;
			Loading.enabled = false;
		}
		else if (Tutorial == true)
		{
			// Continue stays disabled through the 2 s wait, until CompleteTutorial has run.
			ContinueTutorial.enabled = false;
			yield return new WaitForSeconds(2f);
			GetComponent<MainGameController>().CompleteTutorial();
			ContinueTutorial.enabled = true;
			TutorialCompleteCanvas.enabled = true;
			TutorialCompleteImage.gameObject.SetActive(true);
			LeanTween.scale(TutorialCompleteImage.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBounce).setIgnoreTimeScale(true);
			yield return new WaitForSeconds(2f);
			iTween.ValueTo(TutorialCompleteImage.gameObject, iTween.Hash("from", TutorialCompleteImage.color.a, "to", 0.0f, "onupdate", "alphaUpdate", "onupdatetarget", gameObject, "time", 0.4f));
			yield return new WaitForSeconds(1f);
			TutorialCompleteImage.gameObject.SetActive(false);
			StartCoroutine("RestartGame");
			StopCoroutine("endPopUpShow");
		}
		else if (GameDirector.instance.Practice == false)
		{
			Debug.Log("Race End");
			// In a race the next button shows at once; the results panel slides in 6 s later.
			GetComponent<MainGameController>().nextButtonShow();
			yield return new WaitForSeconds(6f);
			GameBG = GameObject.Find("backgroundsound").GetComponent<AudioSource>();

			StartCoroutine(GameBG.GetComponent<BGSoundDontDestroy>().DestroyObject());
					WaterSound.Stop();
			GameRank.enabled = false;
			raceEnd.enabled = true;
			iTween.MoveFrom(endPopUpMenu, iTween.Hash("x", 1000f, "time", 1.5f, "ignoretimescale", true));
		}	
	}

	/// <summary>
	/// iTween onupdate target for the tutorial image fade; keeps RGB and sets only alpha.
	/// </summary>
	private void alphaUpdate(float newAlpha)
	{
		TutorialCompleteImage.color = new Color(TutorialCompleteImage.color.r, TutorialCompleteImage.color.g, TutorialCompleteImage.color.b, newAlpha);
	}

	IEnumerator RestartGame()
	{
		yield return new WaitForSeconds(0.5f);
		GetComponent<MainGameController>().restart();
	}

	public void foulPopup()
	{
		// Cancels a countdown still in progress, so the timer and GameStart do not fire after a
		// false start, and stops the input, so the swimmer cannot race on unclocked.
		StopCoroutine("raceStart");
		gameStop = true;
		StartCoroutine(popup());
		rafree.GetComponent<Animator>().Play("Whistle");
		StartCoroutine("PlayWhistle");
	}

	/// <summary>
	/// Image 3 pops in and fades after 2 s; 0.5 s later a race shows the foul canvas, while the
	/// tutorial restarts instead.
	/// </summary>
	public IEnumerator popup()
	{
		gameImage.GetComponent<Image>().overrideSprite = gameStartImages[3];
		gameImage.gameObject.transform.localScale = Vector3.zero;
		gameImage.SetActive(true);
		LeanTween.scale(gameImage.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBounce).setIgnoreTimeScale(true);
		
		yield return new WaitForSeconds(2f);
		iTween.ValueTo(gameImage.gameObject, iTween.Hash("from", gameImage.GetComponent<Image>().color.a, "to", 0.0f, "onupdate", "alphaUpdateGameImage", "onupdatetarget", gameObject, "time", 0.4f));
		yield return new WaitForSeconds(0.5f);
		if (Tutorial == false)
		{
			GameAnalytics.NewDesignEvent("GUI:swimming:Foul", 1f);
			foul.enabled = true;
		}
		else
		{
			StartCoroutine("RestartGame");
		}
	}

	/// <summary>
	/// Shared onupdate target for the gameImage fades in NewRecord, LevelUpCelebration and popup.
	/// </summary>
	private void alphaUpdateGameImage(float newAlpha)
	{
		gameImage.GetComponent<Image>().color = new Color(gameImage.GetComponent<Image>().color.r, gameImage.GetComponent<Image>().color.g, gameImage.GetComponent<Image>().color.b, newAlpha);
	}
	
	public void ScoreBoard()
	{
		// Stored in PlayerPrefs so the value outlasts the scene load that follows.
		PlayerPrefs.SetInt("gameScoreCard", 1);
		Application.LoadLevel("menu");
	}

	/// <summary>
	/// Time resumes at once, but the swimmer scripts stay disabled for 0.2 s more while the menu
	/// slides down 1000 units.
	/// </summary>
	public void pauseClose()
	{
		GameAnalytics.NewDesignEvent("GUI:swimming:resume", 1f);
		Time.timeScale = 1f;
		
		iTween.MoveBy(PauseMenu, iTween.Hash("y", -1000f, "time", 1.5f, "ignoretimescale", true));
		StartCoroutine(pauseCloseEnum());	
	}
	
	IEnumerator pauseCloseEnum()
	{
		yield return new WaitForSeconds(0.2f);
		Debug.Log("pause close enum called");
		Pause.enabled = false;
		players [0].GetComponent<SwimmingHero>().enabled = true;
		
		players [1].GetComponent<SwimmingAI>().enabled = true;
		players [2].GetComponent<SwimmingAI>().enabled = true;
		players [3].GetComponent<SwimmingAI>().enabled = true;
		
		yield return new WaitForSeconds(0f);
	}
}
