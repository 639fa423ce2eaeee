/*
 * Runs a long-jump event scene. At start it shows the team panel, the score board of earlier turns
 * or the tutorial, then begins each run through raceStart, which frees the hero's rigidbody and
 * turns on input. The hero's result comes back through complete. Outside the tutorial, complete
 * stores the turn in GameDirector.instance.HeroTurnInfo, redraws the score board, and either
 * reloads the scene for the next turn or, after the third jump, ranks the hero's best jump against
 * three generated opponent scores. In practice mode the jump is compared with a target distance,
 * which leads to a win or lose pop-up and a cooldown timer. GameDirector.instance.Turn is the
 * shared turn counter that Start reads again after each reload, and p_info with scoreCount
 * collects the four entries that sortArray orders for the result screen.
 */
using UnityEngine;
using GameAnalyticsSDK;
using System.Collections;
using UnityEngine.UI;

public class LongJumpManager : MonoBehaviour
{
	public Canvas Practice;
	public Canvas FoulCanvas;
	public Canvas EndCanvas;
	public Canvas Loading;
	public Canvas CompleteCanvas;
	public Canvas PauseCanvas;
	public Canvas PlayerSelectedCanvas;
	public GameObject endPopUpMenu;
	public GameObject PauseMenu;
	public GameObject crowd;
	/// <summary>
	/// Index 0 is the hero, driven by HeroLongJumpScript, and indices 1 to 3 carry LongJumpAI.
	/// pause, pauseClose and skipTurn reach all four slots directly, so the array needs at least
	/// four entries.
	/// </summary>
	public GameObject[] players;
	public GameObject skipButton;
	public GameObject shadow;
	public GameObject Dust;
	public GameObject[] endManuButtons;
	public GameObject[] endMenuScoreImages;
	public GameObject Timer;
	public Image gameImage;
	public Sprite[] gameImageSprite;
	/// <summary>
	/// Index of the runner whose turn is active. completePopUpShow sets it from the finished
	/// runner's id, NextTurn uses it to swap the visible player, and raceStart shows the skip
	/// button only when it is not 0.
	/// </summary>
	public int turnId;
	public bool gameStart;
	public bool skipButtonClicked;
	public bool GameWinCheck;
	public bool camStart;
	public bool EndingCheck;
	public Text[] Names;
	public Text[] Scores;
	public Text CompleteCanvasText;
	public Text CompleteCanvasHead;
	/// <summary>
	/// Saved in Start so pause can put the menu back at its resting place before tweening it in
	/// again.
	/// </summary>
	public Vector3 PausePos;
	public Camera cameraInitialPos;
	public Vector3 camPos;
	/// <summary>
	/// One text per hero turn, indexed by GameDirector.instance.Turn. complete writes index Turn
	/// while Turn is at most 2, so at least three entries are needed.
	/// </summary>
	public Text[] HeroTurnScors;
	public GameObject ScoreBoard;
	/// <summary>
	/// Markers for earlier turns, moved along x to the stored FlagPosition. A FlagPosition of
	/// exactly 0, which is what fouls store, leaves the marker hidden.
	/// </summary>
	public GameObject[] MarkFlags;
	public	bool Tutorial;
	public	Canvas TutorialCanvas;
	public Text PracticeHeading;
	public Image PracticeStaminaImage;
	public Text raceStartText;
	public Canvas TutorialCompleteCanvas;
	public Image[] LinesTutorial;
	public GameObject[] msgsTutorial;
	public Button ContinueTutorial;
	public GameObject FoulRafree;
	public	Image TutorialCompleteImage;
	public Button[] PracticeMenuButtons;
	public AudioSource GameBG;
	public AudioSource endSound, WhistleSound;
	public AudioSource Cheer;
	public AudioSource Sad;

	/// <summary>
	/// Next free slot in p_info. GetHeroScores and SetScores each fill one slot and then advance
	/// it.
	/// </summary>
	int scoreCount=0;
	/// <summary>
	/// Four ranking entries, the hero plus three opponents, sorted in place by sortArray and read
	/// by setName in rank order.
	/// </summary>
	ScoreModel[] p_info = new ScoreModel[4];
	float[] tempArray;

	/// <summary>
	/// Raised with 0 by NextTurn and with 1 by skipTurn. Both call Invoke directly, so the event
	/// needs a subscriber before those methods run.
	/// </summary>
	public event System.Action<int> CamReset;

	void Awake ()
	{
		Input.multiTouchEnabled = true;
		Debug.Log ("Level Loaded");
	}

