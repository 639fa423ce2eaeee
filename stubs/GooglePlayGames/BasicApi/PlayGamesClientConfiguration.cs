// Replaces the Google Play Games plugin's PlayGamesClientConfiguration; plain stand-in for the service (the server is not rebuilt).
namespace GooglePlayGames.BasicApi
{
    /// <summary>The client configuration; the stand-in needs none of its options.</summary>
    public struct PlayGamesClientConfiguration
    {
        public static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();

        private PlayGamesClientConfiguration(Builder builder)
        {
        }

        public class Builder
        {
            public Builder()
            {
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration(this);
            }
        }
    }
}
