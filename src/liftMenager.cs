/*
 * Runs one weight-lifting round in a Unity scene: the intro screens, choosing the bar weight, the
 * lift start sequence, recording each lift's result and the final ranking. Start picks an intro
 * path (tutorial message, team canvas, scoreboard of earlier turns, or an immediate practice
 * start), and each path ends in the weight canvas or in PlayGame. addingWeight and removeWeight
 * change totalWeight in 2.5 KG steps and rebuild the plate objects on the bar. After a lift,
 * complete writes the score into GameDirector.instance.HeroTurnInfo[Turn] and advances Turn. It
 * then reloads the scene for the next attempt, or runs GameComplete, which fills p_info with the
 * hero's best and three generated AI scores, sorts them and writes the end menu.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class liftMenager : MonoBehaviour
{
    public Canvas CompleteCanvas;
    public Canvas WieghtCanvas;
    public Canvas EndCanvas;
    public Canvas PlayerSelectedCanvas;
    public GameObject endPopUpMenu;

    public Canvas PauseCanvas;
    public GameObject PauseMenu;
    public Canvas LoadingCanvas;

    public Text[] EndingText;

    public Canvas raceStartCanvas;

    public GameObject[] Players;
    public GameObject[] PlayersScripts;

    public GameObject Floor;

    public GameObject next;

    public GameObject board;

    public GameObject endSound;
    public GameObject lights;
    public Button Play;

    /// <summary>
    /// Slot of the current lifter. Start sets it to 0 and completePopUpShow sets it to the finished
    /// id. NextTurn reads turnId - 1 and turnId, and skipTurn acts only on values 1 to 3.
    /// </summary>
    public int turnId;
    /// <summary>
    /// Set true by PlayGame. It is a separate flag from the lower-case gameStart, which raceStart
    /// sets later in the sequence.
    /// </summary>
    public bool GameStart;

    public GameObject crowd;

    public Canvas Practice;

    public GameObject skipButton;
    /// <summary>
    /// Set true by skipTurn before it forces an AI result.
    /// </summary>
    public bool skipButtonClicked;

    public int tempNum;

    public GameObject[] leftSideGreen;
    public GameObject[] rightSideGreen;

    public GameObject[] leftSideYellow;
    public GameObject[] rightSideYellow;

    public GameObject[] leftSideRed;
    public GameObject[] rightSideRed;

    /// <summary>
    /// Current bar weight in KG. Awake sets it to 120, the empty-bar baseline. The add and remove
    /// buttons move it in 2.5 KG steps, and addingWeight stops once it reaches 290.
    /// </summary>
    public float totalWeight;
    /// <summary>
    /// Lower bound for removeWeight. It is the previous turn's positive score, or ChallengeTime in
    /// practice, so a player cannot select less than they already lifted.
    /// </summary>
    public float totalMinWeight;

    public GameObject hero;

    public Button removeButton;

    /// <summary>
    /// Common end point of the tutorial, team-select and scoreboard intro paths, as well as
    /// startGame; enabling an already enabled canvas does nothing more.
    /// </summary>
    public void WeightSelection()
    {
        WieghtCanvas.enabled = true;
    }

    public void TutorialMassageShow()
    {        
        TutorialCanvas.enabled = true;
    }
    /// <summary>
    /// Closing the tutorial message leads straight into weight selection, just as the other intro
    /// paths do.
    /// </summary>
    public void TutorialMassageEnd()
    {
        TutorialCanvas.enabled = false;
        WeightSelection();
    }
    /// <summary>
    /// Walks back from the latest turn to the most recent positive score and uses it as both the
    /// starting and the minimum weight. For example, with Turn 2, HeroTurnInfo[1] = 0 and
    /// HeroTurnInfo[0] = 150: index 1 sets 120 and drops Turn to 1, then index 0 sets 150 and
    /// breaks. If every earlier score is 0, the loop ends at Turn 0 with 120. Started by name from
    /// Start, so startGame can stop it early.
    /// </summary>
    public IEnumerator ScoreBoardStartShowing()
    {
        if(GameDirector.instance.Turn>=1)
        {
            int Turn = GameDirector.instance.Turn;
            while (Turn>0 )
            {
                if (GameDirector.instance.HeroTurnInfo[Turn-1].PlayerScore>0)
                {
                    totalWeight =(float) GameDirector.instance.HeroTurnInfo[Turn-1].PlayerScore;
                    totalMinWeight = totalWeight;
                    break;
                }
                else
                {
                    totalWeight = 120;
                    totalMinWeight = totalWeight;
                    Turn--;
                }
            }

        }
        // Rebuilds the plates and the weight text for the value chosen above.
        NextTurnWeight();
        // Fills one text per completed turn, indices 0 to Turn - 1.
        for (int i = 0; i < GameDirector.instance.Turn; i++)
        {
            HeroTurnScors[i].text = GameDirector.instance.HeroTurnInfo[i].PlayerScore.ToString();
        }
        ScoreBoard.SetActive(true);
        // The scoreboard stays for 3 seconds before weight selection opens, unless startGame cuts
        // this short.
        yield return new WaitForSeconds(3);
        ScoreBoard.SetActive(false);
        WeightSelection();
    }
    /// <summary>
    /// Shows the team canvas for 3 seconds before weight selection. Started by name in Start on the
    /// first non-practice turn.
    /// </summary>
    public IEnumerator TeamSelectedCanvas()
    {
        PlayerSelectedCanvas.enabled = true;
        yield return new WaitForSeconds(3);
        PlayerSelectedCanvas.enabled = false;
        WeightSelection();
    }
    /// <summary>
    /// Skip button for the intro. StopCoroutine with a string only stops coroutines started with
    /// that same string, which is how Start launches both, so either intro is cut off and weight
    /// selection opens at once.
    /// </summary>
    public void startGame()
    {
        StopCoroutine("TeamSelectedCanvas");
        StopCoroutine("ScoreBoardStartShowing");
        PlayerSelectedCanvas.enabled = false;
        ScoreBoard.SetActive(false);
        WeightSelection();

    }
    /// <summary>
    /// Lowers the bar by one 2.5 KG step while it is still above totalMinWeight, then rebuilds all
    /// plates from scratch.
    /// </summary>
    public void removeWeight()
    {
        if (totalWeight > totalMinWeight)
        {
            totalWeight = totalWeight - 2.5f;
            TotalWeightText.text = totalWeight.ToString() + " KG";
            // Only the weight above the 120 KG baseline is made of plates.
            float TempvalForPlateCalculation = totalWeight - 120;
            float returnVal = 0;
            int i = 0;
            deletingAllChilds();
            // Greedy split into plate pairs, one pair per position index. For example, 200 KG
            // gives an excess of 80, split as 50 + 20 + 10. That fills positions 0 to 2 with
            // per-side plates of 25, 10 and 5.
            while (TempvalForPlateCalculation > 0)
            {
                returnVal = platesWeights(TempvalForPlateCalculation);
                SetPlates(i, returnVal);
                TempvalForPlateCalculation = TempvalForPlateCalculation - returnVal;
                i++;
            }
        }
    }

    public int PossitionNo;
    /// <summary>
    /// Same rebuild as removeWeight, but stepping up by 2.5 while below 290. From 287.5 this
    /// reaches 290, the largest value the button produces.
    /// </summary>
    public void addingWeight()
    {
        if (totalWeight < 290)
        {
            totalWeight = totalWeight + 2.5f;
            TotalWeightText.text = totalWeight.ToString() + " KG";
            float TempvalForPlateCalculation = totalWeight - 120;
            float returnVal = 0;
            int i = 0;
            deletingAllChilds();
            while (TempvalForPlateCalculation > 0)
            {
                returnVal = platesWeights(TempvalForPlateCalculation);
                SetPlates(i, returnVal);
                TempvalForPlateCalculation = TempvalForPlateCalculation - returnVal;
                i++;
            }
        }
    }
    /// <summary>
    /// Applies a totalWeight set from outside (previous score or ChallengeTime) without bounds
    /// checks or stepping. It redraws the text and the plates.
    /// </summary>
    private void NextTurnWeight()
    {
        TotalWeightText.text = totalWeight.ToString() + " KG";

        float TempvalForPlateCalculation = totalWeight - 120;
        float returnVal = 0;
        int i = 0;
        deletingAllChilds();
        while (TempvalForPlateCalculation > 0)
        {
            returnVal = platesWeights(TempvalForPlateCalculation);
            SetPlates(i, returnVal);
            TempvalForPlateCalculation = TempvalForPlateCalculation - returnVal;
            i++;
        }
    }

    /// <summary>
    /// Clears every plate under weightParent. Destroy is deferred to the end of the frame, so
    /// iterating the transform while destroying is allowed; the new plates are added after this
    /// call.
    /// </summary>
    private void deletingAllChilds()
    {
        foreach (Transform children in weightParent.transform)
        {
            Destroy(children.gameObject);
        }
    }
    /// <summary>
    /// Maps a per-side plate weight to its WeightPrefebs index, 1.25 → 0 up to 60 → 5. Exact float
    /// comparison works here because each of these values is exactly representable and comes from
    /// halving a platesWeights result. Any other value falls back to index 0.
    /// </summary>
    int weightNo(float weight)
    {
        if (weight == 1.25f)
        {
            return 0;
        }
        else if(weight == 2.5f)
        {
            return 1;
        }
        else if (weight == 5)
        {
            return 2;
        }
        else if (weight == 10)
        {
            return 3;
        }
        else if (weight == 25)
        {
            return 4;
        }
        else if (weight == 60)
        {
            return 5;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Returns the pair of anchor transforms for a plate slot. Index 0 is innermost and 4 is
    /// outermost; any other index reuses Pos_1.
    /// </summary>
    Transform[] PosTransform(int PosNo)
    {
        switch (PosNo)
        {
            case 0:
                return Pos_1;
            case 1:
                return Pos_2;
            case 2:
                return Pos_3;
            case 3:
                return Pos_4;
            case 4:
                return Pos_5;
            default:
                return Pos_1;

        }
    }

    /// <summary>
    /// Halves the pair weight to get one plate per side. It spawns two copies of the matching
    /// prefab under weightParent and snaps each copy to the slot's anchors: [0] for one side, [1]
    /// for the other. Position and rotation are copied from the anchors, so the spawn point passed
    /// to Instantiate does not matter.
    /// </summary>
    void SetPlates(int platePos, float returnPlateWeight)
    {
        float plateWeight = returnPlateWeight / 2;

        GameObject tempObj = Instantiate(WeightPrefebs[weightNo(plateWeight)], Vector3.zero, Quaternion.identity);
        GameObject tempObj1 = Instantiate(WeightPrefebs[weightNo(plateWeight)], Vector3.zero, Quaternion.identity);

        tempObj.transform.SetParent(weightParent.transform, true);
        tempObj1.transform.SetParent(weightParent.transform, true);

        Transform[] tempTransArr = PosTransform(platePos);
        tempObj.transform.position = tempTransArr[0].transform.position;
        tempObj1.transform.position = tempTransArr[1].transform.position;

        tempObj.transform.eulerAngles = tempTransArr[0].transform.eulerAngles;
        tempObj1.transform.eulerAngles = tempTransArr[1].transform.eulerAngles;

    }

    /// <summary>
    /// Returns the largest plate-pair total (120, 50, 20, 10, 5 or 2.5) that fits in the remaining
    /// excess, and 0 below 2.5. For example, 167.5 splits as 120, 20, 20, 5, 2.5, which needs all
    /// five slots.
    /// </summary>
    public float platesWeights(float UserSelectedWeight)
    {

        if (UserSelectedWeight >= 120)
        {
            return 120;
        }
        else if (UserSelectedWeight >= 50)
        {
            return 50;
        }
        else if (UserSelectedWeight >= 20)
        {
            return 20;
        }
        else if (UserSelectedWeight >= 10)
        {
            return 10;
        }
        else if (UserSelectedWeight >= 5)
        {
            return 5;
        }
        else if (UserSelectedWeight >= 2.5)
        {
            return 2.5f;
        }
        else
        {
            return 0;
        }

    }

    /// <summary>
    /// Adds a Rigidbody to Floor with every position and rotation axis frozen. Start calls it after
    /// locating the floor object, and NextTurn calls it again.
    /// </summary>
    private void gameStartPre()
    {
        Floor.AddComponent<Rigidbody>();
        Floor.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX |
                                                             RigidbodyConstraints.FreezePositionY |
                                                             RigidbodyConstraints.FreezePositionZ |
                                                             RigidbodyConstraints.FreezeRotationX |
                                                             RigidbodyConstraints.FreezeRotationY |
                                                             RigidbodyConstraints.FreezeRotationZ;
    }

    /// <summary>
    /// Switches from the weight canvas to the lift view and starts the countdown. gameStartEvent is
    /// invoked without a null check, so it must have a subscriber before this runs.
    /// </summary>
    public void PlayGame()
    {
		lights.SetActive (true);
        GameStart = true;
        gameStartEvent();
        raceStartCanvas.enabled = true;
        progressBars.SetActive(true);
        WieghtCanvas.enabled = false;
        StartCoroutine(raceStart());
    }
    public GameObject[] msgsTutorial;
    /// <summary>
    /// Timed lift-start sequence. It waits 1 s, shows gameStartImages[0] for 1 s, hides it for 1 s,
    /// then shows gameStartImages[1]. At that point it sets gameStart and activates
    /// PlayersScripts[0]. One second later it begins either normal tapping or the tutorial
    /// bar-holding coroutine on the HeroWeightLifting of PlayersScripts[4]. Finally it raises
    /// PlayerLiftingStart, which also needs a subscriber.
    /// </summary>
    public IEnumerator raceStart()
    {
        gameImage.GetComponent<Image>().overrideSprite = gameStartImages[0];
        yield return new WaitForSeconds(1);
        gameImage.SetActive(true);
        yield return new WaitForSeconds(1);
        gameImage.SetActive(false);
        yield return new WaitForSeconds(1);
        gameImage.GetComponent<Image>().overrideSprite = gameStartImages[1];
        gameImage.SetActive(true);
        gameStart = true;
        PlayersScripts[0].SetActive(true);//1stPlayer
        Debug.Log("character is on");
        yield return new WaitForSeconds(1);

        if (!Tutorial)
        {
            PlayersScripts[4].GetComponent<HeroWeightLifting>().TapShowCall();
        }
        else
        {
           
            StartCoroutine(PlayersScripts[4].GetComponent<HeroWeightLifting>().TutorialKeepingTheBarUp());
        }
        PlayerLiftingStart();
        gameImage.SetActive(false);
        raceStartText.enabled = false;
    }

    public GameObject[] endMenuScoreImages;
    /// <summary>
    /// Writes the sorted p_info into the end-menu rows, so index i is rank i. The hero row is the
    /// entry with PlayerId 1. It submits to the leaderboard only outside practice and tutorial,
    /// sets the share texts on MainGameController, and gets its own row sprite.
    /// </summary>
    private void setName()
    {
        int length = 6;
        for (int i = 0; i < Names.Length; i++)
        {
            // Rounds to one decimal with Math.Round's default rounding to even, and reuses that
            // value for the leaderboard, the share text and the row.
            double TempPalyerScore = Math.Round(p_info[i].PlayerScore, 1);
            float TempPlayerFloatScore = (float)TempPalyerScore;
            if (p_info[i].PlayerId == 1)
            {
                if (!GameDirector.instance.Practice && !Tutorial)
                {
                    GameDirector.instance.ScoreSaveOnLeaderBoard(TempPlayerFloatScore, "YOUR_LEADERBOARD_ID", 
                        GameDirector.instance.gameSelectionManager.GetNextGame().id);
                }
                if(GameDirector.instance.Practice)
                {
                    GetComponent<MainGameController>().FaceBookGameTitle = "New level achieved";
                    GetComponent<MainGameController>().FaceBookGameDescription = "I completed " + GetComponent<MainGameController>().HeroLevel + " with a new high score of " + TempPalyerScore;
                
                }
                else
                {
                    GetComponent<MainGameController>().FaceBookGameTitle = "I lifted " +TempPalyerScore + " in the Weight Lifting games in Blocky Athletics";
                    GetComponent<MainGameController>().FaceBookGameDescription = "Did you know, The first Olympic Games of 1896 included weightlifting in the Field event of the predecessor to today's track and field or athletics event. Find more facts like this in Blocky Athletics.";
                }
                endMenuScoreImages[i].GetComponent<Image>().overrideSprite = (Sprite)Resources.Load("NewGameUI/New_Base/player_Score", typeof(Sprite));
            }
            // Names longer than 6 characters are cut and marked, e.g. "Alexander" becomes
            // "Alexan...".
            if (p_info[i].PlayerName.Length > length)
            {
                string pName = p_info[i].PlayerName.Substring(0, length);
                Names[i].text = pName + "...";
            }
            else
            {
                Names[i].text = p_info[i].PlayerName;
            }
            Scores[i].text = TempPalyerScore.ToString();
        
        }
    }
    /// <summary>
    /// Bubble sort into descending PlayerScore; every pass walks the whole array. Swapping only on
    /// strictly lower scores keeps tied entries in their current order, so a hero who is first in
    /// p_info stays ahead of an equal AI score. Ends by refreshing the end-menu texts.
    /// </summary>
    public void sortArray(ScoreModel[] arrayData)
    {
        int outer, inner;
        int len = arrayData.Length;
        for (outer = 0; outer < len - 1; outer++)
        {
            for (inner = 0; inner < len - 1; inner++)
            {
                if (arrayData[inner].PlayerScore < arrayData[inner + 1].PlayerScore)
                    exchange(arrayData, inner, inner + 1);
            }
        }
        setName();
    }
    public void exchange(ScoreModel[] data, int current, int next)
    {
        ScoreModel temp = data[current];
        data[current] = data[next];
        data[next] = temp;
    }
    int count_scoreArray = 0;
    /// <summary>
    /// Final standings: index 0 gets the hero from GetHeroScores, then three AI entries from
    /// SetScores. count_scoreArray is the next free slot.
    /// </summary>
    ScoreModel[] p_info = new ScoreModel[4];
    /// <summary>
    /// Uses the best of the hero's first three turn scores, or 0 if none are above 0. Reads
    /// HeroTurnInfo[0] to HeroTurnInfo[2], so all three turns must have been recorded. The hero
    /// always gets PlayerId 1, which is how setName finds the row.
    /// </summary>
    void GetHeroScores()
    {
        double bestScore = 0;
        for (int i = 0; i < 3; i++)
        {
            if (GameDirector.instance.HeroTurnInfo[i].PlayerScore > bestScore)
            {
                bestScore = GameDirector.instance.HeroTurnInfo[i].PlayerScore;
            }
        }

        p_info[count_scoreArray] = new ScoreModel(GameDirector.instance.gameSelectionManager.GetNextGame().id,1, GameDirector.instance.HeroTurnInfo[0].PlayerName, bestScore, 0);
        count_scoreArray++;
    }
    /// <summary>
    /// Generates one AI result from the hero's level (user_converted_power cast to int). For
    /// example, level 3 draws a float between 200 and 205. A level outside 0 to 10 matches no case
    /// and leaves the score at 0. The AI's PlayerId is count_scoreArray + 1, which gives 2 to 4
    /// after the hero entry.
    /// </summary>
    public void SetScores(int PlayerId)
    {
        int heroLevel = (int)GetComponent<MainGameController>().user_converted_power;
        string tempName = GameDirector.instance.players_Info.PlayerNames(GameDirector.instance.gameSelectionManager.GetNextGame().id, PlayerId);
        float Score = 0;
        switch (heroLevel)
        {
            case 0:
                Score = UnityEngine.Random.Range(120f, 145f);
                Debug.Log("Level of hero " + heroLevel);
                break;
            case 1:
                Score = UnityEngine.Random.Range(150f, 175f);
                Debug.Log("Level of hero " + heroLevel);
                break;
            case 2:
                Score = UnityEngine.Random.Range(180f, 195f);
                Debug.Log("Level of hero " + heroLevel);
                break;
            case 3:
                Score = UnityEngine.Random.Range(200f, 205f);
                Debug.Log("Level of hero " + heroLevel);
                break;
            case 4:
                Score = UnityEngine.Random.Range(210f, 215f);
                Debug.Log("Level of hero " + heroLevel);
                break;
            case 5:
                Score = UnityEngine.Random.Range(220f, 225f);
                Debug.Log("Level of hero " + heroLevel);
                break;
            case 6:
                Score = UnityEngine.Random.Range(230f, 235f);
                Debug.Log("Level of hero " + heroLevel);
                break;
            case 7:
                Score = UnityEngine.Random.Range(240f, 245f);
                Debug.Log("Level of hero " + heroLevel);
                break;
            case 8:
                Score = UnityEngine.Random.Range(250f, 255f);
                Debug.Log("Level of hero " + heroLevel);
                break;
            case 9:
                Score = UnityEngine.Random.Range(260f, 265f);
                Debug.Log("Level of hero " + heroLevel);
                break;
            case 10:
                Score = UnityEngine.Random.Range(270f, 285f);
                Debug.Log("Level of hero " + heroLevel);
                break;
        }
        p_info[count_scoreArray] = new ScoreModel(GameDirector.instance.gameSelectionManager.GetNextGame().id,count_scoreArray+1, tempName, Score, 0);
        count_scoreArray++;
    }
    /// <summary>
    /// Reloads the first subgame's scene for the next attempt. By the time the 3 seconds end,
    /// complete has already advanced GameDirector.instance.Turn, so the reloaded scene's Start sees
    /// the new turn.
    /// </summary>
    private IEnumerator ResetingGame()
    {
        yield return new WaitForSeconds(3);
        Application.LoadLevel(GameDirector.instance.gameSelectionManager.GetNextGame().subgames[0].sceneName);
    }
    /// <summary>
    /// Final sequence after the third turn. The scoreboard appears at 2 s through
    /// CallingScoreBoared and is hidden at 4 s. After 1 more second the standings are built, sorted
    /// and written, and the end canvas is shown.
    /// </summary>
    private IEnumerator GameComplete()
    {
        yield return new WaitForSeconds(4);
        ScoreBoard.SetActive(false);
        yield return new WaitForSeconds(1);
        GetComponent<MainGameController>().nextButtonShow();
        GetHeroScores();
        for (int i = 0; i < 3; i++)
        {
            SetScores(GameDirector.instance.Selected_AI_Id[i]);
        }
        sortArray(p_info);
        GetComponent<MainGameController>().nextButtonShow();
        EndCanvas.enabled = true;
    }

    /// <summary>
    /// Delays the scoreboard so the success or fail popup from complete shows first.
    /// </summary>
    private IEnumerator CallingScoreBoared()
    {
        yield return new WaitForSeconds(2);
        ScoreBoard.SetActive(true);
    }

    /// <summary>
    /// Pops gameStartImages[3] in from zero scale with real-time easing and holds it 2 s. It then
    /// starts a 0.4 s fade through alphaUpdateGameImage and immediately starts RestartGame, whose
    /// 0.5 s wait lets the fade finish first.
    /// </summary>
    public IEnumerator TutorialFailed()
    {
        gameImage.transform.localScale = Vector3.zero;
        gameImage.GetComponent<Image>().overrideSprite = gameStartImages[3];
        gameImage.SetActive(true);
        LeanTween.scale(gameImage, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack).setIgnoreTimeScale(true);
        yield return new WaitForSeconds(2);
        iTween.ValueTo(gameImage, iTween.Hash("from", TutorialCompleteImage.color.a, "to", 0f, "onupdate", "alphaUpdateGameImage",
            "onupdatetarget", gameObject, "time", 0.4f));
        StartCoroutine("RestartGame");
    }

    /// <summary>
    /// iTween onupdate callback, invoked by name on this GameObject. It replaces only the alpha of
    /// gameImage's colour and keeps its RGB.
    /// </summary>
    void alphaUpdateGameImage(float newAlpha)
    {
        gameImage.GetComponent<Image>().color = new Color(gameImage.GetComponent<Image>().color.r,
           gameImage.GetComponent<Image>().color.g, gameImage.GetComponent<Image>().color.b, newAlpha);
    }

    public Image TutorialCompleteImage;
    /// <summary>
    /// Blocks the continue button for 2 s while MainGameController records the completed tutorial.
    /// It then shows and pops in the completion image, fades it over 0.4 s after 2 s, hides it 1 s
    /// later and restarts.
    /// </summary>
    public IEnumerator TutorialComplete()
    {
        ContinueTutorial.enabled = false;
        yield return new WaitForSeconds(2);
        GetComponent<MainGameController>().CompleteTutorial();
        ContinueTutorial.enabled = true;
        TutorialCompleteCanvas.enabled = true;
        TutorialCompleteImage.gameObject.SetActive(true);
        LeanTween.scale(TutorialCompleteImage.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack).setIgnoreTimeScale(true);
        yield return new WaitForSeconds(2);
        iTween.ValueTo(TutorialCompleteImage.gameObject, iTween.Hash("from", TutorialCompleteImage.color.a, "to", 0f, "onupdate", "alphaUpdate",
            "onupdatetarget", gameObject, "time", 0.4f));
        yield return new WaitForSeconds(1f);
        TutorialCompleteImage.gameObject.SetActive(false);
        StartCoroutine("RestartGame");
    }

    /// <summary>
    /// iTween onupdate callback for the tutorial completion image; keeps RGB and applies only the
    /// new alpha.
    /// </summary>
    void alphaUpdate(float newAlpha)
    {
        TutorialCompleteImage.color = new Color(TutorialCompleteImage.color.r, TutorialCompleteImage.color.g, TutorialCompleteImage.color.b, newAlpha);
    }

    /// <summary>
    /// Starts RestartGame by name, so StopCoroutine("RestartGame") can cancel it.
    /// </summary>
    public void StartResetCoroutine()
    {
        StartCoroutine("RestartGame");
    }

    /// <summary>
    /// Runs before Start, so the weight text already shows the 120 KG baseline before any intro
    /// path or turn logic changes it.
    /// </summary>
    void Awake()
    {
        totalMinWeight = 120;
        totalWeight = totalMinWeight;
        TotalWeightText.text = totalWeight.ToString() + " KG";
    }
    private IEnumerator RestartGame()
    {
        yield return new WaitForSeconds(0.5f);
        GetComponent<MainGameController>().restart();
    }

    /// <summary>
    /// Shows gameImage for 2 s with gameStart cleared, then asks MainGameController to restart.
    /// </summary>
    private IEnumerator RestartTutorial()
    {
        gameImage.SetActive(true);
        gameStart = false;
        yield return new WaitForSeconds(2);
        gameImage.SetActive(false);
        GetComponent<MainGameController>().restart();
    }
    /// <summary>
    /// Resting position of the pause menu, captured in Start. pause moves the menu back here before
    /// animating it in from 1000 units above, undoing the -1000 shift that pauseClose applies.
    /// </summary>
    public Vector3 PausePos;

    public Sprite[] gameStartImages;
    public GameObject gameImage,weightParent;
    // Use this for initialization
    void Start()
    {
        // The tutorial flag decides the intro path and, later, how complete and NextTurn behave.
        Tutorial = GetComponent<MainGameController>().TutorialCheck();
        // MainGameController's CanTapEvent is the only route to Gamestarting in this class.
        GetComponent<MainGameController>().CanTapEvent += HandleCanTapEvent; 
        // Tutorial shows the message. A non-practice first turn shows the team canvas, and later
        // turns show the scoreboard of earlier scores. Practice starts at once on later turns; on
        // its first turn it waits for CanTapEvent.
        if (!Tutorial)
        {
            if (!GameDirector.instance.Practice)
            {
                if (GameDirector.instance.Turn <= 0)
                {
                    StartCoroutine("TeamSelectedCanvas");
                }
                else
                {
                    StartCoroutine("ScoreBoardStartShowing");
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
        // Records in PlayerPrefs that the lifting tutorial has been reached.
        PlayerPrefs.SetInt("lifting_tutorial", 1);
        PausePos = PauseMenu.transform.position;
        // Raised on every Start with no null check, so a subscriber must be attached before Start.
        weightSelectEvent();
        turnId = 0;
        skipButton.SetActive(false);
        if (GameDirector.instance.Practice)
        {
            crowd.SetActive(false);
        }
        // Replaces whatever Floor was assigned with the scene object of this exact name.
        // GameObject.Find returns null if it is absent, and gameStartPre would then fail.
        Floor = GameObject.Find("Box381");
        gameStartPre();
        // pause sets the time scale to 0 and that value outlives a scene load, so it is restored
        // here; otherwise WaitForSeconds would never finish.
        Time.timeScale = 1.0f;
		raceStartText.enabled = false;
        progressBars.SetActive(false);
        raceStartCanvas.enabled = false;
    }

    private void HandleCanTapEvent()
    {
        StartCoroutine(Gamestarting());
    }

    /// <summary>
    /// Practice and event-driven start: after 1 s it takes ChallengeTime as both the bar weight and
    /// the minimum, redraws the plates and goes straight to PlayGame, skipping the weight canvas.
    /// </summary>
    private IEnumerator Gamestarting()
    {
        yield return new WaitForSeconds(1);
        totalWeight = GetComponent<MainGameController>().ChallengeTime;
        totalMinWeight = totalWeight;
        NextTurnWeight();
        PlayGame();
    }

    /// <summary>
    /// Raised by PlayGame, Start and raceStart respectively. Each is invoked directly, so each
    /// needs at least one subscriber.
    /// </summary>
    public event Action gameStartEvent;
	public event Action weightSelectEvent;
	public event Action PlayerLiftingStart;

    private float[] tempArray;
    public GameObject ScoreBoard;
    /// <summary>
    /// One text per turn index. complete writes index Turn, so the array needs an entry for every
    /// turn up to the third.
    /// </summary>
    public Text[] HeroTurnScors;
    /// <summary>
    /// Each plate slot holds two anchors: element 0 for one side of the bar and element 1 for the
    /// other.
    /// </summary>
    public Transform[] Pos_1;
    public Transform[] Pos_2;
    public Transform[] Pos_3;
    public Transform[] Pos_4;
    public Transform[] Pos_5;
    /// <summary>
    /// Plate prefabs ordered by per-side weight as weightNo maps them: 1.25, 2.5, 5, 10, 25, 60.
    /// </summary>
    public GameObject[] WeightPrefebs;
    public Text TotalWeightText;

    public bool Tutorial;
    public Canvas TutorialCanvas;
    public Text PracticeHeading;
    public Image PracticeStaminaImage;
    public Text raceStartText;
    public Canvas TutorialCompleteCanvas;
    public Image[] LinesTutorial;
    public Button ContinueTutorial;

    public Button[] PracticeMenuButtons;


    public Text[] Names;
    public Text[] Scores;
    public Text CompleteCanvasText;
    public Text CompleteCanvasHead;

    public GameObject Timer;    

    /// <summary>
    /// Pops gameStartImages[4] in and fades it out over 0.4 s after a 1 s delay. Unlike the fail
    /// popup, the scale tween here is not set to ignore the time scale.
    /// </summary>
    public void NewRecord()
    {
        gameImage.transform.localScale = Vector3.zero;
        gameImage.GetComponent<Image>().overrideSprite = gameStartImages[4];
        gameImage.SetActive(true);
        LeanTween.scale(gameImage, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack);
        iTween.ValueTo(gameImage.gameObject, iTween.Hash("from", gameImage.GetComponent<Image>().color.a, "to", 0f,
            "onupdate", "alphaUpdateGameImage", "onupdatetarget", gameObject, "time", 0.4f,"delay",1f));
    }
    /// <summary>
    /// Central end-of-lift handler. In the tutorial, lose alone chooses complete or failed. In a
    /// normal game, a failed lift scores 0 with a fail popup, and a success scores totalWeight and
    /// can set the daily record. The score is stored at HeroTurnInfo[Turn] and Turn is advanced, so
    /// Turn 0 and 1 reload the scene and Turn 2 runs GameComplete, giving three attempts. In
    /// practice only a failed lift is recorded; a successful one goes to WinPractice.
    /// </summary>
    public void complete(int id, bool win, bool lose, string Name)
    {
        if (Tutorial)
        {
           
            if(!lose)
            {
                StartCoroutine("TutorialComplete");
            }
            else
            {
                StartCoroutine("TutorialFailed");
            }
        }
        else
        {
            if (!GameDirector.instance.Practice)
            {
                double turnPlayerScore = 0;
                if (!win)
                {
                    gameImage.transform.localScale = Vector3.zero;
                    gameImage.GetComponent<Image>().overrideSprite = gameStartImages[3];
                    gameImage.SetActive(true);
                    LeanTween.scale(gameImage, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack).setIgnoreTimeScale(true);
                    // Fades the fail popup only after a 2 s delay, so it stays visible before the
                    // scoreboard appears.
                    iTween.ValueTo(gameImage, iTween.Hash("from", TutorialCompleteImage.color.a, "to", 0f, "onupdate", "alphaUpdateGameImage",
                        "onupdatetarget", gameObject, "time", 0.4f, "delay", 2f));
                    turnPlayerScore = 0;
                }
                else
                {
                    turnPlayerScore = totalWeight;
                    if (!Tutorial && turnPlayerScore > GetComponent<MainGameController>().ScoreOfTheDay)
                    {
                        NewRecord();
                        gameObject.GetComponent<MainGameController>().ChangeDailyScore((float)turnPlayerScore, "KG", Name);
                        GameDirector.instance.SaveGameDailyScore();

                    }
                }
                for (int i = 0; i < GameDirector.instance.Turn; i++)
                {
                    HeroTurnScors[i].text = GameDirector.instance.HeroTurnInfo[i].PlayerScore.ToString();
                }
                // The current turn's text is filled here because HeroTurnInfo[Turn] is written
                // only after this loop.
                HeroTurnScors[GameDirector.instance.Turn].text = Math.Round(turnPlayerScore, 2).ToString();
                StartCoroutine("CallingScoreBoared");
                // Decided on Turn before the increment below. The coroutines started here yield
                // before running, so they see the already incremented Turn.
                if (GameDirector.instance.Turn < 2)
                {
                    StartCoroutine("ResetingGame");
                    Debug.Log("turn count " + GameDirector.instance.Turn);
                }
                else
                {
                    StartCoroutine("GameComplete");
                }
                // Stores the score rounded to two decimals. Later screens (ScoreBoardStartShowing,
                // GetHeroScores) read it back from GameDirector.
                GameDirector.instance.HeroTurnInfo[GameDirector.instance.Turn] = new ScoreModel(GameDirector.instance.gameSelectionManager.GetNextGame().id,1, Name, Math.Round(turnPlayerScore, 2), 0);
                GameDirector.instance.Turn++;
            }
            else
            {
                if (!win)
                {
                    double TurnPlayerScore = 0;
                    if (!win)
                    {
                        TurnPlayerScore = 0;
                    }
                    else
                    {
                        TurnPlayerScore = totalWeight;
                    }
                    for (int i = 0; i < GameDirector.instance.Turn; i++)
                    {
                        HeroTurnScors[i].text = GameDirector.instance.HeroTurnInfo[i].PlayerScore.ToString();
                    }
                    HeroTurnScors[GameDirector.instance.Turn].text = Math.Round(TurnPlayerScore, 2).ToString();
                    StartCoroutine("CallingScoreBoared");
                    if (GameDirector.instance.Turn < 2)
                    {
                        StartCoroutine("ResetingGame");
                        Debug.Log("turn count " + GameDirector.instance.Turn);
                    }
                    else
                    {
                        // Third failed practice attempt: shows the practice result with no stamina
                        // gain.
                        StartCoroutine("LosePractice");
                    }
                    GameDirector.instance.HeroTurnInfo[GameDirector.instance.Turn] = new ScoreModel(GameDirector.instance.gameSelectionManager.GetNextGame().id,1, Name, Math.Round(TurnPlayerScore, 2), 0);
                    GameDirector.instance.Turn++;
                }
                else
                {
                    StartCoroutine("WinPractice");

                }
            }
        }
    }
    /// <summary>
    /// Shows the level-up sprite and lets MainGameController apply the level change. CelebrationEnd
    /// hides it later, from PracticePopUpshow.
    /// </summary>
    private void LevelUpCelebration()
    {
        gameImage.GetComponent<Image>().overrideSprite = (Sprite)Resources.Load("NewGameUI/Counting/Levelup", typeof(Sprite));
        gameImage.SetActive(true);
        GetComponent<MainGameController>().LevelUp();
    }
    private void CelebrationEnd()
    {
        gameImage.SetActive(false);
    }

    /// <summary>
    /// Failed practice: only button 0 is shown, and the heading and stamina image report that
    /// stamina did not increase.
    /// </summary>
    public IEnumerator LosePractice()
    {
        PracticeMenuButtons[0].gameObject.SetActive(true);
        PracticeMenuButtons[1].gameObject.SetActive(false);
        PracticeMenuButtons[2].gameObject.SetActive(false);
        yield return new WaitForSeconds(0);
        PracticeHeading.text = "Failed to increase Stamina!";
        PracticeStaminaImage.overrideSprite = (Sprite)Resources.Load("NewGameUI/Practice/NotIncrease", typeof(Sprite));
        StartCoroutine("PracticePopUpshow");
    }
    /// <summary>
    /// Successful practice: shows buttons 1 and 2, plays the level-up celebration, raises the
    /// player's power through MainGameController and shows the increased-stamina result.
    /// </summary>
    public IEnumerator WinPractice()
    {
        PracticeMenuButtons[0].gameObject.SetActive(false);
        PracticeMenuButtons[1].gameObject.SetActive(true);
        PracticeMenuButtons[2].gameObject.SetActive(true);
        LevelUpCelebration();
        yield return new WaitForSeconds(0);
        GetComponent<MainGameController>().increasePlayerPower();
        PracticeHeading.text = "Stamina Increased!";
        PracticeStaminaImage.overrideSprite = (Sprite)Resources.Load("NewGameUI/Practice/IncreaseStem", typeof(Sprite));
        StartCoroutine("PracticePopUpshow");
    }
	
    /// <summary>
    /// After 3 s it saves the server time for this game and starts the Timer component with 7, 59,
    /// 59. After 1.5 s more it clears the celebration and scoreboard and shows the practice canvas.
    /// </summary>
    public IEnumerator PracticePopUpshow()
    {
        yield return new WaitForSeconds(3);
        GameDirector.instance.ServerTimer.SaveTime(GameDirector.instance.gameSelectionManager.GetNextGame().id);
        Timer.GetComponent<Timer>().TimeStart(7, 59, 59);
        Debug.Log("function called");
        yield return new WaitForSeconds(1.5f);
        CelebrationEnd();
        ScoreBoard.SetActive(false);
        Practice.enabled = true;
        LoadingCanvas.enabled = false;
    }

    /// <summary>
    /// In practice it raises the game skill by 1, saves and swaps to the practice canvas after 1.5
    /// s. Otherwise it disables hero input and waits waitTime once for win and once more for lose.
    /// Ids below 4 slide the complete canvas in from x 1000; other ids show the end canvas. An id
    /// of 1 also disables InputLiftingHero.
    /// </summary>
    public IEnumerator completePopUpShow(int id, bool win, bool lose, float waitTime)
    {
        if (GameDirector.instance.Practice)
        {
            GameDirector.instance.GameStateManager.UpdateGameSkill(GameDirector.instance.gameSelectionManager.GetNextGame().id,1);
            GameDirector.instance.SaveGameState();
            yield return new WaitForSeconds(1.5f);
            EndCanvas.enabled = false;
            Practice.enabled = true;
        }
        else
        {
            PlayersScripts[0].GetComponent<InputLiftingHero>().OnDisable();
            Debug.Log("Race End");
            if (win)
            {
                yield return new WaitForSeconds(waitTime);
            }
            if (lose)
            {
                yield return new WaitForSeconds(waitTime);
            }
            turnId = id;
            Debug.Log("AI ID: " + id);
            if (id < 4)
            {
                Debug.Log("function called once");
                CompleteCanvas.enabled = true;
                iTween.MoveFrom(endPopUpMenu, iTween.Hash("x", 1000f, "time", 1.5f, "ignoretimescale", true));
            }
            else
            {
                if (GameDirector.instance.Practice)
                {
                    GameDirector.instance.GameStateManager.UpdateGameSkill(GameDirector.instance.gameSelectionManager.GetNextGame().id, 1);
                    GameDirector.instance.SaveGameState();
                }
                GetComponent<MainGameController>().nextButtonShow();

                EndCanvas.enabled = true;
            }
            if (id == 1)
            {
                PlayersScripts[0].GetComponent<InputLiftingHero>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Tutorial restarts outright. Otherwise it hides the complete canvas, re-applies the floor
    /// body and hands over from Players[turnId - 1] to Players[turnId]. turnId must be at least 1,
    /// since 0 would index -1.
    /// </summary>
    public void NextTurn()
    {
        if (Tutorial)
        {
            GetComponent<MainGameController>().restart();
        }
        else
        {
            CompleteCanvas.enabled = false;
            gameStartPre();
            int oldId = turnId - 1;
            Debug.Log("oldId" + oldId);
            Debug.Log("turnId" + turnId);
            Players[oldId].SetActive(false);
            Players[turnId].SetActive(true);
        }
    }
    /// <summary>
    /// Freezes scaled time, which halts WaitForSeconds coroutines and scaled tweens. The menu
    /// animation uses ignoretimescale so it still runs, and HeroWeightLifting is flagged as paused.
    /// A GameAnalytics design event records the pause.
    /// </summary>
    public void pause()
    {
        PauseMenu.transform.position = PausePos;
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("GUI:Lifting:Pause", 1);
        Time.timeScale = 0;
        iTween.MoveFrom(PauseMenu, iTween.Hash("y", 1000f, "time", 1f, "ignoretimescale", true));
        hero.GetComponent<HeroWeightLifting>().gamePause = true;
        PauseCanvas.enabled = true;
    }
    /// <summary>
    /// Restores time before starting pauseCloseEnum, because its scaled 0.2 s wait would never
    /// finish at time scale 0. The menu slides away over 1.5 s and the canvas is disabled after 0.2
    /// s.
    /// </summary>
    public void pauseClose()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("GUI:Lifting:Resume", 1);
        Time.timeScale = 1;
        hero.GetComponent<HeroWeightLifting>().gamePause = false;
        iTween.MoveBy(PauseMenu, iTween.Hash("y", -1000f, "time", 1.5f, "ignoretimescale", true));
        StartCoroutine(pauseCloseEnum());
    }
    IEnumerator pauseCloseEnum()
    {
        yield return new WaitForSeconds(0.2f);
        Debug.Log("pause close enum called");
        PauseCanvas.enabled = false;
        yield return new WaitForSeconds(0);
    }

    /// <summary>
    /// Forces the result of the AI in slot turnId (1 to 3). It disables that slot's LiftingAI, then
    /// maps caseCalled 1 to 4 to a win and 5 to 6 to a loss, calling complete with id turnId + 1
    /// and AI_Name[turnId - 1]. Any other caseCalled only disables the AI. For example, turnId 2
    /// with caseCalled 5 calls complete(3, false, true, AI_Name[1]).
    /// </summary>
    public void skipTurn()
    {
        skipButtonClicked = true;
        if (turnId < 4)
        {
            if (turnId == 1)
            {
                PlayersScripts[1].GetComponent<LiftingAI>().enabled = false;
                if (PlayersScripts[1].GetComponent<LiftingAI>().caseCalled == 1)
                {
                    complete(2, true, false,
                        PlayersScripts[1].GetComponent<LiftingAI>().AI_Name[0]);
                }
                else if (PlayersScripts[1].GetComponent<LiftingAI>().caseCalled == 2)
                {
                    complete(2, true, false,
                        PlayersScripts[1].GetComponent<LiftingAI>().AI_Name[0]);
                }
                else if (PlayersScripts[1].GetComponent<LiftingAI>().caseCalled == 3)
                {
                    complete(2, true, false,
                        PlayersScripts[1].GetComponent<LiftingAI>().AI_Name[0]);
                }
                else if (PlayersScripts[1].GetComponent<LiftingAI>().caseCalled == 4)
                {
                    complete(2, true, false,
                        PlayersScripts[1].GetComponent<LiftingAI>().AI_Name[0]);
                }
                else if (PlayersScripts[1].GetComponent<LiftingAI>().caseCalled == 5)
                {
                    complete(2, false, true,
                        PlayersScripts[1].GetComponent<LiftingAI>().AI_Name[0]);
                }
                else if (PlayersScripts[1].GetComponent<LiftingAI>().caseCalled == 6)
                {
                    complete(2, false, true,
                        PlayersScripts[1].GetComponent<LiftingAI>().AI_Name[0]);
                }
            }
            if (turnId == 2)
            {
                PlayersScripts[2].GetComponent<LiftingAI>().enabled = false;
                if (PlayersScripts[2].GetComponent<LiftingAI>().caseCalled == 1)
                {
                    complete(3, true, false,
                        PlayersScripts[2].GetComponent<LiftingAI>().AI_Name[1]);
                }
                else if (PlayersScripts[2].GetComponent<LiftingAI>().caseCalled == 2)
                {
                    complete(3, true, false,
                        PlayersScripts[2].GetComponent<LiftingAI>().AI_Name[1]);
                }
                else if (PlayersScripts[2].GetComponent<LiftingAI>().caseCalled == 3)
                {
                    complete(3, true, false,
                        PlayersScripts[2].GetComponent<LiftingAI>().AI_Name[1]);
                }
                else if (PlayersScripts[2].GetComponent<LiftingAI>().caseCalled == 4)
                {
                    complete(3, true, false,
                        PlayersScripts[2].GetComponent<LiftingAI>().AI_Name[1]);
                }
                else if (PlayersScripts[2].GetComponent<LiftingAI>().caseCalled == 5)
                {
                    complete(3, false, true,
                        PlayersScripts[2].GetComponent<LiftingAI>().AI_Name[1]);
                }
                else if (PlayersScripts[2].GetComponent<LiftingAI>().caseCalled == 6)
                {
                    complete(3, false, true,
                        PlayersScripts[2].GetComponent<LiftingAI>().AI_Name[1]);
                }
            }
            if (turnId == 3)
            {
                PlayersScripts[3].GetComponent<LiftingAI>().enabled = false;
                if (PlayersScripts[3].GetComponent<LiftingAI>().caseCalled == 1)
                {
                    complete(4, true, false,
                        PlayersScripts[3].GetComponent<LiftingAI>().AI_Name[2]);
                }
                else if (PlayersScripts[3].GetComponent<LiftingAI>().caseCalled == 2)
                {
                    complete(4, true, false,
                        PlayersScripts[3].GetComponent<LiftingAI>().AI_Name[2]);
                }
                else if (PlayersScripts[3].GetComponent<LiftingAI>().caseCalled == 3)
                {
                    complete(4, true, false,
                        PlayersScripts[3].GetComponent<LiftingAI>().AI_Name[2]);
                }
                else if (PlayersScripts[3].GetComponent<LiftingAI>().caseCalled == 4)
                {
                    complete(4, true, false,
                        PlayersScripts[3].GetComponent<LiftingAI>().AI_Name[2]);
                }
                else if (PlayersScripts[3].GetComponent<LiftingAI>().caseCalled == 5)
                {
                    complete(4, false, true,
                        PlayersScripts[3].GetComponent<LiftingAI>().AI_Name[2]);
                }
                else if (PlayersScripts[3].GetComponent<LiftingAI>().caseCalled == 6)
                {
                    complete(4, false, true,
                        PlayersScripts[3].GetComponent<LiftingAI>().AI_Name[2]);
                }
            }
            
        }
    }
    /// <summary>
    /// Hidden in Start and shown when PlayGame begins the lift.
    /// </summary>
    public GameObject progressBars;
    /// <summary>
    /// Set true by raceStart when the second start image appears, and cleared by RestartTutorial.
    /// </summary>
    public bool gameStart;
}