	//initial settings
	void Start ()
	{
		// Read once here, this flag decides the later branches in complete, setName and
		// completePopUpShow.
		Tutorial = GetComponent<MainGameController>().TutorialCheck();
		PausePos = PauseMenu.transform.position;
		players[0].GetComponent<HeroLongJumpScript>().enabled = true;


		//waits till the can tap is not called
		GetComponent<MainGameController>().CanTapEvent += HandleCanTapEvent;

		if (!Tutorial)
		{
			// In challenge mode the first turn shows the selected-team panel for three seconds,
			// and later turns show the board of earlier turns; both then start the race. These
			// coroutines are started by name so that startGame can stop them by name.
			if (!GameDirector.instance.Practice)  // for challenge mode
			{
				if (GameDirector.instance.Turn <= 0)
				{
					StartCoroutine ("TeamSelectedCanvas");
				}
				else
				{
					StartCoroutine ("ScoreBoardStartShowing");
				}
			}
			else   // for practice mode 
			{
				// Practice on its first turn starts no coroutine here, so the race waits for
				// CanTapEvent.
				if (GameDirector.instance.Turn > 0)
				{
					StartCoroutine ("ScoreBoardStartShowing");
				}
			}
		}
		else
		{
			// The tutorial canvas stays up until TutorialMassageEnd hides it and starts the race.
			TutorialMassageShow ();
		}

		turnId = 0;
		skipButton.SetActive (false);

		if (GameDirector.instance.Practice)
		{
			crowd.SetActive (false);
		}
		// Time scale is global in Unity and survives a scene load, so it is set back to 1 here.
		Time.timeScale = 1;
		GetComponent<MainGameController>().cameraPositionFunction(cameraInitialPos.transform.position); //reset camera

	}

	//race begins	
	void HandleCanTapEvent ()
	{
		// Each CanTapEvent starts a fresh raceStart.
		StartCoroutine (raceStart ());
	}
	public void TutorialMassageShow ()
	{
		TutorialCanvas.enabled = true;
	}

	public void TutorialMassageEnd ()
	{
		TutorialCanvas.enabled = false;
		StartCoroutine (raceStart ());
	}

	public IEnumerator TeamSelectedCanvas ()
	{
		PlayerSelectedCanvas.enabled = true;
		yield return new WaitForSeconds (3);
		StartCoroutine (raceStart ());

	}

	//Previous Turns Score 
	public IEnumerator ScoreBoardStartShowing ()
	{
		// Rebuilds the board from stored data for every finished turn. With Turn at 2, entries 0
		// and 1 are shown.
		for (int i = 0; i < GameDirector.instance.Turn; i++)
		{
			HeroTurnScors[i].text = GameDirector.instance.HeroTurnInfo[i].PlayerScore.ToString ();
			// FlagPosition is tested for non-zero because fouls are stored with 0, which keeps
			// that turn's flag hidden.
			if (GameDirector.instance.HeroTurnInfo[i].FlagPosition > 0 || GameDirector.instance.HeroTurnInfo[i].FlagPosition < 0)
			{
				MarkFlags[i].transform.position = new Vector3 (GameDirector.instance.HeroTurnInfo[i].FlagPosition , MarkFlags[i].transform.position.y, MarkFlags[i].transform.position.z);
				MarkFlags[i].SetActive (true);
			}
		}
		ScoreBoard.SetActive (true);
		yield return new WaitForSeconds (3);

		StartCoroutine (raceStart ());

	}

	public void startGame ()
	{
		// Stopping both named coroutines lets a tap skip the three-second wait. Without this,
		// raceStart would run a second time when the wait ended.
		StopCoroutine ("TeamSelectedCanvas");
		StopCoroutine ("ScoreBoardStartShowing");
		StartCoroutine (raceStart ());
	}

	public IEnumerator raceStart ()
	{
		// Unfreezes the hero's rigidbody and clears GameStop first, so the hero can move once
		// input is enabled below.
		players[0].GetComponent<Rigidbody>().isKinematic = false;
		players[0].GetComponent<HeroLongJumpScript>().GameStop = false;
		PlayerSelectedCanvas.enabled = false;
		ScoreBoard.SetActive (false);
		gameImage.enabled = false;
		EndingCheck = false;
		// camStart is true only across the single frame that WaitForSeconds(0) yields, and is
		// cleared again after it.
		camStart = true;
		yield return new WaitForSeconds (0);
		gameStart = true;
		GameWinCheck = false;
		players[0].GetComponent<HeroLongJumpScript> ().TapShowCall ();
		camStart = false;
		GetComponent<InputLongJump> ().enabled = true;
		// On turnId 0, the hero's slot, the skip button stays hidden; it is offered only for
		// players 1 to 3.
		if (turnId != 0)
		{
			skipButton.SetActive (true);
		}
	}

	//pause and play controls
	public void pause ()
	{
		// Resetting the position first means MoveFrom always slides in from 1000 units above the
		// same resting place, even after pauseClose has moved the menu down by 1000.
		PauseMenu.transform.position = PausePos;
		GameAnalytics.NewDesignEvent ("GUI:Long Jump:Pause", 1f);
		PauseCanvas.enabled = true;
		// These tweens ignore time scale because time is frozen at 0 a few lines below.
		iTween.MoveFrom (PauseMenu, iTween.Hash ("y", 1000f, "time", 1f, "ignoretimescale", true));
		players[0].GetComponent<HeroLongJumpScript> ().enabled = false;
		players[1].GetComponent<LongJumpAI> ().enabled = false;
		players[2].GetComponent<LongJumpAI> ().enabled = false;
		players[3].GetComponent<LongJumpAI> ().enabled = false;
		Time.timeScale = 0;
	}

	public void pauseClose ()
	{
		GameAnalytics.NewDesignEvent ("GUI:Long Jump:Resume", 1f);
		// Time scale must be back at 1 before pauseCloseEnum starts, because WaitForSeconds uses
		// scaled time and would never finish while it is 0.
		Time.timeScale = 1;
		iTween.MoveBy (PauseMenu, iTween.Hash ("y", -1000f, "time", 1.5f, "ignoretimescale", true));
		StartCoroutine (pauseCloseEnum ());
	}

