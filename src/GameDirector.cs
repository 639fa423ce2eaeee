using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using GooglePlayGames;

/// <summary>
/// The game's one director: data, saved state, the chosen team and events, and the services. It
/// lives in the splash scene and is kept across every scene load.
/// </summary>
public class GameDirector : MonoBehaviour
{
    public static GameDirector instance;

    // Skill range of every event. A practice win adds 0.3, so ten wins lead from level 0 (5) to
    // level 10 (8), the eleven practice challenges; long jump and javelin power steps use it too.
    public const float MinSkill = 5f;
    public const float MaxSkill = 8f;

    public DataModels dataModel;
    public GameStateManager GameStateManager;
    public GameSelectionManager gameSelectionManager;
    public AIRecords AIRecords;
    public PlayerScores players_Info;
    public ServerTimer ServerTimer;
    public LeaderBoard leaderBoard;

    public TeamModel SelectedTeam;
    // Team ids of the three AI opponents, never the player's team.
    public int[] Selected_AI_Id = new int[3];

    // One result per turn of the three-turn events.
    public ScoreModel[] HeroTurnInfo;
    public int Turn;
    public bool Practice;

    public bool WaterMark;
    public bool StartMsgCalled;

    // The message popup, kept with the director (set in the splash scene).
    public GameObject errorPopUp;
    public Text errorPopUpText;

    // This build is the lite edition.
    public bool LiteVersion
    {
        get { return true; }
    }

