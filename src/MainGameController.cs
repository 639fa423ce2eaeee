/*
 * Runs one event scene's match screen: on Awake it fills the power dial, the four team flags,
 * initials and player names and the daily best score from shared game state, and in practice mode
 * it pauses time to show a challenge target. Start applies team materials, may hide the restart
 * button and sets the login buttons. The public methods are called from outside to update scores,
 * share, level up, reset the run or leave the scene. PowerSet stores the player's start position
 * and cameraPositionFunction stores the camera's, and resetCalling later puts both back.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using GooglePlayGames;
using GameAnalyticsSDK;

public class MainGameController : MonoBehaviour
{
    public GameObject Watermark;
	public GameObject next;
	public GameObject board;
    public Canvas Loading;
    public Canvas EndingCanvas;
    /// <summary>
    /// Not read by this class's logic; Start only logs it, while the foul limit comes from the
    /// foulCount PlayerPrefs key.
    /// </summary>
    public int FoulCount;
    /// <summary>
    /// Practice level index: the truncated dial value, e.g. 3.3 gives 3. It selects the
    /// practiceGame entry in PracticeChallengeSet.
    /// </summary>
    public int HeroLevel;
    public float ChallengeTime;

	public GameObject restartButton;
	public Material selectedTeamMaterial;

	public GameObject[] PlayersMaterials;
	public Text Total_Power;
	public Image Total_Image;
	/// <summary>
	/// When true, LevelUpCelebration adds 0.3 to the stored skill before showing it, the same step
	/// increasePlayerPower writes to storage.
	/// </summary>
	public bool ManualIncrease;
	public GameObject GlowImage;
	public GameObject Player;
	public GameObject MainCamera;
	/// <summary>
	/// Captured in PowerSet and put back on Player by resetCalling.
	/// </summary>
	public Vector3 playerPosition;
	public Vector3 camPosition;
    /// <summary>
    /// Skill mapped to a 0–10 dial scale, rounded to one decimal.
    /// </summary>
    public float user_converted_power;
    public Image[] PopupFlags;
    public Text[] TeamInitials;
    public Text[] PlayerNames;
    public Text TitleOfGame;
    public Text ChallengeText;
    public Canvas ChallengeCanvas;
    public Text UnitUI;
	public bool Tutorial;
    /// <summary>
    /// Raised by PracticeChallengeoff once the challenge popup closes.
    /// </summary>
    public event Action CanTapEvent;

    public Button[] FaceBookButtons;

    public string FaceBookGameTitle;
    public string FaceBookGameDescription;
    public GameObject DailyScore;
    public Text dailyScoreUserName;
    public Text dailyScoreScores;
    /// <summary>
    /// Parsed from the daily row's score text, so it is only set when that row is shown.
    /// </summary>
    public float ScoreOfTheDay;

    void Awake()
    {
        float user_power = GameDirector.instance.GameStateManager.GetGameSkill(GameDirector.instance.SelectedTeam.id, GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue;
        // PowerSet must run before PracticeChallengeSet, because HeroLevel is derived from the
        // user_converted_power it sets.
        PowerSet(user_power);
        Tutorial = TutorialCheck();

        if (GameDirector.instance.ReturnMuteBool() == true)
        {
            AudioListener.pause = true;
        }

        if (GameDirector.instance.Practice == true && Tutorial == false)
        {
            PracticeChallengeSet();
        }
        TitleOfGame.text = GameDirector.instance.gameSelectionManager.GetNextGame().name;
        // Index 0 is the player's team and indexes 1–3 are the three AI teams, so Selected_AI_Id
        // needs at least three entries and these arrays need four.
        PopupFlags[0].overrideSprite = (Sprite)Resources.Load("WorldSelect/flags/" + GameDirector.instance.SelectedTeam.name, typeof(Sprite));
        PopupFlags[1].overrideSprite = (Sprite)Resources.Load("WorldSelect/flags/" + GameDirector.instance.TeamNameReturn(GameDirector.instance.Selected_AI_Id[0]), typeof(Sprite));
        PopupFlags[2].overrideSprite = (Sprite)Resources.Load("WorldSelect/flags/" + GameDirector.instance.TeamNameReturn(GameDirector.instance.Selected_AI_Id[1]), typeof(Sprite));
        PopupFlags[3].overrideSprite = (Sprite)Resources.Load("WorldSelect/flags/" + GameDirector.instance.TeamNameReturn(GameDirector.instance.Selected_AI_Id[2]), typeof(Sprite));

        TeamInitials[0].text = GameDirector.instance.SelectedTeam.initial;
        TeamInitials[1].text = GameDirector.instance.dataModel.GetTeam(GameDirector.instance.Selected_AI_Id[0]).initial;
        TeamInitials[2].text = GameDirector.instance.dataModel.GetTeam(GameDirector.instance.Selected_AI_Id[1]).initial;
        TeamInitials[3].text = GameDirector.instance.dataModel.GetTeam(GameDirector.instance.Selected_AI_Id[2]).initial;

        if (MultiplayerController.Instance.IsAuthenticated())
        {
            // Names longer than 14 characters are cut to 12 plus "...", e.g. a 20-character name
            // shows as 15 characters.
            if (PlayGamesPlatform.Instance.localUser.userName.Length > 14)
            {
                string name = PlayGamesPlatform.Instance.localUser.userName.Substring(0, 12);
                PlayerNames[0].text = name + "...";
            }
            else
            {
                PlayerNames[0].text = PlayGamesPlatform.Instance.localUser.userName;
            }

        }

        else
        {
            if (GameDirector.instance.players_Info.PlayerNames(GameDirector.instance.gameSelectionManager.GetNextGame().id, GameDirector.instance.SelectedTeam.id).Length > 14)
            {
                string name = GameDirector.instance.players_Info.PlayerNames(GameDirector.instance.gameSelectionManager.GetNextGame().id, GameDirector.instance.SelectedTeam.id).Substring(0, 12);
                PlayerNames[0].text = name + "...";
            }
            else
            {
                PlayerNames[0].text = GameDirector.instance.players_Info.PlayerNames(GameDirector.instance.gameSelectionManager.GetNextGame().id, GameDirector.instance.SelectedTeam.id);
            }
        }
        if (GameDirector.instance.players_Info.PlayerNames(GameDirector.instance.gameSelectionManager.GetNextGame().id, GameDirector.instance.Selected_AI_Id[0]).Length > 14)
        {
            string name = GameDirector.instance.players_Info.PlayerNames(GameDirector.instance.gameSelectionManager.GetNextGame().id, GameDirector.instance.Selected_AI_Id[0]).Substring(0, 12);
            PlayerNames[1].text = name + "...";
        }
        else
        {
            PlayerNames[1].text = GameDirector.instance.players_Info.PlayerNames(GameDirector.instance.gameSelectionManager.GetNextGame().id, GameDirector.instance.Selected_AI_Id[0]);
        }

        if (GameDirector.instance.players_Info.PlayerNames(GameDirector.instance.gameSelectionManager.GetNextGame().id, GameDirector.instance.Selected_AI_Id[1]).Length > 14)
        {
            string name = GameDirector.instance.players_Info.PlayerNames(GameDirector.instance.gameSelectionManager.GetNextGame().id, GameDirector.instance.Selected_AI_Id[1]).Substring(0, 12);
            PlayerNames[2].text = name + "...";
        }
        else
        {
            PlayerNames[2].text = GameDirector.instance.players_Info.PlayerNames(GameDirector.instance.gameSelectionManager.GetNextGame().id, GameDirector.instance.Selected_AI_Id[1]);
        }

        if (GameDirector.instance.players_Info.PlayerNames(GameDirector.instance.gameSelectionManager.GetNextGame().id, GameDirector.instance.Selected_AI_Id[2]).Length > 14)
        {
            string name = GameDirector.instance.players_Info.PlayerNames(GameDirector.instance.gameSelectionManager.GetNextGame().id, GameDirector.instance.Selected_AI_Id[2]).Substring(0, 12);
            PlayerNames[3].text = name + "...";
        }
        else
        {
            PlayerNames[3].text = GameDirector.instance.players_Info.PlayerNames(GameDirector.instance.gameSelectionManager.GetNextGame().id, GameDirector.instance.Selected_AI_Id[2]);
        }






        // The daily row is shown only when it exists, its score is not the text "0", and this is
        // neither practice nor tutorial; every other case hides it.
        if (LeaderBoard.DailyScore[GameDirector.instance.gameSelectionManager.GetNextGame().id] != null)
        {
            if (LeaderBoard.DailyScore[GameDirector.instance.gameSelectionManager.GetNextGame().id].playerScore != "0")
            {
                if (GameDirector.instance.Practice == false)
                {
                    if (Tutorial == false)
                    {
                        string dailyName = LeaderBoard.DailyScore[GameDirector.instance.gameSelectionManager.GetNextGame().id].playerName;
                        // Daily names use a tighter limit: more than 8 characters become the first
                        // 8 plus "...".
                        if (dailyName.Length > 8)
                        {
                            dailyName = dailyName.Substring(0, 8);
                            dailyScoreUserName.text = dailyName + "...";
                        }
                        else
                        {
                            dailyScoreUserName.text = dailyName;
                        }
                        DailyScore.SetActive(true);
                        dailyScoreScores.text = LeaderBoard.DailyScore[GameDirector.instance.gameSelectionManager.GetNextGame().id].playerScore + " <color=#62B1FF>" + LeaderBoard.DailyScore[GameDirector.instance.gameSelectionManager.GetNextGame().id].Unit + "</color>";
                        // float.Parse throws if the stored score text is not a number.
                        ScoreOfTheDay = float.Parse(LeaderBoard.DailyScore[GameDirector.instance.gameSelectionManager.GetNextGame().id].playerScore);
                    }
                    else
                    {
                        DailyScore.SetActive(false);
                    }
                }
                else
                {
                    DailyScore.SetActive(false);
                }
            }
            else
            {
                DailyScore.SetActive(false);
            }
        }
        else
        {
            DailyScore.SetActive(false);
        }
    }

    /// <summary>
    /// Replaces the stored score of every list entry whose name equals the Play Games user name
    /// when Score is better: lower for the timed events (race, hurdles, swimming, where a row at 0
    /// holds none yet), higher for the rest. The list is changed in place. An empty list or no
    /// match changes nothing.
    /// </summary>
    public void SetLeaderBoardList(float Score)
    {
        int gameId = GameDirector.instance.gameSelectionManager.GetNextGame().id;
        int count = GameDirector.instance.leaderBoard.DataList(gameId).Count;

        Debug.Log("return list count" + GameDirector.instance.leaderBoard.DataList(gameId).Count);

        for (int i = 0; i < count; i++)
        {
            if (GameDirector.instance.leaderBoard.DataList(gameId)[i].playerName == PlayGamesPlatform.Instance.localUser.userName)
            {
                // Each stored score must be numeric text, or float.Parse throws.
                float listedScore = float.Parse(GameDirector.instance.leaderBoard.DataList(gameId)[i].playerScore);
                bool lowerIsBetter = gameId == 0 || gameId == 1 || gameId == 4;
                // Worked example for a lower-is-better event: listed 10.5, Score 9.8 → replaced;
                // listed 0 → replaced with any Score. For the others: listed 40, Score 42 →
                // replaced; Score 40 → kept.
                if (lowerIsBetter ? listedScore <= 0 || Score < listedScore : listedScore < Score)
                {
                    GameDirector.instance.leaderBoard.DataList(gameId)[i].playerScore = Score.ToString();
                    Debug.Log("List has been change " + GameDirector.instance.leaderBoard.DataList(gameId)[i].playerScore);
                }
            }
        }
    }

    public void ChangeDailyScore(float Score, string unit, string Name)
    {
        // A non-empty Play Games user name always overrides the Name argument.
        if (PlayGamesPlatform.Instance.localUser.userName != string.Empty)
        {
            Name = PlayGamesPlatform.Instance.localUser.userName;
        }
        // Rounded to two decimals before being stored as text, e.g. 9.876 becomes 9.88.
        Score = (float)Math.Round(Score, 2);
        LeaderBoardScoreModle dailyRow = new LeaderBoardScoreModle();
        dailyRow.playerName = Name;
        dailyRow.playerScore = Score.ToString();
        dailyRow.Unit = unit;
        // Replaces the whole row for the current game rather than comparing with the old score.
        LeaderBoard.DailyScore[GameDirector.instance.gameSelectionManager.GetNextGame().id] = dailyRow;
    }

    // Facebook functions auto script function call
    public void FaceBookLogIn()
    {
        FBscript.instance.FBlogin();
    }

    public void ShareOnFb()
    {
        if (FBscript.instance.IsLoggedIn)
        {
            // Shares right away when logged in; otherwise login starts and FBLoged shares once it
            // succeeds.
            FBscript.instance.Share(GameDirector.instance.gameSelectionManager.GetNextGame().id, FaceBookGameTitle, FaceBookGameDescription);
        }
        else
        {
            FBscript.instance.FBlogin();
            StartCoroutine("FBLoged");
        }
    }

    /// <summary>
    /// Every 2 seconds it checks the login; if still logged out it starts a new copy of itself, so
    /// it keeps polling until login succeeds and then shares once.
    /// </summary>
    public IEnumerator FBLoged()  // call if not logged in 
    {
        yield return new WaitForSeconds(2);
        if (FBscript.instance.IsLoggedIn == true)
        {
            FBscript.instance.Share(GameDirector.instance.gameSelectionManager.GetNextGame().id, FaceBookGameTitle, FaceBookGameDescription);
            StopCoroutine("FBLoged");
        }
        else
        {
            StartCoroutine("FBLoged");
        }
    }

    public bool TutorialCheck()
    {		
		// GetInt returns 0 for a key that was never set, so a game with no saved flag counts as
		// tutorial. CompleteTutorial writes 1 and PlayTutorial writes 0 under the game's name.
		if(PlayerPrefs.GetInt(GameDirector.instance.gameSelectionManager.GetNextGame().name) == 0)
        {
			return true;
		}
		return false;
	}
    public void LevelUp()
    {
        StartCoroutine("LevelUpCelebration");
    }
	private IEnumerator LevelUpCelebration() 
	{
		// The short wait comes before the skill is read again, so the dial shows the value as it
		// is then.
		yield return new WaitForSeconds(0.2f);
		var user_powerNew = GameDirector.instance.GameStateManager.GetGameSkill(GameDirector.instance.SelectedTeam.id, GameDirector.instance.gameSelectionManager.GetNextGame().id).skillValue; 	
		if(ManualIncrease)
        {
            user_powerNew += 0.3f;
		}
		
		PowerSet(user_powerNew);
		
		
		// One flash and then five more: about 0.2 + 0.3 + 5 × 0.6 = 3.5 seconds in all.
		GlowImage.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		GlowImage.SetActive(false);
		
		for(int i = 0; i < 5; i++)
        {
			yield return new WaitForSeconds(0.3f);
			GlowImage.SetActive(true);
			yield return new WaitForSeconds(0.3f);
			GlowImage.SetActive(false);
		}
	}
	
	public void CompleteTutorial()
	{
		PlayerPrefs.SetInt(GameDirector.instance.gameSelectionManager.GetNextGame().name, 1);
	}
	
	public void PlayTutorial()
	{
		PlayerPrefs.SetInt(GameDirector.instance.gameSelectionManager.GetNextGame().name, 0);
	}

    // Use this for initialization
    void Start()
    {
        if (GameDirector.instance.WaterMark == true)
        {
            Watermark.SetActive(true);
        }

        selectedTeamMaterial = (Material)Resources.Load("TeamMaterials/Materials/" + GameDirector.instance.SelectedTeam.name, typeof(Material));
        PlayersMaterials[0].GetComponent<Renderer>().material = selectedTeamMaterial;
        PlayersMaterials[1].GetComponent<Renderer>().material = (Material)Resources.Load("TeamMaterials/Materials/" + GameDirector.instance.TeamNameReturn(GameDirector.instance.Selected_AI_Id[0]), typeof(Material));
        PlayersMaterials[2].GetComponent<Renderer>().material = (Material)Resources.Load("TeamMaterials/Materials/" + GameDirector.instance.TeamNameReturn(GameDirector.instance.Selected_AI_Id[1]), typeof(Material));
        PlayersMaterials[3].GetComponent<Renderer>().material = (Material)Resources.Load("TeamMaterials/Materials/" + GameDirector.instance.TeamNameReturn(GameDirector.instance.Selected_AI_Id[2]), typeof(Material));


        // Found by name in the scene, so the restart button must be named exactly "ReStartButton"
        // and be active at this point.
        restartButton = GameObject.Find("ReStartButton");
        // After two or more fouls saved in PlayerPrefs, the restart button is hidden and the
        // counter is reset to 0 for the next run.
        if (PlayerPrefs.GetInt("foulCount") >= 2)
        {
            Debug.Log("class reset count " + gameObject.GetComponent<MainGameController>().FoulCount);
            restartButton.SetActive(false);
            PlayerPrefs.SetInt("foulCount", 0);
        }
        LoginCheck();

    }

    public void LoginCheck()
    {
        // Button 0 is shown only when logged in and button 1 only when not; exactly one of the two
        // is active.
        if (FBscript.instance.IsLoggedIn)
        {
            FaceBookButtons[0].gameObject.SetActive(true);
            FaceBookButtons[1].gameObject.SetActive(false);
        }
        else
        {
            FaceBookButtons[1].gameObject.SetActive(true);
            FaceBookButtons[0].gameObject.SetActive(false);
        }
    }

    public void CheckLoginAfterTime()
    {
        StartCoroutine("KeepCallingCheck");
    }

    IEnumerator KeepCallingCheck()
    {
        // Every 2 seconds it refreshes the buttons and starts its next copy before testing the
        // login, so StopCoroutine by name can stop that copy once the user is logged in.
        yield return new WaitForSeconds(2);
        LoginCheck();
        StartCoroutine("KeepCallingCheck");
        if (FBscript.instance.IsLoggedIn == true)
        {
            StopCoroutine("KeepCallingCheck");
        }
    }


    public void PowerSet(float user_power)
    {
        // Maps skill from the min..max range onto 0–10. Example with min 5 and max 15: 8.34 →
        // (8.34 − 5) / ((15 − 5) / 10) = 3.34 → rounds to 3.3. The fill amount is then 0.33 and
        // the text reads "3.3".
        user_converted_power = user_power - GameDirector.instance.ReturnMinSpeed();
        user_converted_power = user_converted_power / ((GameDirector.instance.ReturnMaxSpeed() - GameDirector.instance.ReturnMinSpeed()) / 10);
        user_converted_power = (float)Math.Round(user_converted_power, 1);
        float Total_Numbers = user_converted_power / 10f;                                                                                                                            // then we convert the number into a percentage so we can add to the fillimage.
        Total_Image.fillAmount = Total_Numbers;                                                                                                                                    // we fill the black bar inside the dial so we can see how much of the bar left.
        Total_Power.text = user_converted_power.ToString();                                                                                                                        // lastly we set the UI Text to converted number.
        // The start position is recorded here, so resetCalling returns the player to where they
        // stood when the dial was last set.
        playerPosition = Player.transform.position;
    }
    public void cameraPositionFunction(Vector3 pos)
    {
        camPosition = pos;
    }

    #region keyUp

    public void FoulFunction()
    {
    }

    public void restart()
    {
        // A multiplayer room is left before any scene change; the same check runs at the start of
        // menu, ScoreBoard, ProfileButton and nextButtonPressed.
        if(MultiplayerController.Instance.multiCheck == true)
        {
            MultiplayerController.Instance.leaveRoom();
        }
        // Analytics design events are named "GUI:<game name>:<action>".
        string GAtrack = "GUI:" + GameDirector.instance.gameSelectionManager.GetNextGame().name + ":restart";
        GameAnalytics.NewDesignEvent(GAtrack, 1f);
        Loading.enabled = true;
        // Reloads the first subgame scene of the current game; the lines after the call still run
        // in this frame.
        Application.LoadLevel(GameDirector.instance.gameSelectionManager.GetNextGame().subgames[0].sceneName);
        GameDirector.instance.Turn = 0;

    }
    public void menu()
    {
        if (MultiplayerController.Instance.multiCheck == true)
        {
            MultiplayerController.Instance.leaveRoom();
        }
        string GAtrack = "GUI:" + GameDirector.instance.gameSelectionManager.GetNextGame().name + ":menu";
        GameAnalytics.NewDesignEvent(GAtrack, 1f);
        GameDirector.instance.gameSelectionManager.SelectListReset();
        Application.LoadLevel("Menu");
        GameDirector.instance.Turn = 0;
        Loading.enabled = true;
        if (BGSoundDontDestroy._instance != null)
        {
            Destroy(BGSoundDontDestroy._instance.gameObject);
        }
    }

    public void ScoreBoard()
    {
        if (MultiplayerController.Instance.multiCheck == true)
        {
            MultiplayerController.Instance.leaveRoom();
        }
        string GAtrack = "GUI:" + GameDirector.instance.gameSelectionManager.GetNextGame().name + ":ScoreBoard";
        GameAnalytics.NewDesignEvent(GAtrack, 1f);
        // Leaves gameScoreCard set to 1 in PlayerPrefs for the menu scene.
        PlayerPrefs.SetInt("gameScoreCard",1);
        GameDirector.instance.gameSelectionManager.SelectListReset();
        Application.LoadLevel("menu");
        GameDirector.instance.Turn = 0;
        Loading.enabled = true;

    }

    public void nextButtonShow()
    {
        int selectedGameCount = GameDirector.instance.gameSelectionManager.selectedGames.Count;
        int currentIndexSelected = GameDirector.instance.gameSelectionManager.currentIndex;
        // Shows Next only when more than one selected game remains from the current index, e.g. 5
        // games at index 3 → 2 → shown; at index 4 → 1 → not shown.
        if ((selectedGameCount - currentIndexSelected) > 1)
        {
            var game = GameDirector.instance.gameSelectionManager.GetNextGame();
            if (game != null)
            {
                GameDirector.instance.PracticeCheck(false);
				next.SetActive(true);
				board.SetActive(false);
			}
		}
	}
	
	public void ProfileButton()
	{
		if (MultiplayerController.Instance.multiCheck == true)
		{
			MultiplayerController.Instance.leaveRoom();
		}
		PlayerPrefs.SetInt("Profile_Go", 1);
		Application.LoadLevel("menu");
		GameDirector.instance.Turn = 0;
	}

    public void nextButtonPressed()
    {
        if (MultiplayerController.Instance.multiCheck == true)
        {
            MultiplayerController.Instance.leaveRoom();
        }
        // The event name uses the current game because it is built before MarkGameAsCompleted.
        // After that call GetNextGame supplies the following game's scene.
        string GAtrack = "GUI:" + GameDirector.instance.gameSelectionManager.GetNextGame().name + ":nextButton";
        GameAnalytics.NewDesignEvent(GAtrack, 1f);
        GameDirector.instance.gameSelectionManager.MarkGameAsCompleted();  // update the GameStateManager with the new finished team

        Loading.enabled = true;
        EndingCanvas.enabled = false;

        Application
            .LoadLevel(GameDirector.instance.gameSelectionManager.GetNextGame().subgames[0].sceneName);

        GameDirector.instance.Turn = 0;
        if (BGSoundDontDestroy._instance != null)
        {
            Destroy(BGSoundDontDestroy._instance.gameObject);
        }
    }

    #endregion
    public void resetCall()
    {
        StartCoroutine(resetCalling());
    }

    IEnumerator resetCalling()
    {

        // The reset waits 3 seconds before it changes anything.
        yield return new WaitForSeconds(3);

        if (GetComponent<timerTwo>() != null)
        {
            GetComponent<timerTwo>().guitime = 0;
            GetComponent<timerTwo>().startTime = false;
        }

        // Player and camera go back to the positions stored by PowerSet and
        // cameraPositionFunction.
        Player.transform.position = playerPosition;
        MainCamera.transform.position = camPosition;
        // Only the components present on Player are reset, so the same method serves both
        // race-style and hurdle-style players.
        if (Player.GetComponent<playerRunRace>() != null)
        {
            Player.GetComponent<playerRunRace>().gameStart = false;
            Player.GetComponent<playerRunRace>().tapTimeStart = false;
            Player.GetComponent<playerRunRace>().firstClick = false;
            Player.GetComponent<playerRunRace>().foul = false;
            Player.GetComponent<Animator>().Play("StartIdle");
            GetComponent<raceManager>().StartRacePlease();
        }

        if (Player.GetComponent<hudleHeroNew>() != null)
        {
            Player.GetComponent<hudleHeroNew>().Firstime = true;
            Player.GetComponent<hudleHeroNew>().tapTimeStart = false;
            Player.GetComponent<hudleHeroNew>().firstClick = false;
            Player.GetComponent<hudleHeroNew>().gameStart = false;
            Player.GetComponent<hudleHeroNew>().foul = false;
            Player.GetComponent<Animator>().Play("Idle");
            GetComponent<HurdleManeger>().StartRacePlease();
        }
    }
    public void increasePlayerPower()
    {
        // Adds 0.3 to the stored skill for the current game and saves the game state right away.
        GameDirector.instance.GameStateManager.UpdateGameSkill(GameDirector.instance.gameSelectionManager.GetNextGame().id, 0.3f);
        GameDirector.instance.SaveGameState();
    }

    public void PracticeChallengeSet()
    {
        HeroLevel = (int)user_converted_power;
        // practiceGame must hold an entry for every dial level that can occur, up to 10.
        ChallengeTime = GameDirector.instance.gameSelectionManager.GetNextGame().practiceGame[HeroLevel].challenge;
        float roundedChallenge = (float)Math.Round(ChallengeTime, 0);
        // Math.Round rounds half to even, e.g. 12.5 → 12, giving a ratio above 1 and a 10-unit
        // shift of the unit label. At 12.6 → 13 the ratio is below 1, so the label does not move.
        if (ChallengeTime / roundedChallenge > 1)
        {
            UnitUI.transform.position = new Vector3(UnitUI.transform.position.x + 10, UnitUI.transform.position.y, UnitUI.transform.position.z);
        }

        // The popup and pause happen only on the first turn; a later turn keeps the challenge
        // values without pausing.
        if (GameDirector.instance.Turn <= 0)
        {
            ChallengeText.text = ChallengeTime.ToString();
            ChallengeCanvas.enabled = true;
            // A time scale of 0 freezes play until PracticeChallengeoff sets it back to 1.
            Time.timeScale = 0;
        }
    }
    public void PracticeChallengeoff()
    {
        Time.timeScale = 1;
        ChallengeCanvas.enabled = false;
        // At least one handler must be subscribed, because raising an event with no subscribers
        // throws a NullReferenceException.
        CanTapEvent();
    }

    //Multiplayer Features
    public bool Authenticated
    {
        // Reads authentication from whichever social platform is active, not directly from
        // PlayGamesPlatform as Awake does.
        get { return Social.Active.localUser.authenticated; }
    }
}