	IEnumerator pauseCloseEnum ()
	{
		// The short delay lets the menu start sliding out before the canvas is hidden and the
		// runners' scripts come back on.
		yield return new WaitForSeconds (0.2f);
		Debug.Log ("pause close enum called");
		PauseCanvas.enabled = false;
		players[0].GetComponent<HeroLongJumpScript> ().enabled = true;
		players[1].GetComponent<LongJumpAI> ().enabled = true;
		players[2].GetComponent<LongJumpAI> ().enabled = true;
		players[3].GetComponent<LongJumpAI> ().enabled = true;
		yield return new WaitForSeconds (0);
	}

	//set names of winner on result screen
	void setName ()
	{
		// Names longer than six characters are cut and given an ellipsis, so "Sprinters" shows as
		// "Sprint...".
		int length = 6;
		// Relies on p_info already being sorted by descending score, so i is the rank, and row i
		// of Names, Scores and endMenuScoreImages belongs to that rank.
		for (int i = 0; i < Names.Length; i++)
		{
		
			// Rounded to one decimal for display and for the leaderboard; for example, 7.46
			// becomes 7.5.
			double roundedScore = System.Math.Round (p_info[i].PlayerScore, 1);
			float score = (float)roundedScore;
			if (p_info[i].PlayerId == 1)
			{
				if (GameDirector.instance.Practice == false && Tutorial == false)
				{
					GameDirector.instance.ScoreSaveOnLeaderBoard (score, "YOUR_LEADERBOARD_ID", GameDirector.instance.gameSelectionManager.GetNextGame().id);
				}

				// The hero gets the cheer sound at any rank except the last row. With four rows,
				// only rank index 3 plays the sad sound.
				if (i<Names.Length-1){ Cheer.Play();} else { Sad.Play();}
				
				if (GameDirector.instance.Practice)
				{
					GetComponent<MainGameController>().FaceBookGameTitle = "New level achieved";
					GetComponent<MainGameController>().FaceBookGameDescription = ("I completed "+GetComponent<MainGameController>().HeroLevel+" with a new high score of "+roundedScore);
				}else
				{
					GetComponent<MainGameController>().FaceBookGameTitle = "I covered the distance of "+ roundedScore+"M in Long Jump in Blocky Athletics";
					GetComponent<MainGameController>().FaceBookGameDescription = "Did you know, the pentathlon was introduced at Olympia in 708 BC, in the same year as wrestling. It combined the following events: discus-throwing, the long jump, javelin-throwing, running and wrestling. Find more facts like this in Blocky athletics.";

				}

				// Marks the hero's row with a separate score background loaded from Resources.
				endMenuScoreImages [i].GetComponent<Image>().overrideSprite  = (Sprite)Resources.Load ("NewGameUI/New_Base/player_Score",typeof(Sprite));

			}

			if (p_info[i].PlayerName.Length > length)
			{
				string shortName = p_info[i].PlayerName.Substring (0, length);
				Names[i].text = shortName + "...";
			}
			else
			{
				Names[i].text = p_info[i].PlayerName;
			}

			Scores[i].text = roundedScore.ToString ();
		}
	}

	//sorting array
	public void sortArray (ScoreModel[] arrayData)
	{
		//bubble sort
		int i, j;
		// Descending bubble sort that makes len - 1 passes over every adjacent pair. A swap
		// happens only when the left score is strictly lower, so equal scores keep their order.
		// For scores 5, 7, 6, 8 the first pass gives 7, 6, 8, 5.
		int len = arrayData.Length;
		for (i = 0; i < len - 1; i++)
		{
			for (j = 0; j < len - 1; j++)
			{
				if (arrayData[j].PlayerScore < arrayData[j + 1].PlayerScore)
				{
					exchange (arrayData, j, j + 1);
				}
			}

		}
		// Sorting always ends by filling the result screen, so every call to sortArray also plays
		// the hero's sound and, in challenge mode, submits the score.
		setName ();
	}

	//exchange values if greater then next one
	public void exchange (ScoreModel[] data,int current ,int next)
	{
		ScoreModel temp = data[current];
		data[current] = data[next];
		data[next] = temp;
	}

	//geet and compare hero scores
	void GetHeroScores ()
	{
		// Takes the best of the first three turns, starting from 0; turns of 5.2, 6.1 and 4.0 give
		// 6.1.
		double playerScore = 0.0f;
		for (int i = 0; i < 3; i++)
		{
			if (playerScore < GameDirector.instance.HeroTurnInfo[i].PlayerScore)
			{
				playerScore = GameDirector.instance.HeroTurnInfo[i].PlayerScore;
			}
		}

		// The hero's entry always gets PlayerId 1, which setName uses to find the hero after
		// sorting, and it takes the name stored with turn 0.
		p_info[scoreCount] = new ScoreModel (GameDirector.instance.gameSelectionManager.GetNextGame().id, 1, GameDirector.instance.HeroTurnInfo[0].PlayerName, playerScore, players[0].transform.position.x);
		// scoreCount is never reset in this class, so p_info holds exactly one hero entry and three
		// opponent entries only if this runs once per scene load. A second pass would index past
		// the 4 slots.
		scoreCount++;
	}

