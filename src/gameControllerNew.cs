/*
 * Runs the main menu scene by keeping one canvas of Menu enabled at a time and switching it from
 * button handlers and the Escape key. The flow runs from team choice (firstMenuMethod) to game
 * selection (MultiSelect, then secondMenuMethod and enablePracticeSkills) to playSelectedGames,
 * which loads a scene or starts matchmaking. Start reads PlayerPrefs flags left by other scenes so
 * it can reopen the scoreboard or profile, and it subscribes to multiplayer and leaderboard
 * events. OnGUI polls the Google sign-in state on every GUI event and uses it to switch buttons
 * and the pinned player-score panel. Leaderboard rows come from a cached list or a request polled
 * by ResponseCheck, and HandleListComplete builds them.
 */
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class gameControllerNew : MonoBehaviour
{
    public GameObject Watermark;

    /// <summary>
    /// Each element needs a Canvas component. The code indexes 0 to 7, so the array must hold at
    /// least eight entries. Index 6 is the exit view, 3 team select, 4 profile, 2 game select, 5
    /// loading and 7 the scoreboard.
    /// </summary>
    public GameObject[] Menu;

    public Canvas highScore;
    public Canvas TeamSelect;
    public Canvas exitCanvas;
    public Canvas LoadingCanvas;
    public Canvas Profile;
    public GameObject MenuHeroObj;
    public GameObject add;
    public GameObject menuAnim;

    public GameObject[] PopUps;

    public GameObject SettingButton;
    public GameObject[] SettingMenuButtons;
    /// <summary>
    /// Filled in Start from the buttons' scene positions. disableButton puts each button back there
    /// after its closing tween.
    /// </summary>
    public Vector3[] SettingMenuButtonsPositions;
    public GameObject SignInLoading;

    public GameObject SignInPopUp;

    public GameObject Selection_Mode;

    public GameObject GoogleSignIn;
    public GameObject GoogleSignOut;
    public GameObject SinglePlayerCheck;
    public GameObject MultiPlayerCheck;
    public Toggle[] playerSelection;
    public Toggle muteButton;
    public GameObject[] TimerText;
    //Select Game
    public Text[] Title;
    /// <summary>
    /// Indexed per game. In the lite version Start shows every lock from index 2 upward.
    /// </summary>
    public Image[] GameSelectButtonsLocks;
    public Button[] GameSelectButtons;
    public GameObject[] SelectedGamesButton;
    public Image SkillBarImage;
    public GameObject[] SkillsOfGames;
    public Button PlayButton;
    public Button PracticeButton;
    public Text SelectedTeamText;
    public setSkillstBars SetSkillBarsPracticeArea;

    public AudioSource[] BGMusics;

    //if game audio not stop while returning from another level then use this
    public Camera MainCamera;

    public Text MultiplayerStatus;

    public ToggleGroup PlayerSelectToggle;

    public Button[] FacebookButtons;
    public Button[] GmailButtons;

    //Score And Leadearboard
    public GameObject ScoreElement;
    public GameObject[] ScoreBoardsButtons;
    public GameObject[] NextMain;
    public GameObject[] GameSelectionButtons;
    public GameObject UserScorePanel;
    public Transform LeaderBoardScoreTransform;
    public Image LeaderBoardLoading;
    /// <summary>
    /// True while the scoreboard shows the online board. OnGUI and HandleListComplete use it to
    /// decide whether the pinned own-score panel applies.
    /// </summary>
    public bool GlobalLeaderBoard;
    public Scrollbar LeaderBoardScroll;
    /// <summary>
    /// Fraction from CalculatePosition. OnGUI compares it with the scrollbar value.
    /// </summary>
    public float PlayerScorePositon;
    public int PlayerRank;
    /// <summary>
    /// Refreshed from MultiplayerController in Start and again on every OnGUI call.
    /// </summary>
    public bool GmailIsLogin;

    public void showAchievment()
    {
        // Achievements are only opened when signed in; otherwise an error popup with code 4 is
        // shown.
        if (GmailIsLogin)
        {
            GameDirector.instance.leaderBoard.showAchievment();
        }
        else
        {
            string msg = "Login To Gmail.";
            GameDirector.instance.errorMsgPopUpCalling(msg, 4);
        }
    }

    public void TeamSelectMethod()
    {

        // A team with a null name counts as not chosen. The skill bars for practice are only built
        // after the menu switch.
        if (GameDirector.instance.SelectedTeam.name != null)
        {            
            firstMenuMethod();            
            SetSkillBarsPracticeArea.SkillSetBarCreation();
        }
        else
        {
            //display pop-up telling the player to select the team first            
            string msg = "Please Select the team.";
            GameDirector.instance.errorMsgPopUpCalling(msg, 1);
        }
    }

    void Start()
    {
        if (GameDirector.instance.WaterMark)
        {
            Watermark.SetActive(true);
        }
        // Also set in Awake. This applies it again once the scene starts.
        Input.multiTouchEnabled = false;
        // A failed room join sends the player back to the normal game-select canvas. The handler
        // is removed in OnDisable.
        MultiplayerController.joiningRoomError += loadMenu;
        MultiplayerController.Instance.ResetMultiplayer();
        // -1 is SleepTimeout.NeverSleep, so the screen stays on while in the menu.
        Screen.sleepTimeout = -1;
        GameDirector.instance.PracticeCheck(false);
        // Time.timeScale is global and survives scene loads, so normal speed is restored here on
        // entering the menu.
        Time.timeScale = 1f;
        // Replaces any inspector value with the scene object named Hero. MenuMethod later reads
        // its MenuHero start position.
        MenuHeroObj = GameObject.Find("Hero");
        // Another scene sets this flag to open the scoreboard on return. scoreCard clears it. The
        // sign-in is read first, as OnGUI has not run yet.
        GmailIsLogin = MultiplayerController.Instance.IsAuthenticated();
        if (PlayerPrefs.GetInt("gameScoreCard") == 1)
        {
            scoreCard();
        }

        // The end screen's profile button sets this flag to open the profile on return.
        if (PlayerPrefs.GetInt("Profile_Go") == 1)
        {
            PlayerPrefs.SetInt("Profile_Go", 0);
            profile();
        }
        // The positions are saved before any Setting tween has moved the buttons.
        SettingMenuButtonsPositions = new Vector3[SettingMenuButtons.Length];
        for (int i = 0; i < SettingMenuButtons.Length; i++)
        {
            SettingMenuButtonsPositions[i] = SettingMenuButtons[i].transform.position;
        }
        // Removed in OnDestroy, so a menu left and loaded again holds one handler.
        LeaderBoard.ListComplete += HandleListComplete;
        // The callback runs when the connectivity check finishes. Online, a silent sign-in is
        // tried; offline, the player is signed out.
        StartCoroutine(GameDirector.instance.checkInternetConnection((isConnected) =>
        {

            if (isConnected)
            {
                MultiplayerController.Instance.TrySilentSignIn();
            }
            else
            {
                // StartMsgCalled lives on GameDirector, so the offline popup appears once across
                // menu reloads, not each time Start runs.
                if (!GameDirector.instance.StartMsgCalled)
                {
                    string msg = "internet is not available";

                    GameDirector.instance.errorMsgPopUpCalling(msg, 0);
                }
                GameDirector.instance.StartMsgCalled = true;
                googleSignOut();
            }
        }));


        //if player has not purchase the full version
        //some game are disable
        if (GameDirector.instance.LiteVersion)
        {
            // Starts at 2, so the first two game buttons stay unlocked.
            for (int i = 2; i < GameSelectButtonsLocks.Length; i++)
            {
                GameSelectButtonsLocks[i].gameObject.SetActive(true);
            }
        }
    }

    void Awake()
    {
        Input.multiTouchEnabled = false;

        // Awake runs before Start and syncs the mute toggle and AudioListener.pause with the saved
        // setting.
        if (GameDirector.instance.ReturnMuteBool())
        {
            muteButton.isOn = true;
            AudioListener.pause = true;
        }
        else
        {
            muteButton.isOn = false;
            AudioListener.pause = false;
        }
    }

    public void InviteOnFB()
    {
        if (FBscript.instance.IsLoggedIn)
        {
            FBscript.instance.Invite();
        }
        else
        {
            FBscript.instance.FBlogin();
            // Started by name so the coroutine can be stopped by the same name.
            StartCoroutine("InvitePeople");
        }
    }

    /// <summary>
    /// Checks once per second after FBlogin. It invites once IsLoggedIn is true; otherwise it
    /// starts another pass of itself.
    /// </summary>
    IEnumerator InvitePeople()
    {
        yield return new WaitForSeconds(1f);
        if (FBscript.instance.IsLoggedIn)
        {
            FBscript.instance.Invite();
            StopCoroutine("InvitePeople");
        }
        else
        {
            StartCoroutine("InvitePeople");

        }
    }

    private void loadMenu()
    {
        // Mode 0 is the normal game-select view in secondMenuMethod.
        secondMenuMethod(0);
    }

    void OnDisable()
    {
        MultiplayerController.joiningRoomError -= loadMenu;

    }

    void OnDestroy()
    {
        LeaderBoard.ListComplete -= HandleListComplete;
    }

    void Update()
    {
        // Both Escape (Android back) and the A key step back one menu level.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.A))
        {

            Debug.Log("key pressed ");

            // The checks are separate ifs in ascending index order. Each branch enables only an
            // index already checked, or index 6, which is never checked, so one press changes the
            // canvas at most once. The add check at the end can still run after it.
            if (Menu[0].GetComponent<Canvas>().isActiveAndEnabled)
            {
                for (int i = 0; i < Menu.Length; i++)
                {
                    Menu[i].GetComponent<Canvas>().enabled = false;
                }
                PopUps[0].SetActive(true);
                // From the main canvas, back opens the exit view rather than quitting.
                Menu[6].GetComponent<Canvas>().enabled = true;
            }
            if (Menu[1].GetComponent<Canvas>().isActiveAndEnabled)
            {
                // With the mode chooser open, back only closes it by re-entering firstMenuMethod.
                if (Selection_Mode.activeSelf == true)
                {
                    firstMenuMethod();
                }
                else
                {
                    for (int i = 0; i < Menu.Length; i++)
                    {
                        Menu[i].GetComponent<Canvas>().enabled = false;
                    }
                    Menu[0].GetComponent<Canvas>().enabled = true;
                    PopUps[0].SetActive(false);
                }

            }
            if (Menu[2].GetComponent<Canvas>().isActiveAndEnabled)
            {
                for (int i = 0; i < Menu.Length; i++)
                {
                    Menu[i].GetComponent<Canvas>().enabled = false;
                }
                Menu[1].GetComponent<Canvas>().enabled = true;
                PopUps[0].SetActive(false);
                BGMusics[0].Play();
                BGMusics[1].Stop();

            }
            if (Menu[3].GetComponent<Canvas>().isActiveAndEnabled)
            {
                // Back from team select returns to the team menu if a team is set, else to the
                // main canvas.
                if (GameDirector.instance.SelectedTeam.name != null)
                {
                    firstMenuMethod();
                }
                else
                {
                    for (int i = 0; i < Menu.Length; i++)
                    {
                        Menu[i].GetComponent<Canvas>().enabled = false;
                    }
                    Menu[0].GetComponent<Canvas>().enabled = true;
                    PopUps[0].SetActive(false);
                }
            }

            if (Menu[4].GetComponent<Canvas>().isActiveAndEnabled)
            {
                for (int i = 0; i < Menu.Length; i++)
                {
                    Menu[i].GetComponent<Canvas>().enabled = false;
                }
                Menu[1].GetComponent<Canvas>().enabled = true;
                PopUps[0].SetActive(false);
                BGMusics[0].Play();
                BGMusics[1].Stop();

            }
            // add is the skills popup opened by skills(). Back closes it and shows the profile
            // canvas.
            if (add.activeSelf)
            {
                PopUps[0].SetActive(true);
                for (int i = 0; i < Menu.Length; i++)
                {
                    Menu[i].GetComponent<Canvas>().enabled = false;
                }
                add.SetActive(false);
                Menu[4].GetComponent<Canvas>().enabled = true;
            }
        }
    }

    public void exit()
    {
        for (int i = 0; i < Menu.Length; i++)
        {
            Menu[i].GetComponent<Canvas>().enabled = false;
        }
        Menu[6].GetComponent<Canvas>().enabled = true;
        PopUps[0].SetActive(false);
    }

    public void quit()
    {
        GameAnalytics.NewDesignEvent("GUI:MainMenu:quit", 1);
        Application.Quit();
    }

    public void PlayGame()
    {
        GameAnalytics.NewDesignEvent("GUI:MainMenu:PLAYClick", 1f);
        // A missing team or id 0 sends the player to team selection first.
        if (GameDirector.instance.SelectedTeam == null || GameDirector.instance.SelectedTeam.id == 0)
        {
            //Just in Case player directly goes to team select without selecting a team.
            SelectTeam();
        }
        else
        {
            firstMenuMethod();
        }
    }

    public void SelectTeam()
    {
        GameAnalytics.NewDesignEvent("GUI:MainMenu:SelectTeam", 1f);
        for (int i = 0; i < Menu.Length; i++)
        {
            Menu[i].GetComponent<Canvas>().enabled = false;
        }
        Menu[3].GetComponent<Canvas>().enabled = true;
    }

    public void profile()
    {
        GameAnalytics.NewDesignEvent("GUI:MainMenu:profile", 1f);
        for (int i = 0; i < Menu.Length; i++)
        {
            Menu[i].GetComponent<Canvas>().enabled = false;
        }
        Menu[4].GetComponent<Canvas>().enabled = true;
        PopUps[0].SetActive(false);

    }

    public void proclose()
    {
        for (int i = 0; i < Menu.Length; i++)
        {
            Menu[i].GetComponent<Canvas>().enabled = false;
        }
        Menu[1].GetComponent<Canvas>().enabled = true;
        PopUps[0].SetActive(false);
    }

    public void skills(int gameId)
    {

        Debug.Log("game id is = " + gameId);

        // Opens the skills popup for the chosen event.
        add.SetActive(true);

        // Old listeners are cleared first so that the button practises only this event.
        PracticeButton.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
        // The lambda captures this call's gameId, so the button practises the event last passed to
        // skills().
        PracticeButton.gameObject.GetComponent<Button>().onClick.AddListener(() => Practice(gameId));
    }

    /// <summary>
    /// DateDiffrence must return "h/m/s". The event counts as on cooldown when hours are 8 or less
    /// and some time is left ("00/00/00" is free). A string with fewer than three parts throws.
    /// </summary>
    public bool PracticeState(int GameId)
    {
        string[] parts = GameDirector.instance.ServerTimer.DateDiffrence(GameDirector.instance.ServerTimer.GetTime(GameId)).Split('/');

        int hr = int.Parse(parts[0]);
        int min = int.Parse(parts[1]);
        int sec = int.Parse(parts[2]);

        // Example: "02/30/00" gives hr 2 and a sum of 32, so it is on cooldown. "09/00/00" fails
        // hr <= 8 and is free.
        if (hr <= 8 && hr + min + sec > 0)
        {
            return true;
        }
        return false;
    }

    public void enablePracticeSkills(bool practiceSelection)
    {
        // The loop index doubles as the game id for PracticeState. GameSelectButtons and TimerText
        // must be at least as long as SkillsOfGames.
        for (int i = 0; i < SkillsOfGames.Length; i++)
        {
            bool practiceCheck = PracticeState(i);

            // Outside practice, the buttons' enabled state is left unchanged; secondMenuMethod
            // sets it afterwards.
            if (practiceSelection)
            {
                //on selecting practice 
                //if game is on cooldown
                //it lock game button and show cool down timer
                if (practiceCheck)
                {
                    GameSelectButtons[i].GetComponent<Button>().enabled = false;
                    TimerText[i].SetActive(true);
                }
                else
                {
                    GameSelectButtons[i].GetComponent<Button>().enabled = true;
                    TimerText[i].SetActive(false);
                }

            }

            // on game mode turns avaj gae or off 
            //uss gameId ki skills ko hide kar do
            foreach (Transform child in SkillsOfGames[i].transform)
            {
                child.gameObject.SetActive(false);
            }
            SkillsOfGames[i].SetActive(true);

            SetSkillBarsPracticeArea.SetSkills(i, SkillsOfGames[i],
                                               SkillBarImage,
                                               23);

        }
        if (practiceSelection)
        {
            Title[0].text = "Practice Game";
        }
        else
        {
            Title[0].text = "Choose Game";
        }
    }

    void Practice(int gameId)
    {
        // Resets the selection to this single game, then loads the scene of its first subgame with
        // the practice flag on.
        GameModel game = GameDirector.instance.dataModel.GetGame(gameId);
        GameDirector.instance.gameSelectionManager.SelectListReset();
        GameDirector.instance.gameSelectionManager.RegisterGame(game);

        Debug.Log("game name is = " + GameDirector.instance.gameSelectionManager.GetNextGame().subgames[0].sceneName);

        GameDirector.instance.PracticeCheck(true);

        Application.LoadLevel(GameDirector.instance.gameSelectionManager.GetNextGame().subgames[0].sceneName);
    }

    public void skillClose()
    {
        add.SetActive(false);
    }

    public void MenuMethod()
    {
        for (int i = 0; i < Menu.Length; i++)
        {
            Menu[i].GetComponent<Canvas>().enabled = false;
        }
        Menu[0].GetComponent<Canvas>().enabled = true;
        PopUps[0].SetActive(false);

        menuAnim.SetActive(true);
        // Puts the hero back at its start position on each return to the main canvas.
        MenuHeroObj.gameObject.transform.position = MenuHeroObj.GetComponent<MenuHero>().heroStart;

        // Also opens the scoreboard when the flag is still set on returning to the main view.
        if (PlayerPrefs.GetInt("gameScoreCard") == 1)
        {
            scoreCard();
        }

    }

    public void firstMenuMethod()
    {
        if (Selection_Mode.activeSelf == true)
            Selection_Mode.SetActive(false);

        // The analytics event name embeds the team name, for example "SelectTeam:" followed by the
        // name.
        string choice = "SelectTeam:" + GameDirector.instance.SelectedTeam.name;
        GameAnalytics.NewDesignEvent(choice, 1f);

        SelectedTeamText.text = GameDirector.instance.SelectedTeam.name;

        // Persists the chosen team before the menu changes.
        GameDirector.instance.SaveGameState();
        Debug.Log(GameDirector.instance.SelectedTeam.name);

        for (int i = 0; i < Menu.Length; i++)
        {

            Menu[i].GetComponent<Canvas>().enabled = false;
        }
        Menu[1].GetComponent<Canvas>().enabled = true;
        // Music 0 plays on the team menu and music 1 on game select. secondMenuMethod and the back
        // handlers swap them.
        BGMusics[0].Play();
        BGMusics[1].Stop();
    }

    public void MultiSelect(int gameMode)
    {
        // Old listeners are cleared so that Play runs secondMenuMethod only once, with the latest
        // mode.
        PlayButton.onClick.RemoveAllListeners();
        Selection_Mode.SetActive(true);

        PlayButton.onClick.AddListener(() => secondMenuMethod(gameMode));
    }

    public void secondMenuMethod(int gameMode)
    {

        GameAnalytics.NewDesignEvent("GUI:MainMenu:SelectGame", 1f);
        // Only modes 0 and 2 enable a canvas. Any other value leaves every menu canvas disabled.
        for (int i = 0; i < Menu.Length; i++)
        {

            Menu[i].GetComponent<Canvas>().enabled = false;
        }

        //ChooseGame
        if (gameMode == 0)
        {
            GameDirector.instance.gameSelectionManager.SelectListReset();

            Debug.Log("Event Start");
            GameDirector.instance.PracticeCheck(false);
            Menu[2].GetComponent<Canvas>().enabled = true;
            BGMusics[0].Stop();
            BGMusics[1].Play();

            // With false, enablePracticeSkills only refreshes the skill displays and the title.
            // The loop below then unlocks every game button.
            enablePracticeSkills(false);

            //Enable Game game selection buttons and reset toggle
            for (int i = 0; i < SelectedGamesButton.Length; i++)
            {
                // The loop bound is SelectedGamesButton.Length, but it also indexes
                // GameSelectButtons and TimerText, so those must be at least as long.
                GameSelectButtons[i].GetComponent<Button>().enabled = true;
                TimerText[i].SetActive(false);
                SelectedGamesButton[i].SetActive(true);
                SelectedGamesButton[i].transform.Find("SelectedGame").gameObject.SetActive((false));
                // The sprite is loaded from Resources on each pass and resets any selected look on
                // the button.
                GameSelectButtons[i].GetComponent<Image>().overrideSprite = (Sprite)Resources.Load("NewGameUI/Profile_Screen/base", typeof(Sprite));
            }
        }
        //PracticeMode
        if (gameMode == 2)
        {
            //Initalize Array
            GameDirector.instance.gameSelectionManager.SelectListReset();
            Debug.Log("Practice Start");
            GameDirector.instance.PracticeCheck(true);
            Menu[2].GetComponent<Canvas>().enabled = true;
            BGMusics[0].Stop();
            BGMusics[1].Play();

            // Locks every game still on cooldown and shows its timer, then the selection markers
            // are hidden below.
            enablePracticeSkills(true);

            //Disable Game game selection buttons and reset toggle
            for (int i = 0; i < SelectedGamesButton.Length; i++)
            {
                SelectedGamesButton[i].SetActive(false);
                GameSelectButtons[i].GetComponent<Image>().overrideSprite = (Sprite)Resources.Load("NewGameUI/Profile_Screen/base", typeof(Sprite));

            }
        }

    }

    public void closeMenuMethod()
    {
        Application.Quit();
    }

    public void playSelectedGames()
    {
        GameAnalytics.NewDesignEvent("GUI:MainMenu:singleGame", 1f);
        // A null next game means nothing was registered, so the "select at least one game" popup
        // is shown instead.
        GameModel game = GameDirector.instance.gameSelectionManager.GetNextGame();
        if (game != null)
        {
            for (int i = 0; i < Menu.Length; i++)
            {
                Menu[i].GetComponent<Canvas>().enabled = false;
            }
            // Single player loads the first subgame scene directly behind the loading canvas.
            if (!MultiPlayerCheck.GetComponent<Toggle>().isOn)
            {
                Menu[5].GetComponent<Canvas>().enabled = true;
                PopUps[0].SetActive(false);
                LoadingCanvas.enabled = true;
                Application.LoadLevel(game.subgames[0].sceneName);
            }
            else
            {


                // The first toggle that is on sets 1, 2 or 3 players. If none is on, setPlayer is
                // not called before matchmaking.
                if (playerSelection[0].isOn)
                {
                    MultiplayerController.Instance.setPlayer(1);
                }
                else if (playerSelection[1].isOn)
                {
                    MultiplayerController.Instance.setPlayer(2);
                }
                else if (playerSelection[2].isOn)
                {
                    MultiplayerController.Instance.setPlayer(3);
                }
                MultiplayerController.Instance.setGameId();
                PopUps[0].SetActive(false);
                LoadingCanvas.enabled = true;
                MultiplayerController.Instance.StartMatchMaking();

            }
        }
        else
        {
            string msg = "Select atleast one game";
            GameDirector.instance.errorMsgPopUpCalling(msg, 2);
        }
    }

    public void muteSound()
    {

        // Mirrors the toggle into GameDirector and pauses or resumes all audio through
        // AudioListener.pause.
        if (muteButton.isOn)
        {
            GameDirector.instance.SetMuteBoolTrue();
            AudioListener.pause = true;
        }
        else if (!muteButton.isOn)
        {
            GameDirector.instance.SetMuteBoolFalse();
            AudioListener.pause = false;
        }
    }





    public void cross(string menu)
    {
        // Records an analytics event named "GUI:" plus the given menu name.
        string msg = "GUI:" + menu;
        GameAnalytics.NewDesignEvent(msg, 1f);
    }

    public void googleSignOut()
    {
        MultiplayerController.Instance.SignOut();
    }
    public void googleSignIn()
    {
        // Sign-in is only attempted after the connectivity check succeeds; otherwise the offline
        // popup (code 0) is shown.
        StartCoroutine(GameDirector.instance.checkInternetConnection((isConnected) =>
        {
            if (isConnected)
            {
                MultiplayerController.Instance.SignInAndStartMPGame();
            }
            else
            {
                string msg = "internet is not available";

                GameDirector.instance.errorMsgPopUpCalling(msg, 0);
            }
        }));
    }
    public void crossmultiplayer()
    {
        // Leaves the room first, then shows game select.
        MultiplayerController.Instance.leaveRoom();
        for (int i = 0; i < Menu.Length; i++)
        {

            Menu[i].GetComponent<Canvas>().enabled = false;
        }
        Menu[2].GetComponent<Canvas>().enabled = true;
    }

    void OnGUI()
    {
        // OnGUI can run several times per frame, so this sign-in poll and the button toggling
        // repeat that often.
        GmailIsLogin = MultiplayerController.Instance.IsAuthenticated();
        if (GmailIsLogin)
        {
            // ScoreBoardsButtons[2] shows only while signed out.
            ScoreBoardsButtons[2].SetActive(false);
            GoogleSignOut.SetActive(true);
            GoogleSignIn.SetActive(false);
            if (MultiplayerController.Instance.multiCheck)
            {
                MultiplayerStatus.text = MultiplayerController.Instance.StatusUpdate();
            }
        }
        else
        {
            ScoreBoardsButtons[2].SetActive(true);
            GoogleSignIn.SetActive(true);
            GoogleSignOut.SetActive(false);
        }

        // The Facebook and Gmail button pairs refresh only while the settings toggle is on. Index
        // 0 shows when logged in and index 1 when not.
        if (SettingButton.GetComponent<Toggle>().isOn)
        {
            if (FBscript.instance.IsLoggedIn)
            {
                FacebookButtons[0].gameObject.SetActive(true);
                FacebookButtons[1].gameObject.SetActive(false);
            }
            else
            {
                FacebookButtons[0].gameObject.SetActive(false);
                FacebookButtons[1].gameObject.SetActive(true);
            }

            if (GmailIsLogin)
            {
                GmailButtons[0].gameObject.SetActive(true);
                GmailButtons[1].gameObject.SetActive(false);
            }
            else
            {
                GmailButtons[0].gameObject.SetActive(false);
                GmailButtons[1].gameObject.SetActive(true);
            }
        }

        if (Menu[7].GetComponent<Canvas>().isActiveAndEnabled)
        {
            // The pinned own-score panel applies only on the online board, after loading ends,
            // while signed in.
            if (GlobalLeaderBoard && !LeaderBoardLoading.gameObject.activeSelf && MultiplayerController.Instance.IsAuthenticated())
            {
                // Example: PlayerScorePositon 0.5 gives 0.5. The panel shows while the scrollbar
                // value is at least 0.5 and the rank is above 4.
                float ownRowScroll = 1 - PlayerScorePositon;
                if (LeaderBoardScroll.value >= ownRowScroll && PlayerRank > 4)
                {
                    UserScorePanel.SetActive(true);
                }
                else
                {
                    UserScorePanel.SetActive(false);
                }
            }
            else
            {
                UserScorePanel.SetActive(false);
            }
        }
    }

    public void setMultiCheck()
    {
        MultiplayerController.Instance.multifunction(MultiPlayerCheck.GetComponent<Toggle>().isOn);
    }

    public void EnableOrDisablePlayerOption()
    {
        // In the lite version the toggle is forced back to single player and the method stops.
        if (GameDirector.instance.LiteVersion)
        {
            string msg = "Wait for the full version to play all athletic games";
            GameDirector.instance.errorMsgPopUpCalling(msg, 3);
            SinglePlayerCheck.GetComponent<Toggle>().isOn = true;
            return;
        }

        // Not signed in: the sign-in popup opens, and closeGoogleSignInPopUp later resets the
        // mode.
        if (!GmailIsLogin)
        {
            SignInPopUp.SetActive(true);
            return;
        }

        if (GmailIsLogin)
        {
            if (MultiPlayerCheck.GetComponent<Toggle>().isOn)
            {

                //multi button is on
                PlayerSelectToggle.allowSwitchOff = false;
                for (int i = 0; i < playerSelection.Length; i++)
                {
                    playerSelection[i].interactable = true;
                }
                playerSelection[0].isOn = true;
            }
            else
            {
                //mutli button is off
                PlayerSelectToggle.allowSwitchOff = true;
                for (int i = 0; i < playerSelection.Length; i++)
                {
                    playerSelection[i].isOn = false;
                    playerSelection[i].interactable = false;
                }
            }
        }
    }

    public void LoadingSignGoogle()
    {
        SignInPopUp.SetActive(false);

    }

    public void closeGoogleSignInPopUp()
    {
        // Sets single player and re-runs the check so the player toggles are cleared and locked.
        SinglePlayerCheck.GetComponent<Toggle>().isOn = true;
        EnableOrDisablePlayerOption();
        SignInPopUp.SetActive(false);

    }

    public void Setting()
    {
        if (SettingButton.GetComponent<Toggle>().isOn)
        {
            for (int i = 0; i < SettingMenuButtons.Length; i++)
            {
                SettingMenuButtons[i].SetActive(true);
                // MoveFrom starts each button at the settings button's height and slides it to its
                // saved place.
                iTween.MoveFrom(SettingMenuButtons[i].gameObject, iTween.Hash("y", SettingButton.transform.position.y, "easetype",
                                                                          iTween.EaseType.easeOutQuad, "time", 0.5f, "looptype", iTween.LoopType.none));
            }

        }
        else
        {
            for (int i = 0; i < SettingMenuButtons.Length; i++)
            {
                // Slides each button back to the settings button's height. When that finishes,
                // iTween calls disableButton on this object.
                iTween.MoveTo(SettingMenuButtons[i].gameObject, iTween.Hash("y", SettingButton.transform.position.y, "easetype",
                                                                iTween.EaseType.easeInQuad, "time", 0.5f, "looptype", iTween.LoopType.none, "oncomplete", "disableButton", "oncompletetarget", gameObject));
            }
        }

    }

    public void disableButton()
    {
        for (int i = 0; i < SettingMenuButtons.Length; i++)
        {
            if (SettingMenuButtons[i].gameObject.GetComponent<iTween>() != null)
            {
                // Removes any tween still on the button so it cannot move the button after its
                // position is reset.
                Destroy(SettingMenuButtons[i].gameObject.GetComponent<iTween>());
            }
            SettingMenuButtons[i].SetActive(false);
            SettingMenuButtons[i].transform.position = SettingMenuButtonsPositions[i];
        }
    }

    public void resetGameSelection()
    {
    }

    #region LeaderboardAndScorecard



    //*********** Score board and Leaderboard *******************
    public void LocalScoreBoard()
    {
        //if player has not purchase the full version
        //Disable the score button
        if (GameDirector.instance.LiteVersion)
        {
            string msg = "Wait for the full version to play all athletic games";
            GameDirector.instance.errorMsgPopUpCalling(msg, 3);
            return;
        }
        // Clears old rows before switching boards. ScoreBoardsButtons[0] gets the enabled image
        // and white text.
        DeleteData();
        GlobalLeaderBoard = false;
        ScoreBoardsButtons[1].GetComponent<Image>().enabled = false;
        ScoreBoardsButtons[1].GetComponentInChildren<Text>().color = new Color(246f / 255f, 212f / 255f, 186f / 255f);
        ScoreBoardsButtons[0].GetComponentInChildren<Text>().color = Color.white;
        ScoreBoardsButtons[0].GetComponent<Image>().enabled = true;
    }

    public void FriendsScoreBoard()
    {
        DeleteData();
        // Sets the online mode before ShowScores, so HandleListComplete fills the pinned own-score
        // panel.
        GlobalLeaderBoard = true;
        ScoreBoardsButtons[0].GetComponent<Image>().enabled = false;
        ScoreBoardsButtons[0].GetComponentInChildren<Text>().color = new Color(246f / 255f, 212f / 255f, 186f / 255f);
        ScoreBoardsButtons[1].GetComponentInChildren<Text>().color = Color.white;
        ScoreBoardsButtons[1].GetComponent<Image>().enabled = true;
        if (GmailIsLogin)
        {
            LeaderBoardLoading.gameObject.SetActive(true);
            // Selects the first game tab to match ShowScores(0).
            GameSelectionButtons[0].GetComponent<Toggle>().isOn = true;
            ShowScores(0);
        }
    }

    public void SideMenuCalls(int GameId)
    {
        // Game tabs reload only on the online board.
        if (GlobalLeaderBoard)
        {
            ShowScores(GameId);
        }
    }

    private void ShowLeaderBoardLoading()
    {
        LeaderBoardLoading.gameObject.SetActive(true);
        // The game tabs are locked while loading, so no second request starts until
        // LeaderBoardLoadingComplete.
        for (int i = 0; i < GameSelectionButtons.Length; i++)
        {
            GameSelectionButtons[i].GetComponent<Toggle>().interactable = false;
        }
    }

    private void LeaderBoardLoadingComplete()
    {
        LeaderBoardLoading.gameObject.SetActive(false);
        for (int i = 0; i < GameSelectionButtons.Length; i++)
        {
            GameSelectionButtons[i].GetComponent<Toggle>().interactable = true;
        }
    }

    IEnumerator ResponseCheck(int GameId)
    {
        // Polls every 2 seconds, each time starting a new pass of itself, until Response is true.
        // It then re-enters ShowScores.
        if (!LeaderBoard.Response)
        {
            yield return new WaitForSeconds(2f);
            StartCoroutine(ResponseCheck(GameId));
        }
        else
        {
            ShowScores(GameId);
        }
    }

    void ShowScores(int gameId)
    {
        // Old rows are removed and the loader is shown before any branch runs. Every branch ends
        // in rows, a poll or LeaderBoardLoadingComplete.
        DeleteData();
        ShowLeaderBoardLoading();
        // Cached rows for this game are used at once. Without them, a fetch via SetScoreBoardWorld
        // is started when Response is true; otherwise the code waits.
        if (GameDirector.instance.leaderBoard.DataList(gameId).Count > 0 && GameDirector.instance.leaderBoard.DataList(gameId) != null)
        {
            if (GmailIsLogin)    //working on new to check googlelogin at here so early teams will not be able the leaderboard
                HandleListComplete(GameDirector.instance.leaderBoard.DataList(gameId), gameId);
            else
                LeaderBoardLoadingComplete();
        }
        else if (LeaderBoard.Response == true)
        {
            if (GmailIsLogin)
            {
                GameDirector.instance.leaderBoard.SetScoreBoardWorld(gameId);
                StartCoroutine(ResponseCheck(gameId));
                Debug.Log("Waiting for response");
            }
            else
            {
                LeaderBoardLoadingComplete();
                Debug.Log("gmail is not login");
            }

        }
        else if (LeaderBoard.Response == false)
        {
            StartCoroutine(ResponseCheck(gameId));
        }
        else
        {
            LeaderBoardLoadingComplete();
            Debug.Log("response is true due to some reason");
        }
    }

    void HandleListComplete(List<LeaderBoardScoreModle> rows, int GameId) //here getting list that actully the data
    {
        // UserRecord is indexed by the game id and holds the player's own rank, name, score and
        // unit.
        PlayerRank = LeaderBoard.UserRecord[GameId].PlayerRank;
        if (GlobalLeaderBoard)
        {
            CalculatePosition(LeaderBoard.UserRecord[GameId].PlayerRank, rows);
            // The pinned panel gets the player's own record, with the last argument set to true.
            UserScorePanel.GetComponent<LeaderBoardButtonScript>().PopulateData(LeaderBoard.UserRecord[GameId].PlayerRank.ToString(),
                LeaderBoard.UserRecord[GameId].playerName,
                    LeaderBoard.UserRecord[GameId].playerScore,
                        LeaderBoard.UserRecord[GameId].Unit, true);
        }
        for (int i = 0; i < rows.Count; i++)
        {
            // One row is built for each entry, in list order.
            GameObject score = Instantiate(ScoreElement);
            score.transform.SetParent(LeaderBoardScoreTransform);
            // SetParent keeps the world transform by default, so the scale is reset to match the
            // container.
            score.transform.localScale = Vector3.one;
            score.GetComponent<LeaderBoardButtonScript>().PopulateData(rows[i].PlayerRank.ToString(), rows[i].playerName,
                rows[i].playerScore, rows[i].Unit, rows[i].User);

        }
        LeaderBoardLoadingComplete();
        // ResetScrollValue sets the scrollbar to 1 after 0.4 s, so the value is applied after the
        // rows added here.
        StartCoroutine("ResetScrollValue");
    }

    IEnumerator ResetScrollValue()
    {
        yield return new WaitForSeconds(.4f);
        LeaderBoardScroll.value = 1f;
    }

    public void CalculatePosition(int PlayerPositon, List<LeaderBoardScoreModle> rows)
    {
        // Rank 4 and above sits in the first visible rows. Example: 20 rows and rank 12 give a
        // step of 1/16 and 8 rows down, so the position is 0.5.
        float scrolledRows = rows.Count - 4;
        float rowStep = 1 / scrolledRows;
        float rowsDown = PlayerPositon - 4;
        PlayerScorePositon = rowsDown * rowStep;
    }

    //Score Card
    public void scoreCard()
    {
        GameAnalytics.NewDesignEvent("GUI:MainMenu:scoreCard", 1f);
        // Clears the flag so that Start and MenuMethod do not reopen the scoreboard.
        PlayerPrefs.SetInt("gameScoreCard", 0);
        for (int i = 0; i < Menu.Length; i++)
        {

            Menu[i].GetComponent<Canvas>().enabled = false;
        }
        Menu[7].GetComponent<Canvas>().enabled = true;
        PopUps[0].SetActive(false);
        #region leaderboardTest
        // Opening the scorecard always shows the online board.
        FriendsScoreBoard();
        #endregion
    }

    public void DeleteData()
    {
        if (LeaderBoardScoreTransform.transform.childCount > 0)
        {
            // Destroy takes effect at the end of the frame, so childCount and the child indexes
            // stay stable during this loop.
            for (int i = 0; i < LeaderBoardScoreTransform.childCount; i++)
            {
                Destroy(LeaderBoardScoreTransform.GetChild(i).gameObject);
            }
        }
    }

    #endregion

}
