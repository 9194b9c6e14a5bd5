/*
 * Holds the identifier strings for ten per-level leaderboards, one high-score leaderboard and five
 * achievements. It also maps level numbers to leaderboard identifiers. Keys 1 to 10 in
 * LeaderBoardsDic are level numbers, and the high-score board sits under
 * Constants.HighScoreLevelID, so a single lookup serves both kinds of board.
 */
using System.Collections.Generic;

public static class JumpyLeaderboard
    {
        public const string leaderboard_level1 = "YOUR_LEADERBOARD_LEVEL1_ID";

        public const string leaderboard_level2 = "YOUR_LEADERBOARD_LEVEL2_ID";

        public const string leaderboard_level3 = "YOUR_LEADERBOARD_LEVEL3_ID";

        public const string leaderboard_level4 = "YOUR_LEADERBOARD_LEVEL4_ID";

        public const string leaderboard_level5 = "YOUR_LEADERBOARD_LEVEL5_ID";

        public const string leaderboard_level6 = "YOUR_LEADERBOARD_LEVEL6_ID";

        public const string leaderboard_level7 = "YOUR_LEADERBOARD_LEVEL7_ID";

        public const string leaderboard_level8 = "YOUR_LEADERBOARD_LEVEL8_ID";

        public const string leaderboard_level9 = "YOUR_LEADERBOARD_LEVEL9_ID";

        public const string leaderboard_level10 = "YOUR_LEADERBOARD_LEVEL10_ID";

        public const string leaderboard_highscore = "YOUR_LEADERBOARD_HIGHSCORE_ID";

        /// <summary>
        /// The achievement identifiers are not entered in LeaderBoardsDic.
        /// </summary>
        public const string achievement_achievement1 = "YOUR_ACHIEVEMENT1_ID";

        public const string achievement_achievement2 = "YOUR_ACHIEVEMENT2_ID";

        public const string achievement_achievement3 = "YOUR_ACHIEVEMENT3_ID";

        public const string achievement_achievement4 = "YOUR_ACHIEVEMENT4_ID";

        public const string achievement_achievement5 = "YOUR_ACHIEVEMENT5_ID";

        /// <summary>
        /// Example: LeaderBoardsDic[3] returns leaderboard_level3. A missing key such as 0 makes
        /// the indexer throw KeyNotFoundException, and TryGetValue avoids that. The initializer
        /// calls Add, so if Constants.HighScoreLevelID equals any of 1 to 10, type initialization
        /// fails on the duplicate key. Readonly fixes only the reference, and the entries can still
        /// be changed.
        /// </summary>
        public static readonly Dictionary<int, string> LeaderBoardsDic = new Dictionary<int, string>
        {
            { 1, JumpyLeaderboard.leaderboard_level1 },
            { 2, JumpyLeaderboard.leaderboard_level2 },
            { 3, JumpyLeaderboard.leaderboard_level3 },
            { 4, JumpyLeaderboard.leaderboard_level4 },
            { 5, JumpyLeaderboard.leaderboard_level5 },
            { 6, JumpyLeaderboard.leaderboard_level6 },
            { 7, JumpyLeaderboard.leaderboard_level7 },
            { 8, JumpyLeaderboard.leaderboard_level8 },
            { 9, JumpyLeaderboard.leaderboard_level9 },
            { 10, JumpyLeaderboard.leaderboard_level10 },
            { Constants.HighScoreLevelID, JumpyLeaderboard.leaderboard_highscore }
        };
    }