	//setting scores on the basis of hero power
	public void SetScores (int PlayerId)
	{
		
		// If the power has a fraction, the cast drops it, so 3.9 selects case 3 and a range of 6
		// to 6.5. A value outside 0 to 10 matches no case and leaves the score at 0.
		int levelOfHero_LJ = (int)GetComponent<MainGameController>().user_converted_power;
		string playerName = GameDirector.instance.players_Info.PlayerNames (GameDirector.instance.gameSelectionManager.GetNextGame().id, PlayerId);
		float playerscore = 0;

		// Each level maps to a float range for Random.Range, whose float bounds are both
		// inclusive. Some neighbouring ranges overlap, such as levels 0 and 1 or levels 7 and 8.
		switch (levelOfHero_LJ)
		{
		
		case 0:
			playerscore = Random.Range (4f, 6f);
			print ("Level of hero " + levelOfHero_LJ);
			break;
		case 1:
			playerscore = Random.Range (4.5f, 5.5f);
			print ("Level of hero " + levelOfHero_LJ);
			break;
		case 2:
			playerscore = Random.Range (5.5f, 6f);
			print ("Level of hero " + levelOfHero_LJ);
			break;
		case 3:
			playerscore = Random.Range (6f, 6.5f);
			print ("Level of hero " + levelOfHero_LJ);
			break;
		case 4:
			playerscore = Random.Range (6.5f, 7f);
			print ("Level of hero " + levelOfHero_LJ);
			break;
		case 5:
			playerscore = Random.Range (7f, 7.5f);
			print ("Level of hero " + levelOfHero_LJ);
			break;
		case 6:
			playerscore = Random.Range (8f, 8.5f);
			print ("Level of hero " + levelOfHero_LJ);
			break;
		case 7:
			playerscore = Random.Range (8.5f, 9f);
			print ("Level of hero " + levelOfHero_LJ);
			break;
		case 8:
			playerscore = Random.Range (8.8f, 9.3f);
			print ("Level of hero " + levelOfHero_LJ);
			break;
		case 9:
			playerscore = Random.Range (9.3f, 9.5f);
			print ("Level of hero " + levelOfHero_LJ);
			break;
		case 10:
			playerscore = Random.Range (9.5f, 9.8f);
			print ("Level of hero " + levelOfHero_LJ);
			break;
		}

		// Opponent ids come from scoreCount+1, so after the hero takes slot 0 as id 1 the three opponents
		// get ids 2, 3 and 4 in call order. The x position recorded is the hero's, not the
		// opponent's.
		p_info[scoreCount] = new ScoreModel (GameDirector.instance.gameSelectionManager.GetNextGame().id, scoreCount+1, playerName, playerscore, players[0].transform.position.x); // x distance is the player position arched in 3D world
		scoreCount++;
	}
	
	//Restarting game for the next turn
	IEnumerator ResetingGame ()
	{
		// Waits three seconds so the board shown by CallingScoreBoared can be seen before the
		// scene reloads for the next turn.
		yield return new WaitForSeconds (3);
		// Reloading the first sub-game scene runs Start again, which then reads the Turn value
		// that complete has already advanced.
		Application.LoadLevel(GameDirector.instance.gameSelectionManager.GetNextGame().subgames[0].sceneName);
	}

	//Game Complete (if player complete his 3 turns)
	IEnumerator GameComplete ()
	{
		// This four-second wait outlasts the two-second CallingScoreBoared delay, so the board is
		// visible for about two seconds before it is hidden here.
		yield return new WaitForSeconds (4);
		ScoreBoard.SetActive (false);

		GameBG = GameObject.Find("backgroundsound").GetComponent<AudioSource> ();
		// Both the found object's component and the static _instance are asked to destroy their
		// sound object.
		StartCoroutine (GameBG.GetComponent<BGSoundDontDestroy>().DestroyObject());
		StartCoroutine (BGSoundDontDestroy._instance.DestroyObject());


		yield return new WaitForSeconds (1);
		GetComponent<MainGameController>().nextButtonShow();
		EndCanvas .enabled= true;
	}

	//calling the score board after 2 sec
	IEnumerator CallingScoreBoared ()
	{
		yield return new WaitForSeconds (2);
		ScoreBoard.SetActive (true);

	}

	//Restarting Tutorial
	public IEnumerator TutorialComplete ()
	{
		// The continue button stays disabled until CompleteTutorial has been called.
		ContinueTutorial.enabled = false;
		yield return new WaitForSeconds (2);
		GetComponent<MainGameController>().CompleteTutorial();
		ContinueTutorial.enabled = true;
		TutorialCompleteCanvas.enabled = true;
		TutorialCompleteImage.gameObject.SetActive (true);
		// The scale tween ignores time scale. The iTween fade that follows calls alphaUpdate by
		// name on this object on every update.
		LeanTween.scale (TutorialCompleteImage.gameObject, Vector3.one, 0.5f).setEase (LeanTweenType.easeOutBounce).setIgnoreTimeScale (true);
		yield return new WaitForSeconds (2);
		iTween.ValueTo (TutorialCompleteImage.gameObject, iTween.Hash ("from", TutorialCompleteImage.color.a, "to", 0.0f,
		                                                               "onupdate", "alphaUpdate", "onupdatetarget", gameObject, "time", 0.4f));
		yield return new WaitForSeconds(1f);
		TutorialCompleteImage.gameObject.SetActive (false);
		StartCoroutine ("RestartGame");
	}

