// Replaces the Google Play Games plugin's Multiplayer.Participant; plain stand-in for the service (the server is not rebuilt).
namespace GooglePlayGames.BasicApi.Multiplayer
{
    using System;

    /// <summary>A participant in a match; participants sort by id (GetConnectedParticipants).</summary>
    public class Participant : IComparable<Participant>
    {
        private readonly string mDisplayName;
        private readonly string mParticipantId;

        internal Participant(string displayName, string participantId)
        {
            mDisplayName = displayName;
            mParticipantId = participantId;
        }

        public string DisplayName { get { return mDisplayName; } }

        public string ParticipantId { get { return mParticipantId; } }

        public int CompareTo(Participant other)
        {
            return string.CompareOrdinal(mParticipantId, other.mParticipantId);
        }
    }
}
