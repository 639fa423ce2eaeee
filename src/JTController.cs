/*
 * Runs one javelin-throw scene. Start picks a tutorial, a team-intro or a scoreboard-recap path,
 * and each of these ends in raceStart, which hands control to the hero. complete receives each
 * throw. In a normal match it stores the hero's turn in GameDirector.instance.HeroTurnInfo, shows
 * the scoreboard, and either reloads the scene for another throw or, after the third, builds and
 * sorts a four-row results table. In practice it compares the distance with a challenge value and
 * shows a win or lose popup. GameDirector.instance.Turn carries the turn count across scene
 * reloads, while p_info and nextSlot start fresh in each scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;
using GameAnalyticsSDK;

/// <summary>
/// Expects MainGameController on the same GameObject; almost every step reads from it or calls into
/// it through GetComponent.
/// </summary>
public class JTController : MonoBehaviour
{
    /// <summary>
    /// Index 0 holds the hero's heroJavelinThrow and indexes 1 to 3 hold JavlinAIScript components;
    /// pause, skipTurn and completePopUpShow address them by these fixed positions.
    /// </summary>
    public GameObject[] players;
    public Canvas FoulCanvas;
    public Canvas EndCanvas;
    public Canvas SelectedTeamCanvas;
    public GameObject endPopUpMenu;
    public Canvas PauseCanvas;
    public GameObject PauseMenu;
    public Canvas Loading;
    public GameObject[] Sounds;
    public Canvas CompleteCanvas;
    public Text CompleteCanvasText;
    public Text CompleteCanvasHead;

    /// <summary>
    /// Set by completePopUpShow to the id it was given. NextTurn uses turnId - 1 and turnId as
    /// indexes into players, and skipTurn branches on values 1 to 3.
    /// </summary>
    public int turnId;
    /// <summary>
    /// Next free index in p_info, starting at 0 for each scene instance; GetHeroScores and
    /// SetScores are the only writers.
    /// </summary>
    int nextSlot = 0;

    /// <summary>
    /// Results table of four ScoreModel rows, the hero plus three rivals; sortArray reorders it in
    /// place by descending score before it is shown.
    /// </summary>
    ScoreModel[] p_info = new ScoreModel[4];
    float[] tempArray;

    /// <summary>
    /// gameStart turns true in raceStart and false on a foul, a skip or NextTurn. nextButtonShow
    /// stops completePopUpShow from opening the end canvas twice.
    /// </summary>
    public bool gameStart, nextButtonShow;

    public bool camFollow = true;

    public Camera[] cams;
    public GameObject crowd;
    public Canvas Practice;
    public Text[] Names;
    public Text[] Scores;
    public bool GameWinCheck;

    public GameObject[] javelins;
    public GameObject skipButton;
    public bool skipButtonClicked;
    /// <summary>
    /// Resting position of the pause menu, captured in Start. pause moves the menu back here
    /// because pauseClose leaves it shifted 1000 units down.
    /// </summary>
    public Vector3 PausePos;
    public GameObject[] endManuButtons;
    public GameObject[] endMenuScoreImages;

    public Camera initalCamPos;

    public Image gameImage;
    public Sprite[] gameImageSprite;
    public GameObject Timer;

    /// <summary>
    /// One text per hero turn, indexed by GameDirector.instance.Turn. In the normal flow that index
    /// runs from 0 to 2.
    /// </summary>
    public Text[] HeroTurnScors;
    public GameObject ScoreBoard;
    /// <summary>
    /// Per-turn distance markers; their x is set from the stored FlagPosition of that turn.
    /// </summary>
    public GameObject[] MarkFlags;
    public GameObject JavelinPosition;

    public bool Tutorial;
    public Canvas TutorialCanvas;
    public Text PracticeHeading;
    public Image PracticeStaminaImage;

    public Text raceStartText;

    public Canvas TutorialCompleteCanvas;
    public Image[] LinesTutorial;
    public GameObject[] msgsTutorial;
    public Button ContinueTutorial;

    public GameObject FoulRafree;
    public Image TutorialCompleteImage;

    public Button[] PracticeMenuButtons;

    public AudioSource GameBG, endSound, WhistleSound, Cheer, Sad;

    private static Action<bool> SignInCallback;

    void Awake()
    {
        Input.multiTouchEnabled = true;
    }

    // Use this for initialization
    void Start()
    {

        // Tutorial is decided first, because every later branch in Start and in complete reads it.
        Tutorial = GetComponent<MainGameController>().TutorialCheck();
        PausePos = PauseMenu.transform.position;

        // Each CanTapEvent starts raceStart.
        GetComponent<MainGameController>().CanTapEvent += HandleCanTapEvent;
        turnId = 0;
        skipButton.SetActive(false);
        // Not tutorial and not practice: turn 0 shows the team canvas and later turns show a recap
        // of earlier throws. Practice hides the crowd. On practice turn 0 no coroutine starts
        // here, so the race starts only through startGame or CanTapEvent.
        if (!Tutorial)
        {
            if (!GameDirector.instance.Practice)
            {
                if (GameDirector.instance.Turn <= 0)
                {
                    // Started by name, so startGame can stop it with
                    // StopCoroutine("TeamSelectedCanvas").
                    StartCoroutine("TeamSelectedCanvas");
                }
                else
                {
                    StartCoroutine("ScoreBoardStartShowing");
                }
            }
            else
            {
                crowd.SetActive(false);
                if (GameDirector.instance.Turn > 0)
                {
                    StartCoroutine("ScoreBoardStartShowing");
                }
            }
        }
        else
        {
            TutorialMassageShow();
        }
        nextButtonShow = false;

        // Time.timeScale is global and survives scene loads, so it is set back to 1 here in case
        // pause left it at 0.
        Time.timeScale = 1;

        raceStartText.enabled = false;
        // Places the game camera at the inspector-assigned start position before any throw.
        GetComponent<MainGameController>().cameraPositionFunction(initalCamPos.transform.position);

    }

    private void HandleCanTapEvent()
    {
        StartCoroutine(raceStart());
    }

    public void TutorialMassageShow()
    {
        // Only shows the canvas. The race begins when TutorialMassageEnd is called.
        TutorialCanvas.enabled = true;
    }

    public void TutorialMassageEnd()
    {
        TutorialCanvas.enabled = false;
        StartCoroutine(raceStart());
    }

    /// <summary>
    /// Shows the team canvas for 3 seconds and then starts the race. startGame can cut the wait
    /// short.
    /// </summary>
    public IEnumerator TeamSelectedCanvas()
    {
        SelectedTeamCanvas.enabled = true;
        yield return new WaitForSeconds(3.0f);
        StartCoroutine(raceStart());
    }

    /// <summary>
    /// Redraws the throws made so far after a scene reload. With Turn = 2, rows 0 and 1 get their
    /// scores. A flag shows only for a nonzero FlagPosition, and foul turns store 0 (see complete).
    /// </summary>
    public IEnumerator ScoreBoardStartShowing()
    {
        for (int i = 0; i < GameDirector.instance.Turn; i++)
        {
            HeroTurnScors[i].text = GameDirector.instance.HeroTurnInfo[i].PlayerScore.ToString();

            if (GameDirector.instance.HeroTurnInfo[i].FlagPosition > 0 || GameDirector.instance.HeroTurnInfo[i].FlagPosition < 0)
            {
                MarkFlags[i].transform.position = new Vector3(GameDirector.instance.HeroTurnInfo[i].FlagPosition, MarkFlags[i].transform.position.y, MarkFlags[i].transform.position.z);
                MarkFlags[i].SetActive(true);
            }
        }
        ScoreBoard.SetActive(true);
        yield return new WaitForSeconds(3.0f);
        StartCoroutine(raceStart());
    }

    /// <summary>
    /// Stops both intro coroutines by name, which works only because Start launched them by string,
    /// then starts the race at once.
    /// </summary>
    public void startGame()
    {
        StopCoroutine("TeamSelectedCanvas");
        StopCoroutine("ScoreBoardStartShowing");
        StartCoroutine(raceStart());
    }


    /// <summary>
    /// Switches to camera 0 with following on, turns camera 1 off and prompts the hero to tap.
    /// WaitForSeconds(0) still waits a frame before the intro UI is hidden and gameStart is raised.
    /// </summary>
    public IEnumerator raceStart()
    {
        cams[0].GetComponent<cameraFollow>().CamNotFollow = false;
        cams[0].enabled = true;
        cams[1].enabled = false;
        GameWinCheck = false;
        players[0].GetComponent<heroJavelinThrow>().TapShowCall();
        yield return new WaitForSeconds(0.0f);
        SelectedTeamCanvas.enabled = false;
        ScoreBoard.SetActive(false);
        gameStart = true;
        Debug.Log("character is on");
        
    }

    /// <summary>
    /// Writes p_info into the end table row by row in its current order, so it must run after
    /// sorting; sortArray calls it for that reason.
    /// </summary>
    private void setName()
    {
        int maxNameLength = 6;              //Maximum number of name characters shown before the name is cut off
        for (int i = 0; i < Names.Length; i++)
        {
            //if socre of top value is like 67.222 then round off it to 1 char after point so the new value will be 67.2
            // convert double to float so i dont get error while UI setting
            double roundedScore = System.Math.Round(p_info[i].PlayerScore, 1);
            float value = (float)roundedScore;

            // PlayerId 1 marks the hero both in GetHeroScores and in SetScores when nextSlot is 0. The
            // hero's row gets the highlight sprite and drives leaderboard posting and share text.
            if (p_info[i].PlayerId == 1) // Trying to find the score of player 1 if true then
            {
                // Scores go to the leaderboard only in a real match, never in practice or the
                // tutorial.
                if(!GameDirector.instance.Practice && !Tutorial){
                    GameDirector.instance.ScoreSaveOnLeaderBoard(value, "LEADERBOARD_ID_PLACEHOLDER", GameDirector.instance.gameSelectionManager.GetNextGame().id);
                }

                if (GameDirector.instance.Practice){
                    GetComponent<MainGameController>().FaceBookGameTitle = "New level achieved";
                    GetComponent<MainGameController>().FaceBookGameDescription = "I completed " + GetComponent<MainGameController>().HeroLevel + " with a new high score of " + roundedScore;
                }
                else
                {
                    GetComponent<MainGameController>().FaceBookGameTitle = "I achieved a distance of  " + roundedScore + "M in Javelin Throw in Blocky Athletics";
                    GetComponent<MainGameController>().FaceBookGameDescription = "Did you know the first javelin throw was part of pentathlon of the Ancient Olympic Games in 708BC. Find more facts like this in Blocky Athletics";
                }

                // The highlight sprite goes on row i after sorting, so it follows the hero's rank
                // and not slot 0.
                endMenuScoreImages[i].GetComponent<Image>().overrideSprite = (Sprite)Resources.Load("NewGameUI/New_Base/player_Score", typeof(Sprite));
            }

            // Names longer than six characters are cut and marked, so "Alexander" becomes
            // "Alexan...".
            if (p_info[i].PlayerName.Length > maxNameLength)
            {
                string shortName = p_info[i].PlayerName.Substring(0, maxNameLength); // setting the name to UI
                Names[i].text = shortName + "...";
            }
            else
            {
                Names[i].text = p_info[i].PlayerName;
            }
            Scores[i].text = roundedScore.ToString();
        }
    }

	/// <summary>
	/// Descending bubble sort: n - 1 passes, each swapping adjacent rows whose left score is
	/// smaller. Equal scores are never swapped and keep their order. Trace with [40,55,50,60]: pass
	/// one gives [55,50,60,40], pass two gives [55,60,50,40], pass three gives [60,55,50,40]. It
	/// ends by calling setName, so each sort also refreshes the table.
	/// </summary>
	public void sortArray(ScoreModel[] arrayData){
        for (int i = 0, j; i < arrayData.Length - 1; i++)
        {
            for (j = 0; j < arrayData.Length - 1; j++)
            {
                if (arrayData[j].PlayerScore < arrayData[j + 1].PlayerScore)
                {
                    exchange(arrayData, j, j + 1);
                }
            }
        }
        setName();
    }

    /// <summary>
    /// Swaps two references in place; the ScoreModel objects themselves are untouched.
    /// </summary>
    public void exchange(ScoreModel[] data, int current, int next)
    {
        ScoreModel temp = data[current];
        data[current] = data[next];
        data[next] = temp;
    }

    public bool Authenticated
    {
        // Reads Unity's Social API local user; false whenever no platform user is signed in.
        get { return Social.Active.localUser.authenticated; }
    }

    /// <summary>
    /// Reports only while Authenticated is true and otherwise does nothing. The cast to long cuts
    /// off the fraction, so 67.9 is reported as 67. setName calls
    /// GameDirector.instance.ScoreSaveOnLeaderBoard, not this method.
    /// </summary>
    public void ScoreSaveOnLeaderBoard(float Score)
    {
        if (Authenticated)
        {
            // The callback only logs the outcome; a failed report is not retried.
            Social.ReportScore((long)Score, "LEADERBOARD_ID_PLACEHOLDER", (bool success) =>
            {
                if (success)
                {
                    Debug.Log("Login successful!");
                }
                else
                {
                    Debug.LogWarning("Failed to sign in with Google Play Games.");
                }
            });
        }
    }

    /// <summary>
    /// Adds one rival row. The PlayerId argument is used only to look up the rival's name; the
    /// stored id is nextSlot + 1.
    /// </summary>
    public void SetScores(int PlayerId)
    {
        // The float power is truncated to an int level, so 3.7 selects case 3.
        int heroLevel = (int)GetComponent<MainGameController>().user_converted_power;
        string rivalName = GameDirector.instance.players_Info.PlayerNames(GameDirector.instance.gameSelectionManager.GetNextGame().id, PlayerId);
        float rivalScore = 0f;

        // Level L draws from Random.Range(30 + 5L, 45 + 5L), so level 4 gives 50 to 65. A level
        // outside 0 to 10 matches no case and leaves rivalScore at 0.
        switch (heroLevel)
        {
            case 0:
                rivalScore = UnityEngine.Random.Range(30f, 45f);
                Debug.Log("Level of hero " + heroLevel);
                break;
            case 1:
                rivalScore = UnityEngine.Random.Range(35f, 50f);
                Debug.Log("Level of hero " + heroLevel);
                break;
            case 2:
                rivalScore = UnityEngine.Random.Range(40f, 55f);
                Debug.Log("Level of hero " + heroLevel);
                break;
            case 3:
                rivalScore = UnityEngine.Random.Range(45f, 60f);
                Debug.Log("Level of hero " + heroLevel);
                break;
            case 4:
                rivalScore = UnityEngine.Random.Range(50f, 65f);
                Debug.Log("Level of hero " + heroLevel);
                break;
            case 5:
                rivalScore = UnityEngine.Random.Range(55f, 70f);
                Debug.Log("Level of hero " + heroLevel);
                break;
            case 6:
                rivalScore = UnityEngine.Random.Range(60f, 75f);
                Debug.Log("Level of hero " + heroLevel);
                break;
            case 7:
                rivalScore = UnityEngine.Random.Range(65f, 80f);
                Debug.Log("Level of hero " + heroLevel);
                break;
            case 8:
                rivalScore = UnityEngine.Random.Range(70f, 85f);
                Debug.Log("Level of hero " + heroLevel);
                break;
            case 9:
                rivalScore = UnityEngine.Random.Range(75f, 90f);
                Debug.Log("Level of hero " + heroLevel);
                break;
            case 10:
                rivalScore = UnityEngine.Random.Range(80f, 95f);
                Debug.Log("Level of hero " + heroLevel);
                break;
        }
        // nextSlot fills p_info in call order. GameComplete adds the hero first and then three rivals, so
        // p_info's four slots hold exactly one event. A second GameComplete in the same scene
        // would index past the array.
        p_info[nextSlot] = new ScoreModel(GameDirector.instance.gameSelectionManager.GetNextGame().id, nextSlot + 1, rivalName, rivalScore, JavelinPosition.transform.position.x);
        nextSlot++;
    }

    /// <summary>
    /// Takes the hero's best distance over the three stored turns. The running maximum starts at 0,
    /// so turns of 42.1, 0 and 47.35 give 47.35, and three non-positive turns give 0. The name
    /// comes from turn 0 and the id is fixed at 1.
    /// </summary>
    void GetHeroScores()
    {
        double score = 0.0;
        for (int i = 0; i < 3; i++)
        {
            if (GameDirector.instance.HeroTurnInfo[i].PlayerScore > score)
            {
                score = GameDirector.instance.HeroTurnInfo[i].PlayerScore;
            }
        }
        p_info[nextSlot] = new ScoreModel(GameDirector.instance.gameSelectionManager.GetNextGame().id, 1, GameDirector.instance.HeroTurnInfo[0].PlayerName, score, JavelinPosition.transform.position.x);
        nextSlot++;
    }

    /// <summary>
    /// After 3 seconds it reloads the first subgame scene. GameDirector.instance.Turn has already
    /// been raised by then, so the new scene's Start shows the scoreboard recap.
    /// </summary>
    IEnumerator ResetingGame()
    {
        yield return new WaitForSeconds(3.0f);
        Application.LoadLevel(GameDirector.instance.gameSelectionManager.GetNextGame().subgames[0].sceneName);
    }

    /// <summary>
    /// Runs after the third throw. The scoreboard, raised at 2 seconds by CallingScoreBoared, is
    /// hidden at 3 seconds. The background music is found by object name and shut down through
    /// BGSoundDontDestroy. After another second the table is filled with the hero first and then
    /// the three Selected_AI_Id rivals, sorted, and the end canvas is shown.
    /// </summary>
    IEnumerator GameComplete()
    {
        yield return new WaitForSeconds(3.0f);
        ScoreBoard.SetActive(false);
        GameBG = GameObject.Find("backgroundsound").GetComponent<AudioSource>();                 //Find the background sound Audio Source Object in Scene by name
        StartCoroutine(GameBG.GetComponent<BGSoundDontDestroy>().DestroyObject());
        yield return new WaitForSeconds(1.0f);
        GetComponent<MainGameController>().nextButtonShow();
        GetHeroScores();
        for (int i = 0; i < 3; i++)
        {
            SetScores(GameDirector.instance.Selected_AI_Id[i]);
        }
        sortArray(p_info);
        EndCanvas.enabled = true;
    }

    /// <summary>
    /// Pops the banner from scale 0 to 1 in 0.5 seconds. After a 1 second delay iTween fades the
    /// alpha to 0 over 0.4 seconds. The per-step and completion callbacks are named strings on this
    /// GameObject, so renaming alphaUpdateGameImage or ResetField breaks the fade.
    /// </summary>
    public void NewRecord()
    {

        gameImage.gameObject.transform.localScale = Vector3.zero;
        gameImage.overrideSprite = (Sprite)Resources.Load("NewGameUI/Counting/New record", typeof(Sprite));
        gameImage.enabled = true;
        LeanTween.scale(gameImage.gameObject,Vector3.one,0.5f).setEase(LeanTweenType.easeOutQuad);
        iTween.ValueTo(gameImage.gameObject, iTween.Hash("from", gameImage.GetComponent<Image>().color.a, "to", 0.0f, "onupdate", "alphaUpdateGameImage", "onupdatetarget", this.gameObject, "time", 0.4f, "delay", 1f, "oncomplete", "ResetField", "oncompletetarget", this.gameObject));
    }

    void ResetField()
    {
        gameImage.enabled = false;
        // Restores full alpha, but takes the RGB from TutorialCompleteImage, so gameImage gets
        // that image's tint.
        gameImage.GetComponent<Image>().color = new Color(TutorialCompleteImage.color.r, TutorialCompleteImage.color.g, TutorialCompleteImage.color.b, 1f);
    }

    void alphaUpdateGameImage(float newAlpha)
    {
        gameImage.GetComponent<Image>().color = new Color(TutorialCompleteImage.color.r, TutorialCompleteImage.color.g, TutorialCompleteImage.color.b, newAlpha);
    }

    /// <summary>
    /// Tutorial: a clean throw finishes the tutorial and a foul restarts it. Normal match: records
    /// the hero's turn and moves to the next turn or the end. Practice: compares DistanceCoverd
    /// with the challenge value.
    /// </summary>
    public void complete(int id, bool win, bool foul, string Name, float DistanceCoverd, bool winCheck)
    {
        if (Tutorial)
        {
            if(!foul)
            {
                StartCoroutine("TutorialComplete");
            }
            else
            {
                StartCoroutine("RestartTutorial");
                StartCoroutine("PlayWhistle");
            }
        }
        else
        {
            if (!GameDirector.instance.Practice)
            {
                // This path already excludes the tutorial, so the Tutorial test here is always
                // true. Only clean throws above the stored daily score trigger the record banner.
                if (!Tutorial && !foul && DistanceCoverd > GetComponent<MainGameController>().ScoreOfTheDay)
                {
                    NewRecord();
                    gameObject.GetComponent<MainGameController>().ChangeDailyScore(DistanceCoverd, "Meter", Name);
                    GameDirector.instance.SaveGameDailyScore();
                }
                // Foul feedback: the referee's whistle animation, the foul sprite and an analytics
                // event at once, with the whistle sound 0.5 seconds later from PlayWhistle.
                if (foul)
                {
                    FoulRafree.GetComponent<Animator>().Play("Whistle");
                    gameImage.overrideSprite = (Sprite)Resources.Load("NewGameUI/Counting/foul", typeof(Sprite));
                    gameImage.enabled = true;
                    GameAnalytics.NewDesignEvent("GUI:javlin:foul", 1);
                    gameStart = false;
                    StartCoroutine("PlayWhistle");
                }

                // A foul still stores its distance as the turn's score; only the flag position
                // below is set to 0.
                double Score = DistanceCoverd;
                
                for (int i = 0; i < GameDirector.instance.Turn; i++)
                {
                    HeroTurnScors[i].text = GameDirector.instance.HeroTurnInfo[i].PlayerScore.ToString();
                    if (GameDirector.instance.HeroTurnInfo[i].FlagPosition > 0 || GameDirector.instance.HeroTurnInfo[i].FlagPosition < 0)
                    {
                        MarkFlags[i].transform.position = new Vector3(GameDirector.instance.HeroTurnInfo[i].FlagPosition, MarkFlags[i].transform.position.y, MarkFlags[i].transform.position.z);
                        MarkFlags[i].SetActive(true);
                    }
                }
                // Rounded to two places, so 48.567 shows as 48.57.
                HeroTurnScors[GameDirector.instance.Turn].text = (System.Math.Round(Score, 2)).ToString();
                // The scoreboard appears at 2 seconds, one second before ResetingGame reloads the
                // scene at 3 seconds.
                StartCoroutine("CallingScoreBoared");
                // Turns 0 and 1 reload for another throw and turn 2 ends the match, which gives
                // the three throws that GetHeroScores reads.
                if (GameDirector.instance.Turn < 2)
                {
                    StartCoroutine("ResetingGame");
                    Debug.Log("turn count " + GameDirector.instance.Turn);
                }
                else
                {
                    StartCoroutine("GameComplete");
                }
                // This write and the Turn increment come after the coroutines start. Each
                // coroutine waits before reading any state, so ResetingGame and GameComplete see
                // the updated values.
                if (foul)
                {
                    GameDirector.instance.HeroTurnInfo[GameDirector.instance.Turn] = new ScoreModel(GameDirector.instance.gameSelectionManager.GetNextGame().id, 1, Name, (System.Math.Round(Score, 2)), 0f);
                }
                else
                {
                    GameDirector.instance.HeroTurnInfo[GameDirector.instance.Turn] = new ScoreModel(GameDirector.instance.gameSelectionManager.GetNextGame().id, 1, Name, (System.Math.Round(Score, 2)), JavelinPosition.transform.position.x);
                }
                // Turn lives in GameDirector, so the count survives the scene reload.
                GameDirector.instance.Turn = GameDirector.instance.Turn + 1;
            }
            else
            {
                // Practice wins once the distance reaches the challenge value. With a challenge of
                // 50, a throw of 49.9 is recorded as a turn, while 50.0 goes straight to
                // WinPractice and is not recorded.
                float challenge = GetComponent<MainGameController>().ChallengeTime;
                if (DistanceCoverd < challenge)
                {
                    if (foul)
                    {
                        FoulRafree.GetComponent<Animator>().Play("Whistle");
                        gameImage.overrideSprite = (Sprite)Resources.Load("NewGameUI/Counting/foul", typeof(Sprite));
                        gameImage.enabled = true;
                        GameAnalytics.NewDesignEvent("GUI:javlin:foul", 1);
                        gameStart = false;
                        StartCoroutine("PlayWhistle");
                    }

                    double Score = DistanceCoverd;
                    
                    for (int i = 0; i < GameDirector.instance.Turn; i++)
                    {
                        HeroTurnScors[i].text = GameDirector.instance.HeroTurnInfo[i].PlayerScore.ToString();
                        if (GameDirector.instance.HeroTurnInfo[i].FlagPosition > 0 || GameDirector.instance.HeroTurnInfo[i].FlagPosition < 0)
                        {
                            MarkFlags[i].transform.position = new Vector3(GameDirector.instance.HeroTurnInfo[i].FlagPosition, MarkFlags[i].transform.position.y, MarkFlags[i].transform.position.z);
                            MarkFlags[i].SetActive(true);
                        }
                    }
                    HeroTurnScors[GameDirector.instance.Turn].text = (System.Math.Round(Score, 2)).ToString();
                    StartCoroutine("CallingScoreBoared");
                    if (GameDirector.instance.Turn < 2)
                    {
                        StartCoroutine("ResetingGame");
                        Debug.Log("turn count " + GameDirector.instance.Turn);
                    }
                    else
                    {
                        // Three throws below the challenge end practice with the lose popup
                        // instead of the results table.
                        StartCoroutine("LosePractice");
                    }
                    if (foul)
                    {
                        GameDirector.instance.HeroTurnInfo[GameDirector.instance.Turn] = new ScoreModel(GameDirector.instance.gameSelectionManager.GetNextGame().id, 1, Name, (System.Math.Round(Score, 2)), 0f);
                    }
                    else
                    {
                        GameDirector.instance.HeroTurnInfo[GameDirector.instance.Turn] = new ScoreModel(GameDirector.instance.gameSelectionManager.GetNextGame().id, 1, Name, (System.Math.Round(Score, 2)), JavelinPosition.transform.position.x);
                    }
                    GameDirector.instance.Turn = GameDirector.instance.Turn + 1;

                }
                else
                {
                    StartCoroutine("WinPractice");
                }
            }
        }
    }

    IEnumerator CallingScoreBoared()
    {
        // Delays the scoreboard so the throw's own feedback is seen first.
        yield return new WaitForSeconds(2.0f);
        ScoreBoard.SetActive(true);
    }

    /// <summary>
    /// Disables the continue button during the first 2 seconds, then marks the tutorial done. The
    /// image scales in while ignoring timeScale and fades over 0.4 seconds through alphaUpdate. It
    /// is hidden after 1 second, and RestartGame runs.
    /// </summary>
    public IEnumerator TutorialComplete()
    {
        ContinueTutorial.enabled = false;
        yield return new WaitForSeconds(2.0f);
        GetComponent<MainGameController>().CompleteTutorial();
        ContinueTutorial.enabled = true;
        TutorialCompleteCanvas.enabled = true;
        TutorialCompleteImage.gameObject.SetActive(true);
        LeanTween.scale(TutorialCompleteImage.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutQuad).setIgnoreTimeScale(true);
        yield return new WaitForSeconds(2.0f); 
        iTween.ValueTo(TutorialCompleteImage.gameObject, iTween.Hash("from", TutorialCompleteImage.color.a, "to", 0.0f, "onupdate", "alphaUpdate", "onupdatetarget", this.gameObject, "time", 0.4f));
        yield return new WaitForSeconds(1.0f);
        TutorialCompleteImage.gameObject.SetActive(false);
        StartCoroutine("RestartGame");
    }

    void alphaUpdate(float newAlpha)
    {
        TutorialCompleteImage.color = new Color(TutorialCompleteImage.color.r, TutorialCompleteImage.color.g, TutorialCompleteImage.color.b, newAlpha);
    }

    /// <summary>
    /// Public entry for starting RestartGame by name.
    /// </summary>
    public void StartResetCoroutine()
    {
        StartCoroutine("RestartGame");
    }

    IEnumerator PlayWhistle()
    {
        yield return new WaitForSeconds(0.5f);
        WhistleSound.Play();
    }

    /// <summary>
    /// Slides the tutorial lines and messages off opposite screen edges, then waits 0.5 seconds by
    /// summing unscaledDeltaTime. Both the tweens and the wait ignore timeScale, so the restart
    /// also happens while the game is paused.
    /// </summary>
    IEnumerator RestartGame()
    {
        iTween.MoveTo(LinesTutorial[0].gameObject, iTween.Hash("x", Screen.width + 700f, "time", 0.5f, "ignoretimescale", true));
        iTween.MoveTo(LinesTutorial[1].gameObject, iTween.Hash("x", -(Screen.width + 700f), "time", 0.5f, "ignoretimescale", true));
        iTween.MoveTo(msgsTutorial[0], iTween.Hash("x", Screen.width + 700f, "time", 0.5f, "ignoretimescale", true));
        iTween.MoveTo(msgsTutorial[1], iTween.Hash("x", -(Screen.width + 700f), "time", 0.5f, "ignoretimescale", true));
        for (float t = 0f; t < 0.5f; t += Time.unscaledDeltaTime)
            yield return null;
        GetComponent<MainGameController>().restart();
    }

    /// <summary>
    /// On a tutorial foul, shows the foul sprite for 2 seconds and then restarts through
    /// MainGameController.
    /// </summary>
    IEnumerator RestartTutorial()
    {
        gameImage.overrideSprite = (Sprite)Resources.Load("NewGameUI/Counting/foul", typeof(Sprite));
        gameImage.enabled = true;
        gameStart = false;
        yield return new WaitForSeconds(2.0f);
        gameImage.enabled = false;
        GetComponent<MainGameController>().restart();
    }

    void LevelUpCelebration()
    {
        // The Levelup sprite stays on until CelebrationEnd runs from PracticePopUpshow.
        gameImage.overrideSprite = (Sprite)Resources.Load("NewGameUI/Counting/Levelup", typeof(Sprite));
        gameImage.enabled = true;
        GetComponent<MainGameController>().LevelUp();
    }

    void CelebrationEnd()
    {
        gameImage.enabled = false;
    }

    /// <summary>
    /// A loss enables only practice button 0; WinPractice enables buttons 1 and 2 instead. The
    /// background music is shut down the same way as in GameComplete.
    /// </summary>
    public IEnumerator LosePractice()
    {
        GameBG = GameObject.Find("backgroundsound").GetComponent<AudioSource>();                 //Find the background sound Audio Source Object in Scene by name
        StartCoroutine(GameBG.GetComponent<BGSoundDontDestroy>().DestroyObject());
        PracticeMenuButtons[0].gameObject.SetActive(true);
        PracticeMenuButtons[1].gameObject.SetActive(false);
        PracticeMenuButtons[2].gameObject.SetActive(false);
        yield return new WaitForSeconds(0);
        PracticeHeading.text = "Failed to increase Stamina!";
        PracticeStaminaImage.overrideSprite = (Sprite)Resources.Load("NewGameUI/Practice/NotIncrease", typeof(Sprite));
        StartCoroutine("PracticePopUpshow");
    }

    public IEnumerator WinPractice()
    {
        GameBG = GameObject.Find("backgroundsound").GetComponent<AudioSource>();                 //Find the background sound Audio Source Object in Scene by name
        StartCoroutine(GameBG.GetComponent<BGSoundDontDestroy>().DestroyObject());
        PracticeMenuButtons[0].gameObject.SetActive(false);
        PracticeMenuButtons[1].gameObject.SetActive(true);
        PracticeMenuButtons[2].gameObject.SetActive(true);
        LevelUpCelebration();
        yield return new WaitForSeconds(0);
        // Power rises only on the win path, after the level-up sprite is already showing.
        GetComponent<MainGameController>().increasePlayerPower();
        PracticeHeading.text = "Stamina Increased!";
        PracticeStaminaImage.overrideSprite = (Sprite)Resources.Load("NewGameUI/Practice/IncreaseStem", typeof(Sprite));
        StartCoroutine("PracticePopUpshow");
    }

    public IEnumerator PracticePopUpshow()
    {
        yield return new WaitForSeconds(3);
        // Saves the time and starts a timer of 7:59:59 before the practice menu opens, so the next
        // practice waits on that timer.
        GameDirector.instance.ServerTimer.SaveTime(GameDirector.instance.gameSelectionManager.GetNextGame().id);
        // The waiting time is always 7 hours, 59 minutes and 59 seconds.
        Timer.GetComponent<Timer>().TimeStart(7, 59, 59);
        Debug.Log("function called");
        
        yield return new WaitForSeconds(1.5f);
        // After 1.5 more seconds the celebration and scoreboard are cleared and the practice
        // canvas replaces Loading.
        CelebrationEnd();
        ScoreBoard.SetActive(false);
        Practice.enabled = true;
        Loading.enabled = false;
    }

    /// <summary>
    /// An id below 4 shows a per-turn popup (win or foul); an id of 4 or more shows the final
    /// table. It always ends by storing id in turnId and hiding the skip button, and NextTurn
    /// relies on that.
    /// </summary>
    public IEnumerator completePopUpShow(int id, bool win, bool foul, float waitTime)
    {
        Debug.Log("POPUP Method");
        if (GameDirector.instance.Practice)
        {
            // Practice saves the timer under the fixed id 3, unlike PracticePopUpshow, which uses
            // the next game's id.
            GameDirector.instance.ServerTimer.SaveTime(3);
            Timer.GetComponent<Timer>().TimeStart(7, 59, 59);
            GetComponent<MainGameController>().increasePlayerPower();
            yield return new WaitForSeconds(1.5f);
            EndCanvas.enabled = false;
            Practice.enabled = true;
            Loading.enabled = false;
        }
        else
        {
            // The end-menu labels are relabeled only the first time, while the "Javelin_tutorial"
            // PlayerPrefs flag is still 0; the flag is then set to 1.
            if(Tutorial && PlayerPrefs.GetInt("Javelin_tutorial") == 0)
            {
                PlayerPrefs.SetInt("Javelin_tutorial", 1);
                endManuButtons[0].GetComponent<Text>().text = "Practice Completed";
                endManuButtons[1].GetComponent<Text>().text = "Play";
                endManuButtons[2].GetComponent<Text>().text = "Game Completed";
            }
            if (id < 4)
            {

                if (win)
                {
                    yield return new WaitForSeconds(waitTime);
                    CompleteCanvas.enabled = true;
                    // The popup slides in from x = 1000 over 1.5 seconds, ignoring timeScale.
                    iTween.MoveFrom(endPopUpMenu, iTween.Hash("x", 1000f, "time", 1.5f, "ignoretimescale", true));
                    FoulCanvas.enabled = false;
                    Sounds[1].GetComponent<AudioSource>().Play();
                }
                if (foul)
                {
                    FoulRafree.GetComponent<Animator>().Play("Whistle");
                    gameImage.enabled = true;
                    // The foul analytics event is sent only for id 1 or in practice.
                    if (id == 1 || GameDirector.instance.Practice)
                    {
                        GameAnalytics.NewDesignEvent("GUI:javlin:foul", 1);
                    }
                    if (Tutorial)
                    {
                        yield return new WaitForSeconds(4.0f);
                        GetComponent<MainGameController>().restart();
                    }
                    else
                    {
                        yield return new WaitForSeconds(1.5f);
                        gameImage.enabled = false;
                        // All four player scripts are disabled so nothing moves behind the foul
                        // canvas.
                        players[0].GetComponent<heroJavelinThrow>().enabled = false;
                        players[1].GetComponent<JavlinAIScript>().enabled = false;
                        players[2].GetComponent<JavlinAIScript>().enabled = false;
                        players[3].GetComponent<JavlinAIScript>().enabled = false;
                        FoulCanvas.enabled = true;
                        CompleteCanvas.enabled = false;
                    }
                }
            }
            else
            {
                // Re-sorts and redraws the table before the wait.
                sortArray(p_info);
                yield return new WaitForSeconds(waitTime);
                // nextButtonShow makes the end canvas and next button appear once, even if this
                // runs again.
                if (!nextButtonShow)
                {
                    Sounds[1].GetComponent<AudioSource>().Play();
                    EndCanvas.enabled = true;
                    Debug.Log("function Called time");
                    GetComponent<MainGameController>().nextButtonShow();
                    nextButtonShow = true;
                }
            }
        }
        turnId = id;
        skipButtonClicked = false;
        skipButton.SetActive(false);
    }

    /// <summary>
    /// Outside the tutorial it swaps the visible player: with turnId 2, players[1] is hidden and
    /// players[2] is shown. The race is then restarted by name.
    /// </summary>
    public void NextTurn()
    {
        if (Tutorial)
        {
            GetComponent<MainGameController>().restart();
        }
        else
        {
            cams[0].GetComponent<cameraFollow>().startPos();
            gameStart = false;
            int oldId = turnId - 1;
            Debug.Log("oldId" + oldId);
            Debug.Log("turnId" + turnId);
            players[oldId].SetActive(false);
            players[turnId].SetActive(true);
            CompleteCanvas.enabled = false;
            StartCoroutine("raceStart");
            FoulCanvas.enabled = false;
        }
    }

    public void pause()
    {
        // Resetting first means MoveFrom always slides the menu in from 1000 units above the same
        // resting point.
        PauseMenu.transform.position = PausePos;
        GameAnalytics.NewDesignEvent("GUI:javlin:Pause", 1);
        // timeScale is 0 from here on, so the slide uses ignoretimescale to run at all.
        Time.timeScale = 0f;
        PauseCanvas.enabled = true;
        iTween.MoveFrom(PauseMenu, iTween.Hash("y", 1000f, "time", 1f, "ignoretimescale", true));
        players[0].GetComponent<heroJavelinThrow>().enabled = false;
        players[1].GetComponent<JavlinAIScript>().enabled = false;
        players[2].GetComponent<JavlinAIScript>().enabled = false;
        players[3].GetComponent<JavlinAIScript>().enabled = false;
    }

    public void pauseClose()
    {
        GameAnalytics.NewDesignEvent("GUI:javlin:resume", 1);
        Time.timeScale = 1f;
        // The menu slides down over 1 second, but the canvas is hidden after 0.2 seconds by
        // pauseCloseEnum, which also re-enables the four player scripts.
        iTween.MoveBy(PauseMenu, iTween.Hash("y", -1000f, "time", 1f, "ignoretimescale", true));
        StartCoroutine(pauseCloseEnum());
    }

    IEnumerator pauseCloseEnum()
    {
        yield return new WaitForSeconds(0.2f);
        Debug.Log("pause close enum called");
        PauseCanvas.enabled = false;
        players[0].GetComponent<heroJavelinThrow>().enabled = true;
        players[1].GetComponent<JavlinAIScript>().enabled = true;
        players[2].GetComponent<JavlinAIScript>().enabled = true;
        players[3].GetComponent<JavlinAIScript>().enabled = true;
        yield return new WaitForSeconds(0.0f);
    }

    /// <summary>
    /// Fakes the current AI's throw from the hero's distance and the gap between that AI's
    /// max_count and the hero's maxSpeed. With heroDistance 50, max_count 12 and maxSpeed 10, the
    /// range is 50 to 52; with max_count 8 it is 49 to 50. The result goes to complete with id
    /// turnId + 1.
    /// </summary>
    public void skipTurn()
    {
        
        float heroDistance = javelins[0].GetComponent<JavScript>().heroDistance;
        gameStart = false;
        skipButtonClicked = true;
        if (turnId < 4)
        {
            float tempScore;
            if (turnId == 1)
            {
                // When max_count equals maxSpeed, turnId 1 takes the upper range, while turnIds 2
                // and 3 take the lower one.
                if (players[1].GetComponent<JavlinAIScript>().max_count < players[0].GetComponent<heroJavelinThrow>().maxSpeed)
                {
                    tempScore = UnityEngine.Random.Range(heroDistance - 1, heroDistance);
                    complete(2, true, false, players[1].GetComponent<JavlinAIScript>().AI_Name, tempScore, false);
                }
                else if (players[1].GetComponent<JavlinAIScript>().max_count >= players[0].GetComponent<heroJavelinThrow>().maxSpeed)
                {
                    tempScore = UnityEngine.Random.Range(heroDistance, heroDistance + ((players[1].GetComponent<JavlinAIScript>().max_count-players[0].GetComponent<heroJavelinThrow>().maxSpeed) ));
                    complete(2, true, false, players[1].GetComponent<JavlinAIScript>().AI_Name, tempScore, false);
                }
            }
            if (turnId == 2)
            {
                // This AI's script is disabled before its result is faked.
                players[2].GetComponent<JavlinAIScript>().enabled = false;
                if (players[2].GetComponent<JavlinAIScript>().max_count <= players[0].GetComponent<heroJavelinThrow>().maxSpeed)
                {
                    tempScore = UnityEngine.Random.Range(heroDistance - 1, heroDistance);
                    complete(3, true, false, players[2].GetComponent<JavlinAIScript>().AI_Name, tempScore, false);
                }
                else if (players[2].GetComponent<JavlinAIScript>().max_count >= players[0].GetComponent<heroJavelinThrow>().maxSpeed)
                {
                    tempScore = UnityEngine.Random.Range(heroDistance, heroDistance + ((players[2].GetComponent<JavlinAIScript>().max_count-players[0].GetComponent<heroJavelinThrow>().maxSpeed) ));
                    complete(3, true, false, players[2].GetComponent<JavlinAIScript>().AI_Name, tempScore, false);
                }
            }
            if (turnId == 3)
            {
                players[3].GetComponent<JavlinAIScript>().enabled = false;
                if (players[3].GetComponent<JavlinAIScript>().max_count <= players[0].GetComponent<heroJavelinThrow>().maxSpeed)
                {
                    tempScore = UnityEngine.Random.Range(heroDistance - 1, heroDistance);
                    complete(4, true, false, players[3].GetComponent<JavlinAIScript>().AI_Name, tempScore, false);
                }
                else if (players[3].GetComponent<JavlinAIScript>().max_count >= players[0].GetComponent<heroJavelinThrow>().maxSpeed)
                {
                    tempScore = UnityEngine.Random.Range(heroDistance, heroDistance + ((players[3].GetComponent<JavlinAIScript>().max_count-players[0].GetComponent<heroJavelinThrow>().maxSpeed) ));
                    complete(4, true, false, players[3].GetComponent<JavlinAIScript>().AI_Name, tempScore, false);
                }
            }
        }
    }
}
