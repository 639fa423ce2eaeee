/*
 * Fetches Google Play Games leaderboards for seven events and caches the results in static fields
 * that any scene can read. A caller starts a top-ten load with SetScoreBoardWorld(GameId).
 * LoadAllData collects the player ids, saveNewList turns them into names through Social.LoadUsers,
 * tags each row with the event's unit and replaces that event's list, and UserBoard adds the local
 * player's own row when it is not among the top ten. SetDailyScoreBoardWorld sends seven one-row
 * daily requests whose callbacks fill DailyScore. GameId 0 to 6 picks the events in one fixed
 * order across the lists, the arrays and LeaderBoardId.
 */
using System.Collections;
using UnityEngine;
using GooglePlayGames.BasicApi;
using GooglePlayGames;
using System.Collections.Generic;
using System;
using UnityEngine.SocialPlatforms;

public class LeaderBoard : MonoBehaviour
{


    /// <summary>
    /// Cached top rows for each event. saveNewList replaces each list by assigning a new list to
    /// the field. Before the first load finishes, each list is empty rather than null.
    /// </summary>
    public static List<LeaderBoardScoreModle> Race = new List<LeaderBoardScoreModle>();
    public static List<LeaderBoardScoreModle> HurdleRace = new List<LeaderBoardScoreModle>();
    public static List<LeaderBoardScoreModle> LongJump = new List<LeaderBoardScoreModle>();
    public static List<LeaderBoardScoreModle> JavelinThrow = new List<LeaderBoardScoreModle>();
    public static List<LeaderBoardScoreModle> Swimming = new List<LeaderBoardScoreModle>();
    public static List<LeaderBoardScoreModle> Lifting = new List<LeaderBoardScoreModle>();
    /// <summary>
    /// Event index 6, the last in the shared GameId order.
    /// </summary>
    public static List<LeaderBoardScoreModle> Discuss = new List<LeaderBoardScoreModle>();


    /// <summary>
    /// One slot per event, indexed by GameId, holding the daily leader. A slot stays null until its
    /// daily request calls back, and each reply overwrites it.
    /// </summary>
    public static LeaderBoardScoreModle[] DailyScore = new LeaderBoardScoreModle[7];
    /// <summary>
    /// The local player's own row for each event, indexed by GameId. saveNewList sets it from the
    /// top rows, or UserBoard sets it from a separate request.
    /// </summary>
    public static LeaderBoardScoreModle[] UserRecord = new LeaderBoardScoreModle[7];
    public static LeaderBoardScoreModle[] highScoreCurrent = new LeaderBoardScoreModle[7];


    public delegate void listLoadedDelegate(bool status, List<LeaderBoardScoreModle> mList);
    public static event Action<List<LeaderBoardScoreModle>,int> ListComplete;
    /// <summary>
    /// Set false when a top-score load starts and true once its user lookup finishes or the load
    /// fails; other code can poll it to know the list is ready. No load is pending at the start.
    /// </summary>
    public static bool Response = true;

    /// <summary>
    /// Rows asked for in each all-time request. The own row that UserBoard appends can make a list
    /// one row longer.
    /// </summary>
    private const int ROW_COUNT = 10;

    /// <summary>
    /// Board ids. saveNewList, LoadAllDailyData and UserBoard compare ids against these to tell
    /// which event a reply belongs to. If two were equal, the first matching branch would take the
    /// replies for both.
    /// </summary>
    private const string RACE_ID = "YOUR_RACE_LEADERBOARD_ID";
    private const string HURDLE_RACE_ID = "YOUR_HURDLE_RACE_LEADERBOARD_ID";
    private const string LONG_JUMP_ID = "YOUR_LONG_JUMP_LEADERBOARD_ID";
    private const string JAVELIN_THROW_ID = "YOUR_JAVELIN_THROW_LEADERBOARD_ID";
    private const string SWIMMING_ID = "YOUR_SWIMMING_LEADERBOARD_ID";
    private const string LIFTING_ID = "YOUR_LIFTING_LEADERBOARD_ID";
    private const string DISCUSS_ID = "YOUR_DISCUSS_LEADERBOARD_ID";