	void alphaUpdate (float newAlpha)
	{
		// Keeps the image's red, green and blue and replaces only alpha, so the fade runs from the
		// current alpha down to 0.
		TutorialCompleteImage.color = new Color (TutorialCompleteImage.color.r, TutorialCompleteImage.color.g, TutorialCompleteImage.color.b, newAlpha);
	}

	public void StartResetCoroutine ()
	{
		StartCoroutine ("RestartGame");
	}

	IEnumerator RestartGame ()
	{
		//for animation

		iTween.MoveTo (LinesTutorial[0].gameObject, iTween.Hash ("x", Screen.width + 700f, "time", 0.5f, "ignoretimescale", true));
		// Each line and message pair slides off in opposite directions to 700 units past the
		// screen width. The 0.5-second wait matches the tween time before the restart call.
		iTween.MoveTo (LinesTutorial[1].gameObject, iTween.Hash ("x", -(Screen.width + 700f), "time", 0.5f, "ignoretimescale", true));
		iTween.MoveTo (msgsTutorial[0], iTween.Hash ("x", Screen.width + 700f, "time", 0.5f, "ignoretimescale", true));
		iTween.MoveTo (msgsTutorial[1], iTween.Hash ("x", -(Screen.width + 700f), "time", 0.5f, "ignoretimescale", true));
		yield return new WaitForSeconds (0.5f);
		GetComponent<MainGameController>().restart();
	}

	IEnumerator RestartTutorial ()
	{
		// Shows the foul image for two seconds and stops the run before restarting the tutorial.
		gameImage.overrideSprite = (Sprite)Resources.Load("NewGameUI/Counting/foul",typeof(Sprite));
		gameImage.enabled=true;
		gameStart = false;
		yield return new WaitForSeconds (2);
		gameImage.enabled=false;
		GetComponent<MainGameController>().restart();
	}

	public void NewRecord ()
	{
		// Starting at zero scale lets the bounce tween grow the image to full size in half a
		// second. The fade then starts after a one-second delay, lasts 0.4 seconds and calls
		// ResetField when done.
		gameImage.gameObject.transform.localScale = Vector3.zero;
		gameImage.overrideSprite = (Sprite)Resources.Load ("NewGameUI/Counting/New record", typeof(Sprite));
		gameImage.enabled = true;
		LeanTween.scale (gameImage.gameObject,Vector3.one,0.5f).setEase (LeanTweenType.easeOutBounce);
		iTween.ValueTo (gameImage.gameObject, iTween.Hash ("from", gameImage.gameObject.GetComponent<Image>().color.a, "to", 0.0f,
		                                                   "onupdate", "alphaUpdateGameImage", "onupdatetarget", gameObject, "time", 0.4f,"delay",1f,"oncomplete","ResetField","oncompletetarget",gameObject));

	}

	void ResetField()
	{
		gameImage.enabled=false;
		// Hides the image and restores full alpha so its next use starts opaque. The colour's red,
		// green and blue are taken from TutorialCompleteImage.
		gameImage.gameObject.GetComponent<Image> ().color = new Color (TutorialCompleteImage.color.r, TutorialCompleteImage.color.g, TutorialCompleteImage.color.b, 1);

	}

	void alphaUpdateGameImage (float newAlpha)
	{
		// Called by name from the NewRecord fade with each new alpha value.
		gameImage.gameObject.GetComponent<Image> ().color = new Color (TutorialCompleteImage.color.r, TutorialCompleteImage.color.g, TutorialCompleteImage.color.b, newAlpha);
	}

