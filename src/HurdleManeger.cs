/*
 * Runs one hurdle race scene from start-up to results. Start picks how the race begins: a tutorial
 * message, a three-second team selection, or an immediate start in practice. These paths lead to
 * StartRacePlease, which runs the raceStart countdown to the gun, starts timerTwo and raises
 * GameStartEvent. Update lays out hurdle rows in four lanes during the first frames. setNames
 * takes finishing results one at a time and uses nameCount as the finish position, and raceEnd
 * then shows the practice, tutorial or normal end screen. Pause and foul handling freeze
 * Time.timeScale and switch off runner components, and pauseClose switches them back on after a
 * pause.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameAnalyticsSDK;
using System;
using UnityEngine.UI;

public class HurdleManeger : MonoBehaviour {

	public float maxSpeed;
	/// <summary>
	/// X of the most recent hurdle row; hurdle_draw adds 20 before each spawn, and Update stops
	/// spawning once this reaches its threshold.
	/// </summary>
	float nextPosition;
	/// <summary>
	/// Count of finishers recorded by setNames. It is also the index into Names, Scores and
	/// endMenuScoreImages and picks the rank sprite. raceStart resets it to 0 one second after the
	/// gun.
	/// </summary>
	public int nameCount;
	public Text[] Names;
	public Text[] Scores;

	public Image GameRank;
	public Canvas Foul;
	public Canvas endPopUp;
	public Canvas Loading;
	public Canvas Pause;
	public Material[] teams;
	public AudioSource GameBG;
	public AudioSource endSound;
	public AudioSource GunSound;
	public AudioSource WhistleSound;
	public AudioSource Cheer;
	public AudioSource Sad;

	public Canvas TutorialCompleteCanvas;
	public Image[] LinesTutorial;
	public GameObject[] msgsTutorial;
	public Button ContinueTutorial;
	public bool Tutorial;
	public bool tapCheck;
	public Image TutorialCompleteImage;
	public Canvas Practice;
	public Text PracticeHeading;
	public Image PracticeStaminaImage;
	public Button[] PracticeMenuButtons;
	public Text raceStartText;

	/// <summary>
	/// Set once the first finisher has updated the AI history, so later finishers in the same race
	/// skip that update; raceStart clears it.
	/// </summary>
	public bool GameWinCheck = false;
	public bool camStart = false;
	public bool foulBool = false;

	/// <summary>
	/// Raised by raceStart at the moment the gun fires.
	/// </summary>
	public event Action GameStartEvent;

	public GameObject ribbon;
	public GameObject[] Players;
	public GameObject hurdle;
	public GameObject Hero;
	public GameObject[] AIHead;
	public GameObject crowd;
	public GameObject[] cameraStart;
	public GameObject[] cameraangle;

	public GameObject GunFire;
	public GameObject rafree;
	public GameObject FoulRafree;
	public GameObject PauseMenu;
	public GameObject endPopUpMenu;
	public GameObject[] endManuButtons;
	public GameObject[] endMenuScoreImages;


	public Canvas TeamselectionCanvas;
	public Canvas TutorialCanvas;

	public Sprite[] gameStartImages;
	public GameObject gameImage;

	/// <summary>
	/// Captured in Start so pause can put the menu back where it began, because pauseClose moves it
	/// down by 1000 and leaves it there.
	/// </summary>
	public Vector3 PausePos;
	public Vector3 hurdlePosition;
	public Vector3 hurdlePosition_AI_1;
	public Vector3 hurdlePosition_AI_2;
	public Vector3 hurdlePosition_AI_3;

	public bool showHintText;
	public GameObject Timer;


	void Awake()
	{

		Input.multiTouchEnabled = true;
		// Awake runs before Start, so in multiplayer the tutorial is marked complete before Start
		// asks MainGameController for the tutorial state.
		if (MultiplayerController.Instance.multiCheck) {
			GetComponent<MainGameController>().CompleteTutorial ();
		}
	}
	/// <summary>
	/// Swaps between the two start cameras: whichever one is inactive is switched on and given the
	/// rotation of the matching cameraangle entry, and the other is switched off.
	/// </summary>
	public void changeCame(){
		if (cameraStart [0].activeSelf) {
			cameraStart [1].SetActive (true);
			cameraStart [0].SetActive (false);
			cameraStart [1].transform.rotation=cameraangle[1].transform.rotation;
		} else {
			cameraStart [0].SetActive (true);
			cameraStart [1].SetActive (false);
			cameraStart [0].transform.rotation=cameraangle[0].transform.rotation;
		}
	}

	// Use this for initialization
	void Start () {
		Tutorial = GetComponent<MainGameController>().TutorialCheck();

		// MainGameController can begin the race at any time through this event, in addition to the
		// paths chosen below.
		GetComponent<MainGameController>().CanTapEvent += HandleCanTapEvent;
		// In a normal race with Turn 0 or less, team selection shows for 3 s and then the race
		// starts. In practice with a positive Turn, the race starts at once. In the tutorial, the
		// message shows and the race waits for TutorialMassageEnd. The remaining cases start
		// nothing here.
		if (!Tutorial) {
			if (!GameDirector.instance.Practice) {
				if (GameDirector.instance.Turn <= 0) {
						StartCoroutine ("TeamSelectedCanvas");


				} 
			} else {
				if (GameDirector.instance.Turn <= 0) {
				} else {
					HandleCanTapEvent ();
				}
			}
		} else {

			TutorialMassageShow ();
		}
		gameImage.SetActive (false);


			// Top speed comes from the stored skill of the selected team for the next game.
			maxSpeed = GameDirector.instance.GameStateManager.GetGameSkill (GameDirector.instance.SelectedTeam.id, GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue;
		
	

		PausePos = PauseMenu.transform.position;
		camStart = false;
		// Practice and tutorial races hide the crowd and every player after index 0, leaving the
		// hero alone on the track.
		if (GameDirector.instance.Practice || Tutorial) {
			crowd.SetActive (false);
			for (int i = 1; i < Players.Length; i++) {
				Players [i].SetActive (false);
			}
		}
		// Hurdles start past x = 710 and Update adds one row per frame while x is below 870.26:
		// rows at 730, 750, ..., 890, nine rows in all.
		nextPosition = 710f;
		ribbon = GameObject.Find ("ribben");
		hudleHeroNew.camFollow = true;
		// Pause and foul set the time scale to 0, so it is put back to 1 for a fresh scene.
		Time.timeScale = 1f;
		raceStartText.enabled = false;
	}
	/// <summary>
	/// Started by name so startGame can stop it. A tap during the 3 s wait calls startGame, which
	/// stops this before it reaches StartRacePlease, so the race starts only once.
	/// </summary>
	public IEnumerator TeamSelectedCanvas(){
		TeamselectionCanvas.enabled = true;
		yield return new WaitForSeconds (3f);
		TeamselectionCanvas.enabled=false;
		StartRacePlease ();

	}
	public void TutorialMassageShow(){
		TutorialCanvas.enabled = true;
	}

	void HandleCanTapEvent ()
	{
		StartRacePlease ();
	}
	public void StartRacePlease(){

	
		// Started by name so FoulCanvas can stop the countdown with StopCoroutine("raceStart").
		StartCoroutine ("raceStart");


	}
	public void startGame(){
		StopCoroutine ("TeamSelectedCanvas");
		TeamselectionCanvas.enabled = false;
	
		StartRacePlease ();
	}
	public void TutorialMassageEnd(){
		TutorialCanvas.enabled = false;
		StartRacePlease ();
	}
	/// <summary>
	/// Countdown timeline for a normal race: input and start image at 3 s, referee gun animation at
	/// 4 s, then gun sound, timer and hero run at 5 s, and the image is hidden at 6 s. A tutorial
	/// first adds a 1 s pause and a 2 s hint, so the gun fires at 8 s.
	/// </summary>
	public IEnumerator raceStart(){

		Players [0].GetComponent<hudleHeroNew> ().GameStop = false;
		Time.timeScale = 1f;
		gameImage.GetComponent<Image> ().overrideSprite = gameStartImages [0];
		GunFire.SetActive (false);
		yield return new WaitForSeconds (0f);
		if (Tutorial) {
			yield return new WaitForSeconds (1f);
			raceStartText.enabled = true;
			raceStartText.text = "wait for gun fire";
			yield return new WaitForSeconds (2f);
			raceStartText.enabled = false;
		}
		tapCheck = true;
		camStart = true;
		GameWinCheck = false;
		// Resets the shared camera target to x 0 for the start.
		cameraFollow.cameraPosition.x = 0f;
		yield return new WaitForSeconds (3f);
		// Player input only turns on 3 s into the countdown, so earlier taps do nothing here.
		Hero.GetComponent<InputHandler> ().enabled = true;
		gameImage.SetActive (true);

		yield return new WaitForSeconds (1f);
		rafree.GetComponent<Animator>().Play("gunfire");
		yield return new WaitForSeconds (1f);
		GunSound.Play ();
		gameImage.GetComponent<Image> ().overrideSprite = gameStartImages [1];
		GunFire.SetActive (true);
		// The timer starts with the gun, so finish times are measured from the gun rather than
		// from the countdown.
		GetComponent<timerTwo> ().startTime = true;
		Hero.GetComponent<hudleHeroNew> ().StartCoroutine (Hero.GetComponent<hudleHeroNew> ().startRun ());
		Debug.Log ("character is on");
		GameStartEvent ();
		yield return new WaitForSeconds (1f);
		gameImage.SetActive (false);
		// Clears the finish position count for this race.
		nameCount = 0;
		showHintText = true;
	}



	void Update () {
	// Runs hurdle_draw once per frame until the rows reach the threshold, so the whole course
	// exists within the first few frames.
	if (nextPosition < 870.26f)
	{
		hurdle_draw ();
		}
	}
	/// <summary>
	/// Advances 20 units and places one hurdle in each of four lanes at that x, separated by z. The
	/// stored position fields are overwritten on every row and end up holding the last row.
	/// </summary>
	void hurdle_draw()
	{

		float hurdle_range = 20f;

		nextPosition = nextPosition + hurdle_range;

		hurdlePosition = new Vector3 (nextPosition, 7.72f, -8.84f);
		Instantiate (hurdle, hurdlePosition, Quaternion.identity);

		hurdlePosition_AI_1 = new Vector3 (nextPosition, 7.83f, -7f);
		Instantiate (hurdle, hurdlePosition_AI_1, Quaternion.identity); 

		hurdlePosition_AI_2 = new Vector3 (nextPosition, 7.83f, -5.2f);
		Instantiate (hurdle, hurdlePosition_AI_2, Quaternion.identity);

		hurdlePosition_AI_3 = new Vector3 (nextPosition, 7.83f, -3.3f);
		Instantiate (hurdle, hurdlePosition_AI_3, Quaternion.identity); 
	}
	/// <summary>
	/// Pops gameStartImages[5] up from zero scale with a spring ease. After a 1 s delay its alpha
	/// fades to 0 over 0.4 s through alphaUpdateGameImage.
	/// </summary>
	public void NewRecord()
	{
		gameImage.transform.localScale = Vector3.zero;
		gameImage.GetComponent<Image> ().overrideSprite = gameStartImages [5];
		gameImage.SetActive (true);
		LeanTween.scale (gameImage, Vector3.one, 0.5f).setEase (LeanTweenType.easeSpring);
		iTween.ValueTo (gameImage.gameObject, iTween.Hash ("from", gameImage.GetComponent<Image> ().color.a, "to", 0f, "onupdate", "alphaUpdateGameImage", "onupdatetarget", gameObject, "time", 0.4f,"delay",1f));
	}
	/// <summary>
	/// iTween onupdate callback for the NewRecord fade; it receives the alpha for each step.
	/// </summary>
	void alphaUpdateGameImage(float newAlpha){
		gameImage.GetComponent<Image> ().color = new Color (TutorialCompleteImage.color.r, TutorialCompleteImage.color.g, TutorialCompleteImage.color.b, newAlpha);

	}
	/// <summary>
	/// PlayerID 1 marks the hero's own result. When nameCount is already 3, as for the fourth
	/// finisher, the timer stops. The time is rounded to two places, so 12.3456 becomes 12.35, and
	/// that same value is saved, posted and shown.
	/// </summary>
	public void setNames(string Name,bool winCheck,int PlayerID){
		if (nameCount == 3) {
			GetComponent<timerTwo> ().startTime = false;
		}
		float result = (float)Math.Round (gameObject.GetComponent<timerTwo> ().guitime, 2);
		if (PlayerID == 1) {
			// Normal race only. A hero with nameCount below 3 finished in the top three and gets
			// the win animation, a cheer and the rank sprite for that position, for example
			// "NewGameUI/Counting/1" for second place.
			if (!GameDirector.instance.Practice&&!Tutorial) {
				GetComponent<MainGameController> ().FaceBookGameTitle = "I am first in the 110M Hurdle Race with a finish time of " + result + " in Blocky Athletics";
				GetComponent<MainGameController> ().FaceBookGameDescription = "Did you know the first olympics race was held in Greece in 1896.";
				if (nameCount < 3) {
					Players [0].GetComponent<Animator> ().Play ("Win");
					GameRank.overrideSprite = (Sprite)Resources.Load ("NewGameUI/Counting/" + nameCount, typeof(Sprite));
					GameRank.enabled = true;
					Cheer.Play ();
				} else {
					
					Players [0].GetComponent<Animator> ().Play ("Lose");
					Sad.Play ();
				}
				GameDirector.instance.players_Info.SaveScorePrefs (GameDirector.instance.gameSelectionManager.GetNextGame().id,result,Name);
				GameDirector.instance.ScoreSaveOnLeaderBoard (result, "YOUR_LEADERBOARD_ID",GameDirector.instance.gameSelectionManager.GetNextGame().id);

				float dailyscore = GetComponent<MainGameController>().ScoreOfTheDay;
				// Lower times are better. With no positive daily score, any result becomes the
				// record; otherwise only a faster one does. For example, 13.9 beats 14.2 and
				// triggers NewRecord and the save.
				if (dailyscore > 0) {
					if (result < GetComponent<MainGameController>().ScoreOfTheDay) {
						NewRecord();
						gameObject.GetComponent<MainGameController> ().ChangeDailyScore (result,"Sec",Name);
						GameDirector.instance.SaveGameDailyScore ();
					}
				} else {
					NewRecord();
					gameObject.GetComponent<MainGameController> ().ChangeDailyScore (result,"Sec",Name);
					GameDirector.instance.SaveGameDailyScore ();
				}
				// Marks the hero's row in the end menu with a distinct background.
				endMenuScoreImages [nameCount].GetComponent<Image> ().overrideSprite = (Sprite)Resources.Load ("NewGameUI/New_Base/player_Score", typeof(Sprite));
			} else if (!Tutorial) {
				if (GetComponent<MainGameController> ().ChallengeTime > result) {
					GetComponent<MainGameController> ().FaceBookGameTitle = "New level achieved";
					GetComponent<MainGameController> ().FaceBookGameDescription = "I completed " + GetComponent<MainGameController> ().HeroLevel + " with a new high score of " + result;
					PracticeMenuButtons [0].gameObject.SetActive (false);
					PracticeMenuButtons [1].gameObject.SetActive (true);
					PracticeMenuButtons [2].gameObject.SetActive (true);
					Cheer.Play ();
					Players [0].GetComponent<Animator> ().Play ("Win");
					PracticeHeading.text = "Stamina Increased!";
					PracticeStaminaImage.overrideSprite = (Sprite)Resources.Load ("NewGameUI/Practice/IncreaseStem", typeof(Sprite));
					GetComponent<MainGameController> ().increasePlayerPower();
					LevelUpCelebration();
				} else {
					GetComponent<MainGameController> ().FaceBookGameTitle = "New level achieved";
					GetComponent<MainGameController> ().FaceBookGameDescription = "I completed " + GetComponent<MainGameController> ().HeroLevel + " with a new high score of " + result;
					PracticeMenuButtons [0].gameObject.SetActive (true);
					PracticeMenuButtons [1].gameObject.SetActive (false);
					PracticeMenuButtons [2].gameObject.SetActive (false);
					Sad.Play ();
					Players [0].GetComponent<Animator> ().Play ("Lose");
					PracticeHeading.text = "Failed to increase Stamina!";
					PracticeStaminaImage.overrideSprite = (Sprite)Resources.Load ("NewGameUI/Practice/NotIncrease", typeof(Sprite));

				}
			}
		}
		// Only the first finisher of a race against the AIs changes the AI win and loss history;
		// winCheck reports whether that first finisher won.
		if (!GameWinCheck && !GameDirector.instance.Practice && !Tutorial) {

			if (nameCount == 0) {
				GameWinCheck = true;
				if (winCheck) {
					GameDirector.instance.AIRecords.AILostHistory (GameDirector.instance.gameSelectionManager.GetNextGame().id,1);
					GameDirector.instance.AIRecords.AIWinReset (GameDirector.instance.gameSelectionManager.GetNextGame().id);
				} else {
					GameDirector.instance.AIRecords.AIWinHistory (GameDirector.instance.gameSelectionManager.GetNextGame().id,1);
					GameDirector.instance.AIRecords.AILostReset (GameDirector.instance.gameSelectionManager.GetNextGame().id);
				}
			}
		}
		// Fills one results row per finisher. Names over 6 characters are cut and given an
		// ellipsis, so "Sprinter" shows as "Sprint...".
		if (nameCount <= 3) {
			int nameLimit = 6;
			if (Name.Length > nameLimit) {
				Name = Name.Substring (0, nameLimit);
				Names [nameCount].text = Name+ "...";			
			} else {
				Names [nameCount].text = Name;
			}
			Scores [nameCount].text = result.ToString ();
			nameCount++;
		}
	}
	/// <summary>
	/// Shows gameStartImages[4] and tells MainGameController to level up; in practice, endPopUpShow
	/// hides the image again through CelebrationEnd.
	/// </summary>
	void LevelUpCelebration(){
		
		gameImage.GetComponent<Image> ().overrideSprite = gameStartImages [4];
		gameImage.SetActive (true);
		GetComponent<MainGameController>().LevelUp();


	}
	void CelebrationEnd(){
	
		gameImage.SetActive (false);
	}
	/// <summary>
	/// Clears the static follow flag so the hero stops steering the camera, and parks the camera at
	/// the ribbon found by name in Start.
	/// </summary>
	public void raceEnd()
	{
		hudleHeroNew.camFollow = false;
		StartCoroutine ("endPopUpShow");
		cameraFollow.cameraPosition.x = ribbon.transform.position.x;
	}
	/// <summary>
	/// Stops the player's timer, waits 2 s, then picks one ending. Practice shows its canvas 2 s
	/// later. Tutorial marks completion, pops up and fades the completion image, and starts
	/// RestartGame 5 s later. A normal race waits 2 s, stops the music and slides the end popup in
	/// from x 1000 over 1.5 s.
	/// </summary>
	public IEnumerator endPopUpShow()
	{
		// Practice saves a server time and starts a 7:59:59 timer; a win has already raised the
		// player's power in setNames.
		GetComponent<timerTwo> ().TimeStopPlayer = true;
		yield return new WaitForSeconds (2f);
		if (GameDirector.instance.Practice&&!Tutorial) {
			GameDirector.instance.ServerTimer.SaveTime (GameDirector.instance.gameSelectionManager.GetNextGame().id);
			Timer.GetComponent<Timer> ().TimeStart (7, 59, 59);
			yield return new WaitForSeconds (2f);
			CelebrationEnd ();
			GameRank.enabled = false;
			endPopUp.enabled = false;
			Practice.enabled = true;
			Loading.enabled = false;
			GameBG.Stop ();
			endSound.Play ();
			StopCoroutine ("endPopUpShow");
		} else if (Tutorial) {
			yield return new WaitForSeconds (2f);
			GetComponent<MainGameController> ().CompleteTutorial ();
			ContinueTutorial.enabled = true;
			TutorialCompleteCanvas.enabled = true;
			TutorialCompleteImage.gameObject.SetActive (true);
			LeanTween.scale (TutorialCompleteImage.gameObject, Vector3.one, 0.5f).setEase (LeanTweenType.easeSpring).setIgnoreTimeScale(true);
			yield return new WaitForSeconds (2f);
			iTween.ValueTo (TutorialCompleteImage.gameObject, iTween.Hash ("from", TutorialCompleteImage.color.a, "to", 0f, "onupdate", "alphaUpdate", "onupdatetarget", gameObject, "time", 0.4f));
			yield return new WaitForSeconds (1f);
			TutorialCompleteImage.gameObject.SetActive (false);
			StartCoroutine ("RestartGame");
			StopCoroutine ("endPopUpShow");
		} else {
			if (!GameDirector.instance.Practice) {
				yield return new WaitForSeconds (2f);
				GameRank.enabled = false;
				GameBG.Stop ();
				endSound.Play ();
				GetComponent<MainGameController> ().nextButtonShow ();
				endPopUp.enabled = true;
				iTween.MoveFrom (endPopUpMenu, iTween.Hash ("x", 1000f, "time", 1.5f, "ignoretimescale", true));
			}
		}
	}
	/// <summary>
	/// iTween onupdate callback for the tutorial completion fade; only the alpha changes.
	/// </summary>
	void alphaUpdate(float newAlpha){
		TutorialCompleteImage.color = new Color (TutorialCompleteImage.color.r, TutorialCompleteImage.color.g, TutorialCompleteImage.color.b, newAlpha);
	}


	public void StartResetCoroutine(){

		StartCoroutine ("RestartGame");
	}
	/// <summary>
	/// Slides the two tutorial lines and two messages past the screen edges in opposite directions
	/// over 0.5 s, ignoring time scale. Once they are off screen, it asks MainGameController to
	/// restart.
	/// </summary>
	IEnumerator RestartGame(){

		iTween.MoveTo (LinesTutorial [0].gameObject, iTween.Hash ("x", Screen.width + 700f, "time", 0.5f, "ignoretimescale", true));
		iTween.MoveTo (LinesTutorial [1].gameObject, iTween.Hash ("x", -(Screen.width + 700f), "time", 0.5f, "ignoretimescale", true));
		iTween.MoveTo (msgsTutorial [0], iTween.Hash ("x", (Screen.width + 700f), "time", 0.5f, "ignoretimescale", true));
		iTween.MoveTo (msgsTutorial [1], iTween.Hash ("x", -(Screen.width + 700f), "time", 0.5f, "ignoretimescale", true));
		yield return new WaitForSeconds (0.5f);
		GetComponent<MainGameController>().restart ();
			
	}
	/// <summary>
	/// The menu is reset to PausePos and animated in with ignoretimescale so it still moves after
	/// time is frozen. Players must hold the hero at index 0 and AIHurdle runners at indices 1 to
	/// 3.
	/// </summary>
	public void pause()
	{

		Hero.GetComponent<hudleHeroNew> ().gamePause = true;
		PauseMenu.transform.position = PausePos;
		Pause.enabled = true;
		GameAnalytics.NewDesignEvent ("GUI:Hurdle Race:Pause", 1);
		iTween.MoveFrom (PauseMenu, iTween.Hash ("y", 1000f, "time", 1f, "ignoretimescale", true));
		Time.timeScale = 0;
		Players [0].GetComponent<hudleHeroNew> ().enabled = false;
		Players [1].GetComponent<AIHurdle> ().enabled = false;
		Players [2].GetComponent<AIHurdle> ().enabled = false;
		Players [3].GetComponent<AIHurdle> ().enabled = false;

	}
	/// <summary>
	/// The time scale is restored before pauseCloseEnum starts, because its WaitForSeconds runs on
	/// scaled time and would never finish at 0. The menu slides down 1000 in the meantime.
	/// </summary>
	public void pauseClose()
	{
		Hero.GetComponent<hudleHeroNew> ().gamePause = false;
		GameAnalytics.NewDesignEvent ("GUI:Hurdle Race:resume", 1);
		Time.timeScale = 1;
		iTween.MoveBy (PauseMenu, iTween.Hash ("y", -1000f, "time", 1f, "ignoretimescale", true));
		StartCoroutine (pauseCloseEnum ());

	}
	/// <summary>
	/// After 0.2 s, hides the pause canvas and re-enables the hero and the three AI runners that
	/// pause disabled.
	/// </summary>
	IEnumerator pauseCloseEnum(){
		yield return new WaitForSeconds (0.2f);
		Debug.Log ("pause close enum called");
		Pause.enabled = false;
		Players [0].GetComponent<hudleHeroNew> ().enabled = true;
		Players [1].GetComponent<AIHurdle> ().enabled = true;
		Players [2].GetComponent<AIHurdle> ().enabled = true;
		Players [3].GetComponent<AIHurdle> ().enabled = true;
		yield return new WaitForSeconds (0f);

	}
	/// <summary>
	/// Stops raceStart by name, so a foul during the countdown prevents the gun, the timer and
	/// GameStartEvent; foulBool records that a foul happened.
	/// </summary>
	public void FoulCanvas()
	{
		StartCoroutine ("foulCanvasShow");
		StopCoroutine ("raceStart");
		foulBool = true;
		FoulRafree.GetComponent<Animator> ().Play ("Whistle");
	}
	/// <summary>
	/// The whistle sounds at 0.5 s and the foul image shows at 1.5 s. Outside the tutorial, 1.5 s
	/// later the image is hidden, the hero is disabled, the Foul canvas is shown and time is
	/// frozen. In the tutorial, the hint is hidden and the scene reloads about 2.5 s later.
	/// </summary>
	IEnumerator foulCanvasShow()
	{
		GameAnalytics.NewDesignEvent ("GUI:Race:foul", 1);
		yield return new WaitForSeconds (0.5f);
		WhistleSound.Play ();
		yield return new WaitForSeconds (1f);
		gameImage.GetComponent<Image> ().overrideSprite = gameStartImages [3];
		gameImage.SetActive (true);
		if (!Tutorial) {

			yield return new WaitForSeconds (1.5f);
			gameImage.SetActive (false);
			Players [0].GetComponent<hudleHeroNew> ().enabled = false;
			Foul.enabled = true;

			Time.timeScale = 0;
		} else {
			raceStartText.enabled = false;
			yield return new WaitForSeconds (1f);
			StartCoroutine (tutorialFoul ());
		}
		
	}
	/// <summary>
	/// Reloads the scene of the next game's first subgame after 1.5 s.
	/// </summary>
	IEnumerator tutorialFoul()
	{
		yield return new WaitForSeconds (1.5f);
		gameImage.SetActive (false);
		Application.LoadLevel (GameDirector.instance.gameSelectionManager.GetNextGame().subgames[0].sceneName);
	}

}