    /// <summary>
    /// Maps GameId to that event's cached list, from 0 for Race to 6 for Discuss. Any other value
    /// gives null, so callers must check the result. The reference returned is the static list
    /// itself, and a later load assigns a new list to the field instead of clearing this one.
    /// </summary>
    public List<LeaderBoardScoreModle> DataList(int GameId)
    {
        if (GameId == 0)
        {
            
            return Race;
        }
        else if (GameId == 1)
        {
            return HurdleRace;
        }
        else if (GameId == 2)
        {
            return LongJump;
        }
        else if (GameId == 3)
        {
            return JavelinThrow;
        }
        else if (GameId == 4)
        {
            return Swimming;
        }
        else if (GameId == 5)
        {
            return Lifting;
        }
        else if (GameId == 6)
        {
            return Discuss;
        }
        return null;
    }
    /// <summary>
    /// Uses the same GameId mapping over DailyScore. It gives null for an id outside 0 to 6, and
    /// also for an event whose daily request has not yet called back.
    /// </summary>
    public LeaderBoardScoreModle DailyScoreData(int GameId)
    {
        if (GameId == 0)
        {

            return DailyScore[0];
        }
        else if (GameId == 1)
        {
            return DailyScore[1];
        }
        else if (GameId == 2)
        {
            return DailyScore[2];
        }
        else if (GameId == 3)
        {
            return DailyScore[3];
        }
        else if (GameId == 4)
        {
            return DailyScore[4];
        }
        else if (GameId == 5)
        {
            return DailyScore[5];
        }
        else if (GameId == 6)
        {
            return DailyScore[6];
        }
        return null;
    }
    /// <summary>
    /// Opens the platform's achievements screen only when MultiplayerController reports the player
    /// as signed in; otherwise the call has no effect.
    /// </summary>
    public void showAchievment()
    {
        if (MultiplayerController.Instance.IsAuthenticated())
        {
            Social.ShowAchievementsUI();
        }
        else
        {

        }
    }
    /// <summary>
    /// Coroutine, so it must be run with StartCoroutine. It requests a fixed web page and calls the
    /// action exactly once, after the request ends: true if there was no error, false otherwise.
    /// </summary>
    public IEnumerator checkInternetConnection(Action<bool> action)
    {
        WWW www = new WWW("http://google.com");
        // Yielding the WWW suspends the coroutine until the request completes or fails, so the
        // error check below sees the final state.
        yield return www;
        if (www.error != null)
        {
            action(false);
        }
        else
        {
            action(true);
        }
    }
    // Function for finding user based on id of that user
    IUserProfile FindUser(IUserProfile[] users, string id)
    {
        // Linear scan by exact id. It returns the first matching profile, or null when the id is
        // absent, and callers then leave that score out.
        for (int t = 0; t < users.Length; t++)
        {
            if (id.Equals(users[t].id))
            {
                return users[t];
            }
        }
        return null;
    }
    /// <summary>
    /// If a top-score load is pending, it waits two seconds once and then ends; it does not wait
    /// again if Response is still false.
    /// </summary>
    IEnumerator CheckInterNet()
    {
        if (!Response)
        {
            yield return new WaitForSeconds(2f);
        }
    }

    /// <summary>
    /// Maps GameId to a board id in the same order as DataList. Unlike DataList, an id outside 0 to
    /// 6 falls back to the Race board, so GameId 9 loads Race.
    /// </summary>
    public string LeaderBoardId(int GameId)
    {
        if (GameId == 0)
        {
            return RACE_ID;
        }
        else if (GameId == 1)
        {
            return HURDLE_RACE_ID;
        }
        else if (GameId == 2)
        {
            return LONG_JUMP_ID;
        }
        else if (GameId == 3)
        {
            return JAVELIN_THROW_ID;
        }
        else if (GameId == 4)
        {
            return SWIMMING_ID;
        }
        else if (GameId == 5)
        {
            return LIFTING_ID;
        }
        else if (GameId == 6)
        {
            return DISCUSS_ID;
        }
        return RACE_ID;
    }


