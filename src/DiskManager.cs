/*
 * Runs a four-turn disk-throw round: Players[0] is the DiskHero and Players[1] to Players[3] carry
 * DiskAIScript. Start reads the tutorial PlayerPrefs and starts raceStart, which waits three
 * seconds, raises GameStartEvent and enables the hero's input. Each finished turn reports through
 * complete, which stores a ScoreModel, saves and posts the score for id 1, and schedules
 * completePopUpShow to show the complete, foul or end canvas. NextTurn then hides the previous
 * player, activates Players[turnId] and reruns raceStart, while skipTurn can finish an AI turn
 * with a generated distance. pause and pauseClose slide the pause menu with iTween while
 * Time.timeScale is zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class DiskManager : MonoBehaviour
{
    public event Action<int> CamReset;
    public event Action GameStartEvent;
    public event Action CamMove;

    public GameObject[] endManuButtons;
    public GameObject MainCamera;
    public GameObject secondCam;
    public GameObject skipButton;
    public GameObject next;
    public GameObject board;
    public GameObject[] Players;
    /// <summary>
    /// Four slots, filled in the order complete is called; scoreCount is the next free slot.
    /// </summary>
    private ScoreModel[] p_info = new ScoreModel[4];
    public GameObject endSound;
    public GameObject PauseMenu;
    public GameObject endPopUpMenu;
    public Canvas EndCanvas;
    public Canvas CompleteCanvas;
    public Canvas PauseCanvas;
    public Canvas FoulCanvas;
    public Text CompleteCanvasHead;
    public Text CompleteCanvasText;
    /// <summary>
    /// Id of the turn just completed, set by completePopUpShow. NextTurn treats turnId - 1 as the
    /// previous player and turnId as the next, so after turn 1, Players[0] gives way to Players[1].
    /// </summary>
    public int turnId;

    public GameObject[] disks;
    public bool gameStart;
    public bool GameWinCheck;
    public bool skipButtonClicked;
    public Vector3 PausePos;
    public float playerDistance;
    public int Tutorial;
    public Camera mainCam;
    public Transform camPos;
    public Text[] EndingText;
    /// <summary>
    /// Count of completed turns. skipTurn compares it with turnId to tell whether the current turn
    /// has already reported.
    /// </summary>
    private int scoreCount;

    float[] tempArray;
    private static Action<bool> uw;
    private void Awake()
    {
        // With the component disabled, DiskInputHandler's OnEnable has not yet subscribed its
        // touch handlers, so touches during the opening wait are ignored until raceStart enables
        // it.
        Players[0].GetComponent<DiskInputHandler>().enabled = false;
        Input.multiTouchEnabled = true;
    }


    void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run starts with Tutorial 0.
        Tutorial = PlayerPrefs.GetInt("disk_tutorial");
        // tutorialFoul sets this flag before restarting, so a run that follows a tutorial foul
        // starts on secondCam.
        if (PlayerPrefs.GetInt("tutorial_foul") == 1)
        {
            MainCamera.SetActive(false);
            secondCam.SetActive(true);
        }
        // Kept so pause can put the menu back before sliding it in, because pauseClose moves it
        // down by 1000 and leaves it there.
        PausePos = PauseMenu.transform.position;
        turnId = 0;
        skipButton.SetActive(false);
        // Time.timeScale is global, so this clears a zero left by pause.
        Time.timeScale = 1;
        StartCoroutine(raceStart());
    }

    public IEnumerator raceStart()
    {
        GameWinCheck = false;

        yield return new WaitForSeconds(2f);
        yield return new WaitForSeconds(1f);
        gameStart = true;
        // Invoked without a null check, so a listener must be subscribed by the time the three
        // seconds pass.
        GameStartEvent();
        if (Players[0].GetComponent<DiskHero>().Tutorial == 0)
        {
            Players[0].GetComponent<DiskHero>().StartCoroutine(Players[0].GetComponent<DiskHero>().tapShow());
        }
        Players[0].GetComponent<DiskInputHandler>().enabled = true;
        yield return new WaitForSeconds(1f);
        // After NextTurn deactivates Players[0], later runs of raceStart skip the progress bar.
        if (Players[0].activeSelf)
        {
            Players[0].GetComponent<DiskHero>().progressBarFrame.SetActive(true);
        }
        Debug.Log("character is on");
        yield return new WaitForSeconds(0.5f);
    }

    public void pause()
    {
        PauseMenu.transform.position = PausePos;
        GameAnalytics.NewDesignEvent("GUI:Disk:Pause", 1f);
        PauseCanvas.enabled = true;
        // Slides the menu in from y 1000 to its current place. ignoretimescale keeps the slide
        // moving once the next line sets timeScale to 0.
        iTween.MoveFrom(PauseMenu, iTween.Hash("y", 1000f, "time", 1f, "ignoretimescale", true));
        Time.timeScale = 0;
    }

    public void pauseClose()
    {
        GameAnalytics.NewDesignEvent("GUI:Disk:Resume", 1f);
        // WaitForSeconds runs on scaled time, so the canvas hides 0.2 s after timeScale returns to
        // 1, while this 1.5 s slide is still under way.
        iTween.MoveBy(PauseMenu, iTween.Hash("y", -1000f, "time", 1.5f, "ignoretimescale", true));
        StartCoroutine(pauseCloseEnum());
        Time.timeScale = 1;
    }

    IEnumerator pauseCloseEnum()
    {
        yield return new WaitForSeconds(0.2f);
        Debug.Log("pause close enum called");
        PauseCanvas.enabled = false;
    }





    private void setName()
    {
        for (int i = 0; i < EndingText.Length; i++)
        {
            // Each label rounds to two places, so 31.456 shows as the name followed by "31.46M.".
            // Every EndingText index needs a filled p_info entry.
            EndingText[i].text = p_info[i].PlayerName + " " + Math.Round(p_info[i].PlayerScore, 2) + "M.";
        }
    }

    /// <summary>
    /// Bubble sort into descending PlayerScore using Length - 1 passes over all adjacent pairs. For
    /// example, [20, 35, 28, 40] becomes [40, 35, 28, 20]. Equal scores keep their order because
    /// the test is strict. setName reads p_info, so the labels follow this sort only when p_info
    /// itself is passed.
    /// </summary>
    public void sortArray(ScoreModel[] arrayData)
    {

        int Length = arrayData.Length - 1;
        for (int i = 0; i < Length; i++)
        {
            for (int j = 0; j < Length; j++)
            {
                if (arrayData[j].PlayerScore < arrayData[j + 1].PlayerScore)
                {
                    exchange(arrayData, j, j + 1);
                }
            }
        }
        setName();
    }

    public void exchange(ScoreModel[] data, int current, int next)
    {
        ScoreModel tempVar = data[current];
        data[current] = data[next];
        data[next] = tempVar;
    }

    public bool Authenticated { get { return UnityEngine.Social.Active.localUser.authenticated; } }

    public void ScoreSaveOnLeaderBoard(float Score)
    {
        if (Authenticated)
        {
            // The cast to long truncates, so a score of 31.9 is reported as 31.
            Social.ReportScore((long)Score, "YOUR_LEADERBOARD_ID", success =>
            {
                if (success)
                    Debug.Log("Login successful!");
                else
                    Debug.LogWarning("Failed to sign in with Google Play Games.");
            });
        }
    }
    public void complete(int id, bool win, bool foul, string Name, bool winCheck, float Score)
    {
        // Id 1 is the turn of Players[0], as NextTurn's oldId shows, so only that turn is saved to
        // prefs and posted to the leaderboard.
        if (id == 1)
        {
            GameDirector.instance.players_Info.SaveScorePrefs(GameDirector.instance.gameSelectionManager.GetNextGame().id, Score, Name);
            ScoreSaveOnLeaderBoard(Score);
        }

        // The slot comes from the call count scoreCount, not from id.
        p_info[scoreCount] = new ScoreModel(GameDirector.instance.gameSelectionManager.GetNextGame().id, id, Name, Score, Players[0].transform.position.x);
        scoreCount++;
        if (win)
        {
            // On a win with Tutorial 0, the foul flag is cleared. The first time, disk_tutorial
            // becomes 1, so the next Start reads Tutorial 1, and the end menu labels change.
            if (Tutorial == 0)
            {
                PlayerPrefs.SetInt("tutorial_foul", 0);
                if (PlayerPrefs.GetInt("disk_tutorial") == 0)
                {
                    PlayerPrefs.SetInt("disk_tutorial", 1);
                    endManuButtons[0].GetComponent<Text>().text = "Practice Completed";
                    endManuButtons[1].GetComponent<Text>().text = "Play";
                    endManuButtons[2].GetComponent<Text>().text = "Game Completed";
                }
            }
            else
            {
                CompleteCanvasHead.text = "Completed";
                CompleteCanvasText.text = Name + " has completed the jump Distance " + Math.Round(Score, 2);
            }
        }
        float waitTime;
        // A skipped turn shows its popup at once; otherwise the popup waits one second.
        if (skipButtonClicked)
        {
            waitTime = 0;
        }
        else
        {
            waitTime = 1;
        }
        StartCoroutine(completePopUpShow(id, win, foul, waitTime));
    }

    public IEnumerator completePopUpShow(int id, bool win, bool foul, float waitTime)
    {
        Debug.Log("Race End");
        yield return new WaitForSeconds(waitTime);
        // turnId advances only after the wait.
        turnId = id;
        // Ids 1 to 3 get the per-turn popups. Id 4, the last AI, gets the end canvas and the next
        // button instead.
        if (id < 4)
        {
            if (win)
            {
                CompleteCanvas.enabled = true;
                iTween.MoveFrom(endPopUpMenu, iTween.Hash("x", 1000f, "time", 1.5f, "ignoretimescale", true));
            }
            if (foul)
            {
                // The foul event is sent only for the hero's turn or in practice.
                if (id == 1 || GameDirector.instance.Practice)
                {
                    GameAnalytics.NewDesignEvent("GUI:Disk:foul", 1f);
                }
                if (Tutorial == 0)
                {
                    StartCoroutine(tutorialFoul());
                }
                else
                {
                    FoulCanvas.enabled = true;
                }
            }
        }
        else
        {
            gameObject.GetComponent<MainGameController>().nextButtonShow();
            EndCanvas.enabled = true;
        }
        skipButtonClicked = false;
        skipButton.SetActive(false);
    }

    private IEnumerator tutorialFoul()
    {
        // Shows the hint for 2 seconds, then sets tutorial_foul so the next Start switches to
        // secondCam, then restarts.
        Players[0].GetComponent<DiskHero>().hintText.SetActive(true);
        Players[0].GetComponent<DiskHero>().hintText.GetComponent<Text>().text = "You did a foul. Try Again";
        yield return new WaitForSeconds(2f);
        Players[0].GetComponent<DiskHero>().hintText.SetActive(false);
        PlayerPrefs.SetInt("tutorial_foul", 1);
        GetComponent<MainGameController>().restart();
    }

    IEnumerator CameraMove()
    {
        // Fires CamMove 2 s after NextTurn, one second before raceStart raises GameStartEvent.
        // CamMove is invoked without a null check.
        yield return new WaitForSeconds(2f);
        CamMove();
    }
    public void NextTurn()
    {
        // With Tutorial 0 there are no further turns; the round restarts instead.
        if (Tutorial == 0)
        {
            GetComponent<MainGameController>().restart();
        }
        else
        {
            CamReset(0);
            int oldId = turnId - 1;
            Debug.Log("oldId" + oldId);
            Debug.Log("turnId" + turnId);
            Players[oldId].SetActive(false);
            Players[turnId].SetActive(true);
            // An oldId of 0 means the hero just played, so IsHero is cleared. Otherwise the
            // previous AI is switched off. For example, turnId 2 gives oldId 1, which clears
            // Players[1].IsAI and sets Players[2].IsAI.
            if (oldId < 1)
            {
                Players[oldId].GetComponent<DiskHero>().IsHero = false;
                Players[turnId].GetComponent<DiskAIScript>().IsAI = true;
            }
            else
            {
                Players[oldId].GetComponent<DiskAIScript>().IsAI = false;
                Players[turnId].GetComponent<DiskAIScript>().IsAI = true;
            }
            CompleteCanvas.enabled = false;
            FoulCanvas.enabled = false;
            // The previous player's disk is hidden along with that player.
            disks[oldId].SetActive(false);
            StartCoroutine(raceStart());
            StartCoroutine(CameraMove());
        }
    }

    /// <summary>
    /// Skipping finishes the current opponent's turn right away with a random distance tied to the
    /// player's distance: a weaker opponent gets a value in [playerDistance-1, playerDistance], a
    /// stronger one lands beyond it by up to the difference in strength. For example, with
    /// max_count 12, maxSpeed 10 and playerDistance 30, the result falls in [30, 32]. A turn that
    /// has already completed (scoreCount counts the completed turns) is not skipped again.
    /// </summary>
    public void skipTurn()
    {
        skipButtonClicked = true;
        if (turnId < 4 && scoreCount == turnId)
        {
            float dis;
            if (turnId == 1)
            {
                Debug.Log("AI1 Max Count: " + Players[1].GetComponent<DiskAIScript>().max_count);
                Debug.Log("Player MaxSpeed: " + Players[0].GetComponent<DiskHero>().maxSpeed);
                Players[1].GetComponent<DiskAIScript>().enabled = false;
                // Turn 1 uses a strict test here, while turns 2 and 3 use <=. With equal strength,
                // turn 1 therefore takes the second branch, Range(playerDistance, playerDistance),
                // which returns playerDistance exactly.
                if ((Players[1].GetComponent<DiskAIScript>().max_count) < Players[0].GetComponent<DiskHero>().maxSpeed)
                {
                    dis = UnityEngine.Random.Range(playerDistance - 1, playerDistance);
                    // Reporting id turnId + 1 makes completePopUpShow move turnId on. For example,
                    // turnId 1 reports id 2, and NextTurn then passes from Players[1] to
                    // Players[2].
                    complete(2, true, false, Players[1].GetComponent<DiskAIScript>().name, false, dis);
                }
                else if (Players[1].GetComponent<DiskAIScript>().max_count >= Players[0].GetComponent<DiskHero>().maxSpeed)
                {
                    dis = UnityEngine.Random.Range(playerDistance, playerDistance + (Players[1].GetComponent<DiskAIScript>().max_count - Players[0].GetComponent<DiskHero>().maxSpeed));
                    complete(2, true, false, Players[1].GetComponent<DiskAIScript>().name, false, dis);
                }
            }

            if (turnId == 2)
            {
                Players[2].GetComponent<DiskAIScript>().enabled = false;
                if (Players[2].GetComponent<DiskAIScript>().max_count <= Players[0].GetComponent<DiskHero>().maxSpeed)
                {
                    dis = UnityEngine.Random.Range(playerDistance - 1, playerDistance);
                    complete(3, true, false, Players[2].GetComponent<DiskAIScript>().name, false, dis);
                }
                else if (Players[2].GetComponent<DiskAIScript>().max_count >= Players[0].GetComponent<DiskHero>().maxSpeed)
                {
                    dis = UnityEngine.Random.Range(playerDistance, playerDistance + (Players[2].GetComponent<DiskAIScript>().max_count - Players[0].GetComponent<DiskHero>().maxSpeed));
                    complete(3, true, false, Players[2].GetComponent<DiskAIScript>().name, false, dis);
                }
            }

            if (turnId == 3)
            {
                Players[3].GetComponent<DiskAIScript>().enabled = false;
                if (Players[3].GetComponent<DiskAIScript>().max_count <= Players[0].GetComponent<DiskHero>().maxSpeed)
                {
                    dis = UnityEngine.Random.Range(playerDistance - 1, playerDistance);
                    complete(4, true, false, Players[3].GetComponent<DiskAIScript>().name, false, dis);
                }
                else if (Players[3].GetComponent<DiskAIScript>().max_count >= Players[0].GetComponent<DiskHero>().maxSpeed)
                {
                    dis = UnityEngine.Random.Range(playerDistance, playerDistance + (Players[3].GetComponent<DiskAIScript>().max_count - Players[0].GetComponent<DiskHero>().maxSpeed));
                    complete(4, true, false, Players[3].GetComponent<DiskAIScript>().name, false, dis);
                }
            }
        }
    }

    /// <summary>
    /// In tutorial mode, clears the foul flag so the next Start uses MainCamera again.
    /// </summary>
    public void tutorialRestart()
    {
        if (Tutorial == 0)
        {
            PlayerPrefs.SetInt("tutorial_foul", 0);
        }
    }
}