	//race complete (player score )
	public void complete (int id, bool win, bool foul, string Name, float DistanceCoverd ,bool winCheck )
	{
		// A tutorial run only decides between finishing and retrying. A clean jump completes the
		// tutorial, while a foul shows the foul image, plays the whistle and restarts.
		if (Tutorial)
		{
			if (foul == false)
			{
				StartCoroutine ("TutorialComplete");
			}
			else
			{
				StartCoroutine ("RestartTutorial");
				StartCoroutine ("PlayWhistle");
			}

		}
		else
		{
			if (GameDirector.instance.Practice == false)
			{
				//for new daily record
				if (Tutorial == false)
				{
					// A jump past the day's best shows the record banner and saves it as the new
					// daily score in metres.
					if (DistanceCoverd > GetComponent<MainGameController>().ScoreOfTheDay)
					{
						NewRecord ();
						gameObject.GetComponent<MainGameController>().ChangeDailyScore(DistanceCoverd,"Meter",Name);
						GameDirector.instance.SaveGameDailyScore();
					}
				}

				//if foul check 
				if (foul)
				{
					// The foul visuals run here, but the foul distance is still written to the
					// board and stored for the turn below.
					FoulRafree.GetComponent<Animator>().Play("Whistle");
					gameImage.overrideSprite = (Sprite)Resources.Load("NewGameUI/Counting/foul",typeof(Sprite));
					gameImage.enabled=true;
					GameAnalytics.NewDesignEvent ("GUI:Long Jump:foul", 1f);
					gameStart = false;
					StartCoroutine ("PlayWhistle");
				}

				//show scores on  board
				double scoreLJ = DistanceCoverd;
				// Earlier turns are redrawn from stored data, and the current turn is written at
				// index Turn rounded to two decimals, so 6.476 shows as 6.48.
				for (int i = 0; i < GameDirector.instance.Turn; i++)
				{
					HeroTurnScors[i].text = GameDirector.instance.HeroTurnInfo[i].PlayerScore.ToString ();
					if (GameDirector.instance.HeroTurnInfo[i].FlagPosition > 0 || GameDirector.instance.HeroTurnInfo[i].FlagPosition < 0)
					{
						MarkFlags[i].transform.position = new Vector3 (GameDirector.instance.HeroTurnInfo[i].FlagPosition , MarkFlags[i].transform.position.y, MarkFlags[i].transform.position.z);
						MarkFlags[i].SetActive (true);
					}
				}
				HeroTurnScors[GameDirector.instance.Turn].text = System.Math.Round (scoreLJ, 2).ToString ();

				StartCoroutine ("CallingScoreBoared");

				// updating game data (before the ranking below, so the third jump counts)
				if (foul == true)
				{
					// A foul stores FlagPosition 0, which keeps this turn's flag hidden on the
					// next board. A clean jump stores the hero's x position as the flag spot.
					GameDirector.instance.HeroTurnInfo[GameDirector.instance.Turn] = new ScoreModel (GameDirector.instance.gameSelectionManager.GetNextGame().id, 1, Name, System.Math.Round (scoreLJ, 2), 0);
				}
				else
				{
					GameDirector.instance.HeroTurnInfo[GameDirector.instance.Turn] = new ScoreModel (GameDirector.instance.gameSelectionManager.GetNextGame().id, 1, Name, System.Math.Round (scoreLJ, 2), players[0].transform.position.x);
				}

				// Turn counts from 0, so turns 0 and 1 reload the scene and turn 2 is the third
				// and last jump. That jump builds the four ranking entries: the hero's best first,
				// then three opponents from Selected_AI_Id.
				if (GameDirector.instance.Turn < 2)
				{
					StartCoroutine ("ResetingGame");
					Debug.Log ("turn count " + GameDirector.instance.Turn);
				}
				else
				{
					GetHeroScores ();
					for (int i = 0; i < 3; i++)
					{
						SetScores (GameDirector.instance.Selected_AI_Id[i]);
					}
					sortArray (p_info);
					StartCoroutine ("GameComplete");
				}
				// Turn is advanced after the branch, so the reload scheduled above sees the new
				// value once ResetingGame's three seconds have passed.
				GameDirector.instance.Turn += 1;
			}
			else
			{
				// In practice the value named ChallengeTime is used as the distance to reach.
				// Reaching or passing it wins at once, without recording the turn.
				float distanceToLevelUp = GetComponent<MainGameController>().ChallengeTime;
				if (DistanceCoverd < distanceToLevelUp)
				{

					//if foul check
					if (foul)
					{
						FoulRafree.GetComponent<Animator>().Play("Whistle");
						gameImage.overrideSprite = (Sprite)Resources.Load("NewGameUI/Counting/foul",typeof(Sprite));
						gameImage.enabled=true;
						GameAnalytics.NewDesignEvent ("GUI:Long Jump:foul", 1f);
						gameStart = false;
						StartCoroutine ("PlayWhistle");
					}

					//show scores on  board
					double scoreLJ = DistanceCoverd;
					for (int i = 0; i < GameDirector.instance.Turn; i++)
					{
						HeroTurnScors[i].text = GameDirector.instance.HeroTurnInfo[i].PlayerScore.ToString ();
						if (GameDirector.instance.HeroTurnInfo[i].FlagPosition > 0 || GameDirector.instance.HeroTurnInfo[i].FlagPosition < 0)
						{
							MarkFlags[i].transform.position = new Vector3 (GameDirector.instance.HeroTurnInfo[i].FlagPosition , MarkFlags[i].transform.position.y, MarkFlags[i].transform.position.z);
							MarkFlags[i].SetActive (true);
						}
					}
					HeroTurnScors[GameDirector.instance.Turn].text = System.Math.Round (scoreLJ, 2).ToString ();

					StartCoroutine ("CallingScoreBoared");

					// A third short jump ends practice with the lose pop-up, while earlier short
					// jumps reload for another try.
					if (GameDirector.instance.Turn < 2)
					{
						StartCoroutine ("ResetingGame");
						Debug.Log ("turn count " + GameDirector.instance.Turn);
					}
					else
					{
						StartCoroutine ("LosePractice");

					}

					// updating game data
					if (foul == true)
					{
						GameDirector.instance.HeroTurnInfo[GameDirector.instance.Turn] = new ScoreModel (GameDirector.instance.gameSelectionManager.GetNextGame().id, 1, Name, System.Math.Round (scoreLJ, 2), 0);
					}
					else
					{
						GameDirector.instance.HeroTurnInfo[GameDirector.instance.Turn] = new ScoreModel (GameDirector.instance.gameSelectionManager.GetNextGame().id, 1, Name, System.Math.Round (scoreLJ, 2), players[0].transform.position.x);
					}
					GameDirector.instance.Turn += 1;
				}
				else
				{
					StartCoroutine ("WinPractice");
				}
			}

		}
	}