    public void SetScoreBoardWorld(int GameId)
    {
        // Cleared before the request, so anything polling Response sees the load as pending until
        // LoadAllData or the saveNewList callback sets it back.
        Response = false;
        Debug.Log("SetScoreBoardWorld Called ");
        // Asks for the first ROW_COUNT (10) public all-time scores. The reply arrives later in
        // LoadAllData, so this method returns before anything is loaded.
        PlayGamesPlatform.Instance.LoadScores
        (LeaderBoardId(GameId),
            LeaderboardStart.TopScores,
            ROW_COUNT,
            LeaderboardCollection.Public,
            LeaderboardTimeSpan.AllTime,
            LoadAllData);
    }


    /// <summary>
    /// Callback for SetScoreBoardWorld. It gathers the ids of all returned scores so their display
    /// names can be fetched in one batch.
    /// </summary>
    void LoadAllData(LeaderboardScoreData data)
    {
        Debug.Log("LoadAllData is called");
        // A failed load keeps the cached list; it ends the pending load all the same.
        if (!data.Valid)
        {
            Debug.Log("Error retrieving leaderboard");
            Response = true;
            return;
        }
        List<string> userIds = new List<string>();
        foreach (IScore score in data.Scores)
        {
            userIds.Add(score.userID);
        }
        // Names are resolved before anything is stored, so the cached list changes only after the
        // profile lookup returns.
        saveNewList(data, userIds);
    }

