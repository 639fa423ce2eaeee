/*
 * Shows the top five entries of seven Google Play Games leaderboards in Unity UI rows, with
 * sign-in and paging. Authenticate activates the Play Games platform and signs the player in;
 * printScores then picks a leaderboard by Game_Id and requests its scores asynchronously.
 * leaderboardDataFunc receives the data, resolves player names through Social.LoadUsers and fills
 * the row labels. nextGame and PreGame move Game_Id between 0 and 6 and reload, while NextPre and
 * buttonCheck decide which paging buttons are visible.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class GoogleScores : MonoBehaviour
{
	private const int ROW_COUNT = 5;
	public GameObject GoogleLogin;
	public GameObject GoogleLogout;

	/// <summary>
	/// Holds the status message shown in textField; printScores overwrites it when the player is
	/// signed out, and leaderboardDataFunc builds a summary in it that is only logged.
	/// </summary>
	string result = "<text here>";
	/// <summary>
	/// True from the sign-in request until its callback runs, so a second Authenticate call in that
	/// window returns early.
	/// </summary>
	private bool mAuthenticating = false;
	public int Game_Id;
	/// <summary>
	/// Name, Scores and textBars are indexed in parallel; rows are filled while i is below
	/// Name.Length, so Scores and textBars need at least that many entries.
	/// </summary>
	public Text[] Name;
	public Text[] Scores;
    public GameObject[] textBars;
    public Text textField;
    public Text gameTitle;

	public string gameName;
	public GameObject[] NextPre;
	public bool buttonCheck;
	public GameObject loginButton;
    /// <summary>
    /// Game_Id is reset to 0, so the first printScores call loads LEADERBOARD_ID.
    /// </summary>
    void Start()
	{
        Game_Id = 0;
        buttonCheck = true;
        if (Authenticated)
		{
			GoogleLogin.SetActive(false);
			GoogleLogout.SetActive(true);
			textField.enabled = false;
			NextPre [0].SetActive (true);
            gameTitle.enabled = true;
        }
		else
		{
			GoogleLogin.SetActive(true);
			textField.enabled = true;
			textField.text = result;
            gameTitle.enabled = false;
            NextPre [0].SetActive (false);
		}
	
	}

	public void signout()
	{
		PlayGamesPlatform.Instance.SignOut();
	}


	/// <summary>
	/// Does nothing except show the login prompt until Authenticated is true, so Authenticate has
	/// to succeed first.
	/// </summary>
	public void printScores()
	{

		if (!Authenticated) 
		{
			result = "You Must Login From Your Google Account.";
			textField.text = result;
			textField.enabled = true;
			Debug.Log("Not authenticated");
			loginButton.SetActive (true);
			return;
		}
		
	if(Authenticated){
			
		// Each branch below differs only in the leaderboard ID; a Game_Id outside 0 to 6 matches
		// none and changes nothing on screen.
		if(Game_Id == 0){
				PlayGamesPlatform.Instance.LoadScores(
					LEADERBOARD_ID,
					LeaderboardStart.TopScores,
					ROW_COUNT,
					LeaderboardCollection.Public, 
					LeaderboardTimeSpan.AllTime, 
					(LeaderboardScoreData data) => 
					{leaderboardDataFunc(data);});
				// LoadScores returns before its data arrives, so this still shows the title from
				// the previous load.
				gameTitle.text = gameName;	
				loginButton.SetActive (false);
            textField.enabled = false;
            gameTitle.enabled = true;
        }
		if(Game_Id == 1){

				PlayGamesPlatform.Instance.LoadScores(
					"YOUR_LEADERBOARD_ID_2",
					LeaderboardStart.TopScores,
					ROW_COUNT,
					LeaderboardCollection.Public, 
					LeaderboardTimeSpan.AllTime, 
					(LeaderboardScoreData data) => 
					{leaderboardDataFunc(data);});
					gameTitle.text = gameName;	
					loginButton.SetActive (false);
            textField.enabled = false;
            gameTitle.enabled = true;
        }
		if(Game_Id == 2){

				PlayGamesPlatform.Instance.LoadScores(
					"YOUR_LEADERBOARD_ID_3",
					LeaderboardStart.TopScores,
					ROW_COUNT,
					LeaderboardCollection.Public, 
					LeaderboardTimeSpan.AllTime, 
					(LeaderboardScoreData data) => 
					{leaderboardDataFunc(data);});
					gameTitle.text = gameName;	
					loginButton.SetActive (false);
            textField.enabled = false;
            gameTitle.enabled = true;
        }
		if(Game_Id ==3){

				PlayGamesPlatform.Instance.LoadScores(
					"YOUR_LEADERBOARD_ID_4",
					LeaderboardStart.TopScores,
					ROW_COUNT,
					LeaderboardCollection.Public, 
					LeaderboardTimeSpan.AllTime, 
					(LeaderboardScoreData data) => 
					{leaderboardDataFunc(data);});
					gameTitle.text = gameName;	
					loginButton.SetActive (false);
            textField.enabled = false;
            gameTitle.enabled = true;
        }
		if(Game_Id == 4){

				PlayGamesPlatform.Instance.LoadScores(
					"YOUR_LEADERBOARD_ID_5",
					LeaderboardStart.TopScores,
					ROW_COUNT,
					LeaderboardCollection.Public, 
					LeaderboardTimeSpan.AllTime, 
					(LeaderboardScoreData data) => 
					{leaderboardDataFunc(data);});
					gameTitle.text = gameName;	
					loginButton.SetActive (false);
            textField.enabled = false;
            gameTitle.enabled = true;
        }
		if(Game_Id == 5){

				PlayGamesPlatform.Instance.LoadScores(
					"YOUR_LEADERBOARD_ID_6",
					LeaderboardStart.TopScores,
					ROW_COUNT,
					LeaderboardCollection.Public, 
					LeaderboardTimeSpan.AllTime, 
					(LeaderboardScoreData data) => 
					{leaderboardDataFunc(data);});
					gameTitle.text = gameName;	
					loginButton.SetActive (false);
            textField.enabled = false;
            gameTitle.enabled = true;
        }
		if(Game_Id == 6){

				PlayGamesPlatform.Instance.LoadScores(
					"YOUR_LEADERBOARD_ID_7",
					LeaderboardStart.TopScores,
					ROW_COUNT,
					LeaderboardCollection.Public, 
					LeaderboardTimeSpan.AllTime, 
					(LeaderboardScoreData data) => 
					{leaderboardDataFunc(data);});
					gameTitle.text = gameName;	
					loginButton.SetActive (false);
            textField.enabled = false;
            gameTitle.enabled = true;
        }
    }
	}
	
	/// <summary>
	/// Skips everything when data is null, leaving the rows from the previous leaderboard on
	/// screen.
	/// </summary>
	void leaderboardDataFunc (LeaderboardScoreData data)
	{
		if (data == null) {
			return;
		}
		
		List<string> userIds = new List<string>();
		foreach (IScore score in data.Scores) {
			userIds.Add(score.userID);
		}
		// gameName arrives only here, after printScores has shown the previous one, so the title is
		// set again.
		gameName = data.Title;
		gameTitle.text = gameName;
		result = "Leaderboard Title: " + data.Title + 
			" count : " + data.Scores.Length + "\n";
		result += data.PlayerScore.userID + "       " + data.PlayerScore.formattedValue;
		// The rows are filled inside this callback because names are known only after the users
		// load; a score whose user is not found is skipped without advancing i. With five scores
		// and three names found, rows 0 to 2 are filled and the loop below hides rows 3 and up.
		Social.LoadUsers(userIds.ToArray(), (users) => {
			int i = 0;
			foreach (IScore score in data.Scores) {
				
				IUserProfile user = FindUser(users, score.userID);
				
				if(user != null && i < Name.Length)
                {
                    Name[i].text = user.userName;
                    Scores[i].text = score.formattedValue;
                    textBars[i].SetActive(true);
					i++;
				}
			}
			// Rows an earlier leaderboard filled beyond this one's are switched off.
			for (; i < textBars.Length; i++) {
				textBars[i].SetActive(false);
			}
			
			Debug.Log ("^^^^RESULT^^^^^ \n" + result);
		});
    }

	/// <summary>
	/// Linear search by id; returns null when no profile matches, which tells the caller to skip
	/// that score.
	/// </summary>
	IUserProfile FindUser(IUserProfile[] users, string id)
	{
		for (int i = 0; i < users.Length; i++)
		{
			if (id.Equals (users[i].id))
			{
				return users[i];
			}
		}
		
		return null;
	}


    private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID_1";
    /// <summary>
    /// Reads the local user of whichever platform Social.Active currently is, so the result depends
    /// on whether Authenticate has already activated Play Games.
    /// </summary>
    public bool Authenticated { get { return Social.Active.localUser.authenticated; } }

    public void Authenticate()
    {
        if (Authenticated || mAuthenticating)
        {
            Debug.LogWarning("Ignoring repeated call to Authenticate().");
            return;
        }
        
		// InitializeInstance has to run before Activate, and Activate has to run before the cast
		// on the next line, which expects Social.Active to be a PlayGamesPlatform.
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);

		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate ();
		((PlayGamesPlatform)Social.Active).SetDefaultLeaderboardForUI(LEADERBOARD_ID);
		mAuthenticating = true;
		Social.localUser.Authenticate((bool success) => {
			// handle success or failure
			mAuthenticating = false;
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

	/// <summary>
	/// Game_Id stops at 6: from 5 it steps to 6 and loads the seventh leaderboard, while from 6
	/// only the next button is hidden.
	/// </summary>
	public void nextGame()
	{
		if (Game_Id > 5) {
			NextPre [1].SetActive (false);
		} else {
			Game_Id++;
			printScores ();
		}

        // The previous button is switched on whenever the player leaves leaderboard 0; buttonCheck
        // then lets PreGame switch the next button back on.
        if (Game_Id >=1)
        {
            NextPre[0].SetActive(true);
			buttonCheck = false;
        }

    }

	/// <summary>
	/// Game_Id stops at 0: from 1 it steps to 0 and reloads LEADERBOARD_ID, while at 0 the previous
	/// button is hidden.
	/// </summary>
	public void PreGame()
	{
		Debug.Log ("Function called");
		if (Game_Id < 1) {
			NextPre [0].SetActive (false);
		} else {
			Game_Id--;
			printScores ();
		}

		// buttonCheck being false means nextGame switched on the previous button, so the next
		// button is restored once.
		if (Game_Id >=1 && buttonCheck == false)
		{
			NextPre[1].SetActive(true);
			buttonCheck = true;
		}

	}
}
