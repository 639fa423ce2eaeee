// Replaces the Google Play Games plugin's BasicApi enums; plain stand-in for the service (the server is not rebuilt).
namespace GooglePlayGames.BasicApi
{
    /// <summary>Where a score page starts: the top of the board, or around the player.</summary>
    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2,
    }

    /// <summary>The time span of a board: Daily (today), Weekly (the last 7 days) or AllTime.</summary>
    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3,
    }

    /// <summary>Public (everyone) or Social (the player's circles; here only the player).</summary>
    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2,
    }

    /// <summary>The status of a service answer.</summary>
    public enum ResponseStatus
    {
        Success = 1,
        SuccessWithStale = 2,
        InternalError = -2,
        NotAuthorized = -3,
    }
}
