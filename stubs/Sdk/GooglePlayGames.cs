// Stand-in for the Google Play Games plug-in (GooglePlayGames), which is not available here: sign-in and scores go
// through UnityEngine.Social's stand-in; showing a leaderboard prints it.
using Sdk;

namespace GooglePlayGames
{
    /// <summary>The Play Games platform (stand-in).</summary>
    public class PlayGamesPlatform
    {
        private static readonly PlayGamesPlatform m_Instance = new PlayGamesPlatform();

        private PlayGamesPlatform()
        {
        }

        /// <summary>The platform.</summary>
        public static PlayGamesPlatform Instance => m_Instance;

        /// <summary>Makes Play Games the social platform; nothing more to do for the stand-in.</summary>
        public static PlayGamesPlatform Activate()
        {
            return m_Instance;
        }

        /// <summary>Shows a leaderboard.</summary>
        public void ShowLeaderboardUI(string i_LeaderboardId)
        {
            ServiceLine.Say("[PlayGames] leaderboard shown: " + i_LeaderboardId);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>Placeholder: the game only names this namespace in a using directive.</summary>
    internal static class NamespacePlaceholder
    {
    }
}
