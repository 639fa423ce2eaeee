using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

/// <summary>
/// Google Play sign-in and the real-time match, on the "GooglePlayService" object. It is kept
/// across scene loads.
/// </summary>
public class MultiplayerController : MonoBehaviour, RealTimeMultiplayerListener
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

    // An update message: its kind (race or long jump), then x, z, speed, team id and ready as floats.
    public const byte RaceUpdate = (byte)'U';
    public const byte LongJumpUpdate = (byte)'L';
    // AllPlayersReadyDone is raised once per match.
    private bool allPlayersReady;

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
            // Signed in, the day's best of every event comes from the boards.
            if (success)
            {
                GameDirector.instance.leaderBoard.SetDailyScoreBoardWorld();
            }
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
        return PlayGamesPlatform.Instance.RealTime.GetSelf().ParticipantId;
    }

    // A quick match of opponentCount remote players for this event; the event's scene loads once
    // the room connects.
    public void StartMatchMaking()
    {
        status = "Finding opponents";
        readyPlayerList = new List<string>();
        allPlayersReady = false;
        PlayGamesPlatform.Instance.RealTime.CreateQuickGame((uint)opponentCount, (uint)opponentCount, (uint)gameId, this);
    }

    public void leaveRoom()
    {
        readyPlayerList.Clear();
        PlayGamesPlatform.Instance.RealTime.LeaveRoom();
    }

    // Everyone in the room, the local player too.
    public List<Participant> GetAllPlayers()
    {
        return PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants();
    }

    // The local player is ready once its event is running, which is when it sends updates.
    public void SendMyUpdate(float x, float z, float speed)
    {
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(false, UpdateMessage(RaceUpdate, x, z, speed, GameDirector.instance.SelectedTeam.id, 1f));
    }

    public void SendMyUpdateLongJump(float x, float z, float speed)
    {
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(false, UpdateMessage(LongJumpUpdate, x, z, speed, GameDirector.instance.SelectedTeam.id, 1f));
    }

    // Also what a remote player's game sends (the host plays remote players with it).
    public static byte[] UpdateMessage(byte kind, float x, float z, float speed, float teamId, float ready)
    {
        byte[] data = new byte[21];
        data[0] = kind;
        float[] values = { x, z, speed, teamId, ready };
        for (int i = 0; i < values.Length; i++)
        {
            BitConverter.GetBytes(values[i]).CopyTo(data, 1 + i * 4);
        }
        return data;
    }

    // ---------- RealTimeMultiplayerListener ----------

    public void OnRoomSetupProgress(float percent)
    {
        status = "Finding opponents " + (int)percent + "%";
    }

    public void OnRoomConnected(bool success)
    {
        if (success)
        {
            status = "Connected";
            SceneManager.LoadScene(GameDirector.instance.gameSelectionManager.GetNextGame().subgames[0].sceneName);
        }
        else
        {
            status = "Could not join a room";
            if (joiningRoomError != null)
            {
                joiningRoomError();
            }
        }
    }

    public void OnLeftRoom()
    {
        status = "";
    }

    public void OnParticipantLeft(Participant participant)
    {
        Debug.Log(participant.DisplayName + " left the room");
        readyPlayerList.Remove(participant.ParticipantId);
        // The leaver no longer counts: the players still in the room may all be ready now.
        opponents.RemoveAll(o => o.GetSenderId() == participant.ParticipantId);
        opponentsLongJump.RemoveAll(o => o.GetSenderId() == participant.ParticipantId);
        CheckAllPlayersReady(Math.Max(opponents.Count, opponentsLongJump.Count));
    }

    // An update reaches the opponent with the sender's id; once every opponent is ready, the race
    // starts.
    public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data)
    {
        float x = BitConverter.ToSingle(data, 1);
        float z = BitConverter.ToSingle(data, 5);
        float speed = BitConverter.ToSingle(data, 9);
        float teamId = BitConverter.ToSingle(data, 13);
        float ready = BitConverter.ToSingle(data, 17);
        int count = 0;
        bool senderReady = false;
        if (data[0] == RaceUpdate)
        {
            count = opponents.Count;
            foreach (OpponentController opponent in opponents)
            {
                if (opponent.GetSenderId() == senderId)
                {
                    opponent.SetPlayerInformation(x, z, speed, teamId, ready);
                    senderReady = opponent.ReadyPlayer;
                }
            }
        }
        else if (data[0] == LongJumpUpdate)
        {
            count = opponentsLongJump.Count;
            foreach (opponentLongJumpScript opponent in opponentsLongJump)
            {
                if (opponent.GetSenderId() == senderId)
                {
                    opponent.SetPlayerInformation(x, z, speed, teamId, ready);
                    senderReady = opponent.ReadyPlayer;
                }
            }
        }
        if (senderReady && !readyPlayerList.Contains(senderId))
        {
            readyPlayerList.Add(senderId);
        }
        else if (!senderReady)
        {
            readyPlayerList.Remove(senderId);
        }
        CheckAllPlayersReady(count);
    }

    void CheckAllPlayersReady(int count)
    {
        if (!allPlayersReady && count > 0 && readyPlayerList.Count == count)
        {
            allPlayersReady = true;
            if (AllPlayersReadyDone != null)
            {
                AllPlayersReadyDone();
            }
        }
    }
}