    /// <summary>
    /// Builds the new rows for one board and swaps them into the matching static list. A score
    /// whose user is missing from the profile result is dropped, so the list can hold fewer than
    /// ten rows.
    /// </summary>
    void saveNewList(LeaderboardScoreData data, List<string> userIds)
    { 
        List<LeaderBoardScoreModle> NewList = new List<LeaderBoardScoreModle>() ;
        Social.LoadUsers(userIds.ToArray(), (users) =>
        {
            int rank = 1;
            foreach (IScore score in data.Scores)
            {
                IUserProfile user = FindUser(users, score.userID);
                if (user != null)
                {
                    rank++;
                    LeaderBoardScoreModle row = new LeaderBoardScoreModle();
                    row.playerName = user.userName;
                    row.playerScore = score.value.ToString();
                    // The rank comes from the service, not from position in the list, so a dropped
                    // row leaves a gap, for example ranks 1, 2 and 4.
                    row.PlayerRank = score.rank;
                    // The own entry is found by the player id, as display names can repeat.
                    if (score.userID == PlayGamesPlatform.Instance.localUser.id)
                    {
                        row.User = true;
                    }
                    else
                    {
                        row.User = false;
                    }
                    NewList.Add(row);
                }
            }
            // Each branch below follows one pattern. It sets the event's unit on every row and
            // copies the local player's row into that event's UserRecord slot. If that row is
            // missing, it asks UserBoard for it, and then it replaces the list.
            if (data.Id == RACE_ID)
            {
                bool isUserFound = false;
                if (Race == null)
                {
                    Race = new List<LeaderBoardScoreModle>();
                }
                for (int i = 0; i < NewList.Count; i++)
                {
                    NewList[i].Unit = "Sec";
                    if (NewList[i].User)
                    {
                        Debug.Log(NewList[i].playerName + " Hero found and check is " + NewList[i].User);
                        isUserFound = true;
                        // A separate copy is stored, so later changes to the list row do not reach
                        // UserRecord.
                        LeaderBoardScoreModle userRow = new LeaderBoardScoreModle();
                        userRow.playerName = NewList[i].playerName;
                        userRow.PlayerRank =  NewList[i].PlayerRank;
                        userRow.playerScore = NewList[i].playerScore; 
                        userRow.Unit = NewList[i].Unit;
                        userRow.User = NewList[i].User;
                        UserRecord[0] = userRow;
                    }
                }
                // If the local player is outside the top rows, a second request fetches their own
                // score. Its callback appends that row to whatever list the Race field holds when
                // the callback runs.
                if (!isUserFound)
                {
                    UserBoard(RACE_ID);
                }
                // The list is swapped in whole rather than cleared and refilled, so a reader
                // holding the old list still sees the complete old rows.
                Race = NewList;
            }
            else if (data.Id == HURDLE_RACE_ID)
            {
                Debug.Log("New List Count 2 = " + NewList.Count);
                bool isUserFound = false;
                if (HurdleRace == null)
                {
                    HurdleRace = new List<LeaderBoardScoreModle>();
                }
                for (int i = 0; i < NewList.Count; i++)
                {
                    // Hurdle race scores are times, shown in seconds like the race.
                    NewList[i].Unit = "Sec";
                    if (NewList[i].User)
                    {
                        Debug.Log(NewList[i].playerName + " Hero found and check is " + NewList[i].User);
                        isUserFound = true;
                        LeaderBoardScoreModle userRow = new LeaderBoardScoreModle();
                        userRow.playerName = NewList[i].playerName;
                        userRow.PlayerRank = NewList[i].PlayerRank;
                        userRow.playerScore = NewList[i].playerScore;
                        userRow.Unit = NewList[i].Unit;
                        userRow.User = NewList[i].User;
                        // Slot 1 matches GameId 1, as in DataList and LeaderBoardId.
                        UserRecord[1] = userRow;
                    }
                }
                if (!isUserFound)
                {
                    UserBoard(HURDLE_RACE_ID);
                }
                HurdleRace = NewList;
            }
            else if (data.Id == LONG_JUMP_ID)
            {
                Debug.Log("New List Count 3 = " + NewList.Count);

                bool isUserFound = false;
                if (LongJump == null)
                {
                    LongJump = new List<LeaderBoardScoreModle>();
                }
                for (int i = 0; i < NewList.Count; i++)
                {
                    // Long jump scores are distances, shown in metres.
                    NewList[i].Unit = "Meter";
                    if (NewList[i].User)
                    {
                        Debug.Log(NewList[i].playerName + " Hero found and check is " + NewList[i].User);
                        isUserFound = true;
                        LeaderBoardScoreModle userRow = new LeaderBoardScoreModle();
                        userRow.playerName = NewList[i].playerName;
                        userRow.PlayerRank = NewList[i].PlayerRank;
                        userRow.playerScore = NewList[i].playerScore;
                        userRow.Unit = NewList[i].Unit;
                        userRow.User = NewList[i].User;
                        UserRecord[2] = userRow;
                    }
                }
                if (!isUserFound)
                {
                    UserBoard(LONG_JUMP_ID);
                }
                LongJump = NewList;
            }
            else if (data.Id == JAVELIN_THROW_ID)
            {
                Debug.Log("New List Count 4 = " + NewList.Count);
                bool isUserFound = false;
                if (JavelinThrow == null)
                {
                    JavelinThrow = new List<LeaderBoardScoreModle>();
                }
                for (int i = 0; i < NewList.Count; i++)
                {
                    // Javelin scores are distances, shown in metres.
                    NewList[i].Unit = "Meter";
                    if (NewList[i].User)
                    {
                        Debug.Log(NewList[i].playerName + " Hero found and check is " + NewList[i].User);
                        isUserFound = true;
                        LeaderBoardScoreModle userRow = new LeaderBoardScoreModle();
                        userRow.playerName = NewList[i].playerName;
                        userRow.PlayerRank = NewList[i].PlayerRank;
                        userRow.playerScore = NewList[i].playerScore;
                        userRow.Unit = NewList[i].Unit;
                        userRow.User = NewList[i].User;
                        UserRecord[3] = userRow;
                    }
                }
                if (!isUserFound)
                {
                    UserBoard(JAVELIN_THROW_ID);
                }
                JavelinThrow = NewList;
            }
            else if (data.Id == SWIMMING_ID)
            {
                Debug.Log("New List Count 5 = " + NewList.Count);
                bool isUserFound = false;
                if (Swimming == null)
                {
                    Swimming = new List<LeaderBoardScoreModle>();
                }
                    for (int i = 0; i < NewList.Count; i++)
                {
                    // Swimming scores are times, shown in seconds.
                    NewList[i].Unit = "Sec";
                    if (NewList[i].User)
                    {
                        Debug.Log(NewList[i].playerName + " Hero found and check is " + NewList[i].User);
                        isUserFound = true;
                        LeaderBoardScoreModle userRow = new LeaderBoardScoreModle();
                        userRow.playerName = NewList[i].playerName;
                        userRow.PlayerRank = NewList[i].PlayerRank;
                        userRow.playerScore = NewList[i].playerScore;
                        userRow.Unit = NewList[i].Unit;
                        userRow.User = NewList[i].User;
                        UserRecord[4] = userRow;
                    }
                }
                if (!isUserFound)
                {
                    UserBoard(SWIMMING_ID);
                }
                Swimming = NewList;
            }
            else if (data.Id == LIFTING_ID)
            {
                Debug.Log("New List Count 6 = " + NewList.Count);

                bool isUserFound = false;
                if (Lifting == null)
                {
                    Lifting = new List<LeaderBoardScoreModle>();
                }
                    for (int i = 0; i < NewList.Count; i++)
                {
                    // Lifting scores are weights, shown in kilograms.
                    NewList[i].Unit = "Kg";
                    if (NewList[i].User)
                    {
                        Debug.Log(NewList[i].playerName + " Hero found and check is " + NewList[i].User);
                        isUserFound = true;
                        LeaderBoardScoreModle userRow = new LeaderBoardScoreModle();
                        userRow.playerName = NewList[i].playerName;
                        userRow.PlayerRank = NewList[i].PlayerRank;
                        userRow.playerScore = NewList[i].playerScore;
                        userRow.Unit = NewList[i].Unit;
                        userRow.User = NewList[i].User;
                        UserRecord[5] = userRow;
                    }
                }
                if (!isUserFound)
                {
                    UserBoard(LIFTING_ID);
                }
                Lifting = NewList;
            }
            else if (data.Id == DISCUSS_ID)
            {
                Debug.Log("New List Count 7 = " + NewList.Count);
                bool isUserFound = false;
                if (Discuss == null)
                {
                    Discuss = new List<LeaderBoardScoreModle>();
                }
                    for (int i = 0; i < NewList.Count; i++)
                {
                    // Discuss scores are shown in metres.
                    NewList[i].Unit = "Meter";
                    if (NewList[i].User)
                    {
                        Debug.Log(NewList[i].playerName + " Hero found and check is " + NewList[i].User);
                        isUserFound = true;
                        LeaderBoardScoreModle userRow = new LeaderBoardScoreModle();
                        userRow.playerName = NewList[i].playerName;
                        userRow.PlayerRank = NewList[i].PlayerRank;
                        userRow.playerScore = NewList[i].playerScore;
                        userRow.Unit = NewList[i].Unit;
                        userRow.User = NewList[i].User;
                        UserRecord[6] = userRow;
                    }
                }
                if (!isUserFound)
                {
                    UserBoard(DISCUSS_ID);
                }
                 Discuss = NewList;
            }
            // On success it is set only inside the profile callback, so it stays false if the profile
            // lookup never calls back.
            Response = true;
            Debug.Log("the response of req  = "+Response);
        }
   );
    }