	IEnumerator PlayWhistle (){
		// Delays the whistle sound half a second after the foul is shown.
		yield return new WaitForSeconds(0.5f);
		WhistleSound.Play();
	}
	//***** new level up
	void LevelUpCelebration ()
	{
		// Shown until CelebrationEnd hides it from PracticePopUpshow.
		gameImage.overrideSprite = (Sprite)Resources.Load ("NewGameUI/Counting/Levelup", typeof(Sprite));
		gameImage.enabled = true;
		GetComponent<MainGameController>().LevelUp ();
	}

	void CelebrationEnd ()
	{
		gameImage.enabled = false;
	}


	//lose pracrice
	public IEnumerator LosePractice ()
	{
		// A loss leaves only the first practice menu button visible; WinPractice shows the other
		// two instead.
		GameBG = GameObject.Find("backgroundsound").GetComponent<AudioSource> ();
		StartCoroutine (GameBG.GetComponent<BGSoundDontDestroy>().DestroyObject());
		PracticeMenuButtons [0].gameObject.SetActive (true);
		PracticeMenuButtons [1].gameObject.SetActive (false);
		PracticeMenuButtons [2].gameObject.SetActive (false);
		yield return new WaitForSeconds (0);
		PracticeHeading.text = "Failed to increase Stamina!";
		PracticeStaminaImage.overrideSprite = (Sprite)Resources.Load ("NewGameUI/Practice/NotIncrease", typeof(Sprite));
		StartCoroutine ("PracticePopUpshow");
	}


	//win practice
	public IEnumerator WinPractice ()
	{
		
			GameBG = GameObject.Find("backgroundsound").GetComponent<AudioSource> ();
		StartCoroutine (GameBG.GetComponent<BGSoundDontDestroy>().DestroyObject());
		PracticeMenuButtons [0].gameObject.SetActive (false);
		PracticeMenuButtons [1].gameObject.SetActive (true);
		PracticeMenuButtons [2].gameObject.SetActive (true);
		LevelUpCelebration ();
		yield return new WaitForSeconds (0);
		// Power is raised after a one-frame yield, once the level-up image is already showing.
		GetComponent<MainGameController>().increasePlayerPower ();
		PracticeHeading.text = "Stamina Increased!";
		PracticeStaminaImage.overrideSprite = (Sprite)Resources.Load ("NewGameUI/Practice/IncreaseStem", typeof(Sprite));
		StartCoroutine ("PracticePopUpshow");


	}

	//practice pop up coroutine
	public IEnumerator PracticePopUpshow ()
	{
		// After three seconds the practice cooldown is saved and started. After another 1.5
		// seconds the celebration image and board are hidden, and the practice menu replaces the
		// loading canvas.
		yield return new WaitForSeconds (3);
		GameDirector.instance.ServerTimer.SaveTime(GameDirector.instance.gameSelectionManager.GetNextGame().id);
		// Starts a countdown of 7:59:59 after saving the server time for this event. Practice
		// presumably cannot be retried until it ends.
		Timer.GetComponent<Timer>().TimeStart (7, 59, 59);
		Debug.Log ("function called");

		yield return new WaitForSeconds (1.5f);
		CelebrationEnd ();

		ScoreBoard.SetActive (false);

		Practice.enabled = true;
		Loading.enabled = false;
	}

	//for pop on complete
	public IEnumerator completePopUpShow (int id, bool win, bool foul, float waitTime)
	{
		// Practice outside the tutorial skips the per-runner handling below and goes straight to
		// the cooldown, the power increase and the practice menu.
		if (GameDirector.instance.Practice && Tutorial == false)
		{
			GameDirector.instance.ServerTimer.SaveTime(GameDirector.instance.gameSelectionManager.GetNextGame().id);
			Timer.GetComponent<Timer>().TimeStart (7, 59, 59);
			
			GetComponent<MainGameController>().increasePlayerPower ();

			yield return new WaitForSeconds (1.5f);
			CelebrationEnd ();
			EndCanvas.enabled = false;
			Loading.enabled = false;
			Practice.enabled = true;

			StopCoroutine ("completePopUpShow");
		}
		else
		{
			// Ids 1 to 3 show the complete canvas on a win and run the foul handling on a foul. An
			// id of 4 or more sorts p_info and slides in the end screen instead.
			if (id < 4)
			{
				if (win)
				{
					
					yield return new WaitForSeconds (waitTime);
					CompleteCanvas.enabled = true;
				}
				if (foul)
				{
					FoulRafree.GetComponent<Animator>().Play("Whistle");
					gameImage.overrideSprite = (Sprite)Resources.Load("NewGameUI/Counting/foul",typeof(Sprite));
					gameImage.enabled=true;
					// Foul analytics are sent only for id 1 or in practice.
					if(id == 1 || GameDirector.instance.Practice){
					 GameAnalytics.NewDesignEvent("GUI:Long Jump:foul", 1f);
					}
					if (Tutorial)
					{
					
						
						yield return new WaitForSeconds (4);
						GetComponent<MainGameController>().restart();

					}
					else
					{
				
						yield return new WaitForSeconds (1.5f);
						gameImage.enabled=false;
						FoulCanvas.enabled = true;

						players[0].GetComponent<HeroLongJumpScript>().enabled = false;
					}
				}


			}
			else
			{
				yield return new WaitForSeconds (waitTime);
				sortArray (p_info);
				EndCanvas.enabled = true;
				iTween.MoveFrom (endPopUpMenu, iTween.Hash ("x", 1000f, "time", 1.5f, "ignoretimescale", true));
				GetComponent<MainGameController>().nextButtonShow();
			}
		}

		// turnId takes the finished runner's id, which NextTurn uses as the index of the next
		// player to show. After id 2 finishes, players[1] is hidden and players[2] is shown.
		turnId = id;
		skipButtonClicked = false;
		skipButton.SetActive (false);
	}