    void Awake()
    {
        // A second director arriving with a reloaded splash scene removes itself.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Loading step 1: the built-in data, then the helpers that read it.
    /// </summary>
    public void LoadConfigurations(ILoadingStep callback)
    {
        dataModel = new DataModels();
        dataModel.PopulateDataModels(true);

        // AIRecords sizes its tallies from dataModel, so it comes after it.
        AIRecords = new AIRecords();
        players_Info = new PlayerScores();
        ServerTimer = new ServerTimer();
        gameSelectionManager = new GameSelectionManager();
        HeroTurnInfo = new ScoreModel[3];
        Turn = 0;

        callback.OnStepComplete();
    }

    /// <summary>
    /// Loading step 2: the saved skills and team (userstate.json) and the daily best
    /// (scoreboard.json).
    /// </summary>
    public void LoadMetaData(ILoadingStep callback)
    {
        GameStateManager = null;
        string stateFile = GameUtils.GetUserStateFileName();
        if (File.Exists(stateFile))
        {
            try
            {
                // Also restores SelectedTeam from currentTeamId.
                GameStateManager = new GameStateManager(JSON.Parse(File.ReadAllText(stateFile)));
            }
            catch (Exception e)
            {
                Debug.LogWarning("userstate.json could not be read: " + e.Message);
                SelectedTeam = null;
            }
        }
        if (GameStateManager == null)
        {
            GameStateManager = new GameStateManager();
        }

        // A restored team gets its opponents here, as a chosen one does in CellTeamButton.
        SelectAITeams();

        LoadGameDailyScore();

        callback.OnStepComplete();
    }

    void LoadGameDailyScore()
    {
        for (int i = 0; i < LeaderBoard.DailyScore.Length; i++)
        {
            LeaderBoard.DailyScore[i] = null;
        }

        string dailyFile = GameUtils.GetDailyScoreFileName();
        if (!File.Exists(dailyFile))
        {
            return;
        }

        try
        {
            JSONNode node = JSON.Parse(File.ReadAllText(dailyFile));

            // Records of an earlier day are no longer the daily best.
            if (!IsToday(node["Date"]))
            {
                return;
            }

            // Slots are read by key, because the writer leaves out empty ones.
            GameDailyScoreManager dailyScoreManager = new GameDailyScoreManager();
            for (int i = 0; i < LeaderBoard.DailyScore.Length; i++)
            {
                JSONNode entry = node["Games"][i.ToString()];
                if (entry != null)
                {
                    LeaderBoardScoreModle score = dailyScoreManager.DailyScoreData(entry.AsArray);
                    // An entry without a score would break the daily panel's float.Parse.
                    if (!string.IsNullOrEmpty(score.playerScore))
                    {
                        LeaderBoard.DailyScore[i] = score;
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning("scoreboard.json could not be read: " + e.Message);
        }
    }

    // "Date" is written by GetServerTime.
    bool IsToday(string date)
    {
        long binary;
        if (date == null || !long.TryParse(date, out binary))
        {
            return false;
        }

        return DateTime.FromBinary(binary).Date == DateTime.Now.Date;
    }

    public void SaveGameState()
    {
        WriteFile(GameUtils.GetUserStateFileName(), GameStateManager.ToJsonClass().ToString());
    }

    public void SaveGameDailyScore()
    {
        // GameDailyScoreManager writes the static LeaderBoard.DailyScore.
        WriteFile(GameUtils.GetDailyScoreFileName(), new GameDailyScoreManager().ToJsonClass().ToString());
    }

    void WriteFile(string fileName, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(fileName));
        File.WriteAllText(fileName, text);
    }

    // The device clock, as ServerTimer stores its times.
    public string GetServerTime()
    {
        return DateTime.Now.ToBinary().ToString();
    }

    /// <summary>
    /// Picks three different AI teams other than the player's. Called when a team is chosen and
    /// when a saved team is restored.
    /// </summary>
    public void SelectAITeams()
    {
        List<int> teamIds = new List<int>();
        foreach (TeamModel team in dataModel.teams)
        {
            if (SelectedTeam == null || team.id != SelectedTeam.id)
            {
                teamIds.Add(team.id);
            }
        }

        Selected_AI_Id = new int[3];
        for (int i = 0; i < Selected_AI_Id.Length; i++)
        {
            int pick = UnityEngine.Random.Range(0, teamIds.Count);
            Selected_AI_Id[i] = teamIds[pick];
            teamIds.RemoveAt(pick);
        }
    }

    public string TeamNameReturn(int teamId)
    {
        return dataModel.GetTeam(teamId).name;
    }

    public void PracticeCheck(bool practice)
    {
        Practice = practice;
    }

    public float ReturnMinSpeed()
    {
        return MinSkill;
    }

    public float ReturnMaxSpeed()
    {
        return MaxSkill;
    }

    // Mute is kept in PlayerPrefs "mute" (1 = muted), which raceManager also reads.
    public bool ReturnMuteBool()
    {
        return PlayerPrefs.GetInt("mute") == 1;
    }

    public void SetMuteBoolTrue()
    {
        PlayerPrefs.SetInt("mute", 1);
    }

    public void SetMuteBoolFalse()
    {
        PlayerPrefs.SetInt("mute", 0);
    }

    /// <summary>
    /// Shows the message popup. kind: 0 no internet, 1 no team, 2 no event, 3 lite lock, 4 not
    /// signed in to Google.
    /// </summary>
    public void errorMsgPopUpCalling(string msg, int kind)
    {
        Debug.Log("Popup " + kind + ": " + msg);
        if (errorPopUpText != null)
        {
            errorPopUpText.text = msg;
        }
        if (errorPopUp != null)
        {
            errorPopUp.SetActive(true);
        }
    }

    // The popup's OK button.
    public void errorMsgPopUpClose()
    {
        if (errorPopUp != null)
        {
            errorPopUp.SetActive(false);
        }
    }

    public IEnumerator checkInternetConnection(Action<bool> action)
    {
        return leaderBoard.checkInternetConnection(action);
    }

    /// <summary>
    /// Posts to the event's Google Play board. The board comes from gameId, since callers pass
    /// placeholder ids. The board keeps whole units (Sec, Meter, Kg), as LeaderBoard shows it.
    /// </summary>
    public void ScoreSaveOnLeaderBoard(float score, string leaderBoardId, int gameId)
    {
        if (!Social.localUser.authenticated)
        {
            return;
        }

        string boardId = leaderBoard.LeaderBoardId(gameId);
        Social.ReportScore((long)score, boardId, (bool success) =>
        {
            Debug.Log("Score " + (long)score + " reported to " + boardId + ": " + success);
        });
        // The cached board shows the new score without a reload.
        FindObjectOfType<MainGameController>().SetLeaderBoardList((long)score);
    }

    public void achievementComplete(string achievementId)
    {
        if (!Social.localUser.authenticated)
        {
            return;
        }

        Social.ReportProgress(achievementId, 100.0, (bool success) =>
        {
            Debug.Log("Achievement " + achievementId + ": " + success);
        });
    }

    public void incrementalAchievment(string achievementId, int steps)
    {
        if (!Social.localUser.authenticated)
        {
            return;
        }

        PlayGamesPlatform.Instance.IncrementAchievement(achievementId, steps, (bool success) =>
        {
            Debug.Log("Achievement " + achievementId + " +" + steps + ": " + success);
        });
    }
}