    /// <summary>
    /// Sends seven independent one-row daily requests, one per board. They can call back in any
    /// order, and each callback writes only its own DailyScore slot, so no slot depends on another.
    /// </summary>
    public void SetDailyScoreBoardWorld()
    {
        // Only the day's top public score is wanted, so one row is requested.
        PlayGamesPlatform.Instance.LoadScores
       (RACE_ID,
           LeaderboardStart.TopScores,
           1,
           LeaderboardCollection.Public,
           LeaderboardTimeSpan.Daily,
           LoadAllDailyData);

        PlayGamesPlatform.Instance.LoadScores
            (HURDLE_RACE_ID,
            LeaderboardStart.TopScores,
            1,
            LeaderboardCollection.Public,
            LeaderboardTimeSpan.Daily,
            LoadAllDailyData);

        PlayGamesPlatform.Instance.LoadScores
         (LONG_JUMP_ID,
              LeaderboardStart.TopScores,
              1,
              LeaderboardCollection.Public,
              LeaderboardTimeSpan.Daily,
              LoadAllDailyData);
        PlayGamesPlatform.Instance.LoadScores
         (JAVELIN_THROW_ID,
              LeaderboardStart.TopScores,
              1,
              LeaderboardCollection.Public,
              LeaderboardTimeSpan.Daily,
              LoadAllDailyData);

        PlayGamesPlatform.Instance.LoadScores
            (SWIMMING_ID,
            LeaderboardStart.TopScores,
            1,
            LeaderboardCollection.Public,
            LeaderboardTimeSpan.Daily,
            LoadAllDailyData);

        PlayGamesPlatform.Instance.LoadScores
         (LIFTING_ID,
             LeaderboardStart.TopScores,
             1,
             LeaderboardCollection.Public,
             LeaderboardTimeSpan.Daily,
             LoadAllDailyData);
        PlayGamesPlatform.Instance.LoadScores
         (DISCUSS_ID,
             LeaderboardStart.TopScores,
             1,
             LeaderboardCollection.Public,
             LeaderboardTimeSpan.Daily,
             LoadAllDailyData);
    }
    /// <summary>
    /// Callback for each daily request. It matches data.Id to choose the DailyScore slot and the
    /// unit.
    /// </summary>
    void LoadAllDailyData(LeaderboardScoreData data)
    {
        List<string> userIds = new List<string>();
        foreach (IScore score in data.Scores)
        {
            userIds.Add(score.userID);
        }
        // One object is shared per request; with one row requested it holds the single daily
        // leader, and keeps the score "0" (no record, as the event scenes read it) if none was found.
        LeaderBoardScoreModle dailyRow = new LeaderBoardScoreModle();
        dailyRow.playerScore = "0";
        Social.LoadUsers(userIds.ToArray(), (users) =>
        {
            int rank = 1;
            // With one requested row there is at most one score. If more were returned, each found
            // user would overwrite the same object, and the last one would win.
            foreach (IScore score in data.Scores)
            {
                IUserProfile user = FindUser(users, score.userID);
                if (user != null)
                {
                    rank++;
                    dailyRow.playerName = user.userName;
                    dailyRow.playerScore = score.value.ToString();
                    dailyRow.PlayerRank = score.rank;
                    if (score.userID == PlayGamesPlatform.Instance.localUser.id)
                    {
                        dailyRow.User = true;
                    }
                    else
                    {
                        dailyRow.User = false;
                    }
                }
            }
            // The entry is stored even when no score was returned, with an empty name and score "0".
            if (data.Id == RACE_ID)
            {
                Debug.Log("New List Count 0 = " + dailyRow.playerName);
                dailyRow.Unit = "Sec";
                DailyScore[0] = dailyRow;
            }
            else if (data.Id == HURDLE_RACE_ID)
            {
                Debug.Log("New List Count 1 = " + dailyRow.playerName);
                dailyRow.Unit = "Sec";
                DailyScore[1] = dailyRow;
            }
            else if (data.Id == LONG_JUMP_ID)
            {
                Debug.Log("New List Count 2 = " + dailyRow.playerName);
                dailyRow.Unit = "Meter";
                DailyScore[2] = dailyRow;
            }
            else if (data.Id == JAVELIN_THROW_ID)
            {
                Debug.Log("New List Count 3 = " + dailyRow.playerName);
                dailyRow.Unit = "Meter";
                DailyScore[3] = dailyRow;
            }
            else if (data.Id == SWIMMING_ID)
            {
                Debug.Log("New List Count 4 = " + dailyRow.playerName);
                dailyRow.Unit = "Sec";
                DailyScore[4] = dailyRow;
            }
            else if (data.Id == LIFTING_ID)
            {
                Debug.Log("New List Count 5 = " + dailyRow.playerName);
                dailyRow.Unit = "Kg";
                DailyScore[5] = dailyRow;
            }
            else if (data.Id == DISCUSS_ID)
            {
                Debug.Log("New List Count 6 = " + dailyRow.playerName);
                dailyRow.Unit = "Meter";
                DailyScore[6] = dailyRow;
            }
        }
  );
    }

