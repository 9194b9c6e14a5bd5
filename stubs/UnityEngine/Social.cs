// Stand-in for the Unity engine's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms): a sign-in
// and leaderboard stand-in (no service here). Each thing the service would show or send prints one line.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>The signed-in player.</summary>
    public interface ILocalUser
    {
        /// <summary>Signs in and answers whether it worked.</summary>
        void Authenticate(Action<bool> i_Callback);

        bool authenticated { get; }
    }
}

namespace UnityEngine
{
    /// <summary>Sign-in and leaderboards: signing in always works; scores are reported and answered true.</summary>
    public static class Social
    {
        private static readonly LocalUser m_LocalUser = new LocalUser();

        static Social()
        {
            Host.Resetting += () => m_LocalUser.m_IsAuthenticated = false;
        }

        public static ILocalUser localUser
        {
            get { return m_LocalUser; }
        }

        /// <summary>Reports i_Score to leaderboard i_Board; prints it and answers true.</summary>
        public static void ReportScore(long i_Score, string i_Board, Action<bool> i_Callback)
        {
            Host.Say("[Leaderboard] ReportScore " + i_Score + " " + i_Board);
            i_Callback?.Invoke(true);
        }

        public static void ShowLeaderboardUI()
        {
            Host.Say("[Leaderboard] ShowLeaderboardUI");
        }

        private sealed class LocalUser : ILocalUser
        {
            internal bool m_IsAuthenticated;

            public bool authenticated
            {
                get { return m_IsAuthenticated; }
            }

            public void Authenticate(Action<bool> i_Callback)
            {
                m_IsAuthenticated = true;
                Host.Say("[Social] Signed in");
                i_Callback?.Invoke(true);
            }
        }
    }
}
