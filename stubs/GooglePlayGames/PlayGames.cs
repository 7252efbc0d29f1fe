// Stand-in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi) and UnityEngine's
// Social: no sign-in service exists here, so Authenticate and ReportScore answer false and the
// leaderboard UI logs that it isn't available. Only a test's own call may make sign-in answer true.
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled { get; set; }
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { }
        public static void Activate() { }
        public void SignOut() => UnityEngine.Social.localUser.authenticated = false;
        public void ShowLeaderboardUI(string leaderboardId) => UnityEngine.Debug.Log("LEADERBOARD " + leaderboardId + " IS NOT AVAILABLE HERE");
    }
}

namespace UnityEngine
{
    public class LocalUser
    {
        public bool authenticated { get; internal set; }
        public void Authenticate(Action<bool> callback)
        {
            authenticated = Social.serviceAnswers;
            callback(authenticated);
        }
    }

    public static class Social
    {
        /// <summary>Belongs to the stand-in: false, unless a test's own call sets it.</summary>
        public static bool serviceAnswers { get; set; }
        public static LocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("SCORE " + score + " FOR " + board + (localUser.authenticated ? " REPORTED" : " NOT REPORTED: NOT SIGNED IN"));
            callback(localUser.authenticated);
        }
    }
}