    /// <summary>
    /// Fetches the local player's own all-time score on one board through a leaderboard filtered to
    /// their id. It then appends that row to the event's list and stores it in UserRecord.
    /// </summary>
    private void UserBoard(string leaderBoardId)
    {
        // Read User Data
        Debug.Log("function called TestBoard User Name " + PlayGamesPlatform.Instance.localUser.userName);
        Debug.Log("User id " + PlayGamesPlatform.Instance.localUser.id);

        List<string> list = new List<string>();
        list.Add(PlayGamesPlatform.Instance.localUser.id);
        LeaderBoardScoreModle UserObject = new LeaderBoardScoreModle();
        // The filter limits the query to the local player's id, so the reply reports their entry
        // through localUserScore.
        ILeaderboard lb = PlayGamesPlatform.Instance.CreateLeaderboard();
        lb.SetUserFilter(list.ToArray());

        lb.timeScope = TimeScope.AllTime;

        lb.id =
        leaderBoardId;
        // The result is handled in a callback, so this method returns before the row exists.
        lb.LoadScores(ok =>
        {
            if (ok)
            {
                UserObject.playerName = PlayGamesPlatform.Instance.localUser.userName;
                // A player with no score on the board gets no own score back: "0" at rank 0 then.
                UserObject.playerScore = lb.localUserScore != null ? lb.localUserScore.value.ToString() : "0";
                UserObject.PlayerRank = lb.localUserScore != null ? lb.localUserScore.rank : 0;
                UserObject.User = true;
            }
            else
            {
                Debug.Log("Error retrieving leaderboardi");
            }
            // Reached on both success and failure. A failed load stores a blank row: empty name
            // and score, rank 0 and User false.
            if (leaderBoardId == RACE_ID)
            {
                Debug.Log("New List Count 0 = " + UserObject.playerScore);
                // Appending lets the own row appear below the top ten, for example as an eleventh
                // entry at rank 57.
                Race.Add(UserObject);
                UserRecord[0] = UserObject;
            }
            else if (leaderBoardId == HURDLE_RACE_ID)
            {
                Debug.Log("New List Count 1 = " + UserObject.playerScore);
                HurdleRace.Add(UserObject);
                UserRecord[1] = UserObject;
            }
            else if (leaderBoardId == LONG_JUMP_ID)
            {
                Debug.Log("New List Count 2 = " + UserObject.playerScore);
                LongJump.Add(UserObject);
                UserRecord[2] = UserObject;
            }
            else if (leaderBoardId == JAVELIN_THROW_ID)
            {
                Debug.Log("New List Count 3 = " + UserObject.playerScore);
                JavelinThrow.Add(UserObject);
                UserRecord[3] = UserObject;
            }
            else if (leaderBoardId == SWIMMING_ID)
            {
                Debug.Log("New List Count 4 = " + UserObject.playerScore);
                Swimming.Add(UserObject);
                UserRecord[4] = UserObject;
            }
            else if (leaderBoardId == LIFTING_ID)
            {
                Debug.Log("New List Count 5 = " + UserObject.playerScore);
                Lifting.Add(UserObject);
                UserRecord[5] = UserObject;
            }
            else if (leaderBoardId == DISCUSS_ID)
            {
                Debug.Log("New List Count 6 = " + UserObject.playerScore);
                Discuss.Add(UserObject);
                UserRecord[6] = UserObject;
            }
        });
    }

}
