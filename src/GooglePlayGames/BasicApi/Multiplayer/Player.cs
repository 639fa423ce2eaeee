namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Represents a player in a real time match.
    /// </summary>
    public class Player : PlayGamesUserProfile
    {
        /// <summary>
        /// Internal, so only the plugin's own assembly creates players.
        /// </summary>
        internal Player(string displayName, string playerId, string avatarUrl) : base(displayName, playerId, avatarUrl)
        {
        }
    }
}
