// Replaces the Google Play Games plugin's Multiplayer.RealTimeMultiplayerListener (the 0.9 interface, without the peer callbacks, which the game left empty); plain stand-in for the service (the server is not rebuilt).
namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>The game's callbacks of a real-time room.</summary>
    public interface RealTimeMultiplayerListener
    {
        void OnRoomSetupProgress(float percent);

        void OnRoomConnected(bool success);

        void OnLeftRoom();

        void OnParticipantLeft(Participant participant);

        void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
    }
}
