using System;
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

/// <summary>
/// Google Play sign-in and the real-time match, on the "GooglePlayService" object. It is kept
/// across scene loads.
/// </summary>
public class MultiplayerController : MonoBehaviour
{
    public static MultiplayerController Instance;

    // Raised by the real-time match: every opponent is ready / the room could not be joined.
    public static event Action AllPlayersReadyDone;
    public static event Action joiningRoomError;

    // True when the chosen match is multiplayer.
    public bool multiCheck;
    public List<string> readyPlayerList = new List<string>();
    public List<OpponentController> opponents = new List<OpponentController>();
    public List<opponentLongJumpScript> opponentsLongJump = new List<opponentLongJumpScript>();

    // Wanted opponents (1 to 3) and the event of the match.
    public int opponentCount = 1;
    public int gameId;

    // The platform is set up once per run, even if this object is made again.
    private static bool platformReady;

    private bool signingIn;
    private string status = "";

    void Awake()
    {
        // A second copy arriving with a later scene removes itself.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);

        if (!platformReady)
        {
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
            PlayGamesPlatform.InitializeInstance(config);
            platformReady = true;
        }
        PlayGamesPlatform.Activate();
    }

    public bool IsAuthenticated()
    {
        return PlayGamesPlatform.Instance.IsAuthenticated();
    }

    // Succeeds only if the player signed in before and has not signed out since.
    public void TrySilentSignIn()
    {
        SignIn(true);
    }

    // Interactive sign-in from the menu's Google button; the match itself starts from the menu.
    public void SignInAndStartMPGame()
    {
        SignIn(false);
    }

    void SignIn(bool silent)
    {
        if (IsAuthenticated() || signingIn)
        {
            return;
        }

        signingIn = true;
        status = "Signing in";
        PlayGamesPlatform.Instance.Authenticate((bool success) =>
        {
            signingIn = false;
            status = success ? "Signed in" : "Sign-in failed";
            Debug.Log("Google Play sign-in: " + success);
        }, silent);
    }

    public void SignOut()
    {
        PlayGamesPlatform.Instance.SignOut();
        status = "";
    }

    // The menu starts every visit in single player with no match.
    public void ResetMultiplayer()
    {
        multiCheck = false;
        readyPlayerList = new List<string>();
        opponents = new List<OpponentController>();
        opponentsLongJump = new List<opponentLongJumpScript>();
        status = "";
    }

    public void multifunction(bool isMultiplayer)
    {
        multiCheck = isMultiplayer;
    }

    public void setPlayer(int count)
    {
        opponentCount = count;
    }

    public void setGameId()
    {
        GameModel game = GameDirector.instance.gameSelectionManager.GetNextGame();
        if (game != null)
        {
            gameId = game.id;
        }
    }

    public string StatusUpdate()
    {
        return status;
    }

    public string GetMyParticipantId()
    {
        return PlayGamesPlatform.Instance.localUser.id;
    }

    // The real-time match (room, matchmaking and messages) comes with a later issue; until then
    // there is no room, so these do nothing.
    public void StartMatchMaking()
    {
        Debug.Log("Matchmaking for game " + gameId + " with " + opponentCount + " opponents is not available yet");
    }

    public void leaveRoom()
    {
        readyPlayerList.Clear();
    }

    public List<Participant> GetAllPlayers()
    {
        return new List<Participant>();
    }

    public void SendMyUpdate(float x, float z, float speed)
    {
    }

    public void SendMyUpdateLongJump(float x, float z, float speed)
    {
    }
}