	//calling next run
	public void NextTurn ()
	{
		if (Tutorial)
		{
			GetComponent<MainGameController>().restart();
		}
		else
		{
			CamReset.Invoke(0);
			// turnId must be at least 1 here, because turnId - 1 indexes players.
			int oldId = turnId - 1;
			Debug.Log ("oldId" + oldId);
			Debug.Log ("turnId" + turnId);
			players[oldId].SetActive (false);
			players[turnId].SetActive (true);
			CompleteCanvas.enabled = false;
			// raceStart runs again for the newly shown player, and because turnId is non-zero it
			// shows the skip button again.
			StartCoroutine ("raceStart");
			FoulCanvas.enabled = false;
		}
	}

	//skip turn and get distance
	public void skipTurn ()
	{
		CamReset.Invoke(1);
		float playerDistance;
		// The generated distance is based on the hero's covered distance, not on the skipped
		// runner's own jump.
		playerDistance = players [0].GetComponent<HeroLongJumpScript>().coverdDistance;
		Debug.Log ("playerDistance: " + playerDistance);
		skipButtonClicked = true;
		// Skipping acts only for turnId 1 to 3. Each branch passes turnId + 1 as the id, and the
		// AI name at index turnId - 1, to complete.
		if (turnId < 4)
		{
			float distanceToCover;
			//player 1


			if (turnId == 1)
			{
				// An AI whose max_count is below the hero's maxSpeed lands up to 1 short of the
				// hero. Otherwise it lands between the hero's distance and that distance plus the
				// speed gap: with a hero distance of 6, max_count 12 and maxSpeed 10, the range is
				// 6 to 8.
				if (players[1].GetComponent<LongJumpAI>().max_count < players[0].GetComponent<HeroLongJumpScript> ().maxSpeed)
				{
					distanceToCover = Random.Range (playerDistance - 1, playerDistance);
					complete (2, true, false, players[1].GetComponent<LongJumpAI>().AI_Name[0], distanceToCover,false);
				}
				else if (players[1].GetComponent<LongJumpAI>().max_count >= players[0].GetComponent<HeroLongJumpScript> ().maxSpeed)
				{
					distanceToCover = Random.Range (playerDistance, playerDistance + (players[1].GetComponent<LongJumpAI>().max_count - players[0].GetComponent<HeroLongJumpScript> ().maxSpeed));
					complete (2, true, false, players[1].GetComponent<LongJumpAI>().AI_Name[0], distanceToCover , false);
				}

			}

			//player 2

			if (turnId == 2)
			{
				// Turns 2 and 3 disable the runner's AI before generating the result, and they
				// place an exact tie of max_count and maxSpeed in the shorter range. Turn 1 sends
				// a tie to the upper range, which then collapses to exactly the hero's distance.
				players[2].GetComponent<LongJumpAI>().enabled = false;
				if (players[2].GetComponent<LongJumpAI>().max_count <= players[0].GetComponent<HeroLongJumpScript> ().maxSpeed)
				{
					distanceToCover = Random.Range (playerDistance - 1, playerDistance);
					complete (3, true, false, players[2].GetComponent<LongJumpAI>().AI_Name[1], distanceToCover,false);
				}
				else if (players[2].GetComponent<LongJumpAI>().max_count >= players[0].GetComponent<HeroLongJumpScript> ().maxSpeed)
				{
					distanceToCover = Random.Range (playerDistance, playerDistance + (players[2].GetComponent<LongJumpAI>().max_count - players[0].GetComponent<HeroLongJumpScript> ().maxSpeed));
					complete (3, true, false, players[2].GetComponent<LongJumpAI>().AI_Name[1], distanceToCover,false);
				}

			}

			//player 3

			if (turnId == 3)
			{
				players[3].GetComponent<LongJumpAI>().enabled = false;
				if (players[3].GetComponent<LongJumpAI>().max_count <= players[0].GetComponent<HeroLongJumpScript> ().maxSpeed)
				{
					distanceToCover = Random.Range (playerDistance - 1, playerDistance);
					complete (4, true, false, players[3].GetComponent<LongJumpAI>().AI_Name[2], distanceToCover,false);
				}
				else if (players[3].GetComponent<LongJumpAI>().max_count >= players[0].GetComponent<HeroLongJumpScript> ().maxSpeed)
				{
					distanceToCover = Random.Range (playerDistance, playerDistance + (players[3].GetComponent<LongJumpAI>().max_count - players[0].GetComponent<HeroLongJumpScript> ().maxSpeed));
					complete (4, true, false, players[3].GetComponent<LongJumpAI>().AI_Name[2], distanceToCover,false);
				}
			}


		}
	}

}
