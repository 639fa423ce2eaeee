// Replaces the Google Play Games plugin's Multiplayer.Participant; plain stand-in for the service (the server is not rebuilt).
namespace GooglePlayGames.BasicApi.Multiplayer
{
    using System;

    /// <summary>
    /// A participant in a match. Player is null for an automatch participant whose identity is not
    /// known to the local player.
    /// </summary>
    public class Participant : IComparable<Participant>
    {
        public enum ParticipantStatus
        {
            NotInvitedYet,
            Invited,
            Joined,
            Declined,
            Left
        }

        private readonly string mDisplayName;
        private readonly string mParticipantId;
        private readonly ParticipantStatus mStatus;
        private readonly Player mPlayer;
        private readonly bool mIsConnectedToRoom;

        internal Participant(string displayName, string participantId, ParticipantStatus status, Player player, bool connectedToRoom)
        {
            mDisplayName = displayName;
            mParticipantId = participantId;
            mStatus = status;
            mPlayer = player;
            mIsConnectedToRoom = connectedToRoom;
        }

        public string DisplayName { get { return mDisplayName; } }

        public string ParticipantId { get { return mParticipantId; } }

        public override string ToString()
        {
            return string.Format("[Participant: '{0}' (id {1}), status={2}, player={3}, connected={4}]",
                mDisplayName, mParticipantId, mStatus, mPlayer == null ? "NULL" : mPlayer.ToString(), mIsConnectedToRoom);
        }

        public int CompareTo(Participant other)
        {
            return string.CompareOrdinal(mParticipantId, other.mParticipantId);
        }

        public override bool Equals(object obj)
        {
            Participant other = obj as Participant;
            return other != null && mParticipantId == other.mParticipantId;
        }

        public override int GetHashCode()
        {
            return mParticipantId != null ? mParticipantId.GetHashCode() : 0;
        }
    }
}
