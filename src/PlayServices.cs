/*
 * Sets up Google Play Games when the game starts, keeps one copy of this object alive across scene
 * loads, and tries to sign in automatically only if playerStats.playServiceLoginTry is still
 * false. A successful sign-in sets playerStats.playServicesLogin and refreshes the settings text
 * if the settings canvas is open. Other scripts call it to report scores and open the leaderboard
 * screen.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

public class PlayServices : MonoBehaviour
{
    public static PlayServices instance;

    private static Action<bool> onLogged;
    private static Action<bool> onSent;

    public string highscoreID = "YOUR_LEADERBOARD_ID";

    private void Awake()
    {  
        // A copy from a reloaded scene goes, so only one instance sets up the platform.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }
    private void Start()
    {
        PlayGamesClientConfiguration clientConfiguration = new PlayGamesClientConfiguration.Builder().Build();

        // The configuration goes in before Activate, which makes Play Games the Social platform
        // that SignIn and AddScoreToLeaderboard go through.
        PlayGamesPlatform.InitializeInstance(clientConfiguration);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();

        // The flag is set before the sign-in result comes back, so a failed automatic attempt is
        // not repeated when this runs again.
        if(playerStats.playServiceLoginTry==false) { 
            playerStats.playServiceLoginTry = true;
            SignIn();
        }
    }
    public void SignIn()
    {
        Social.localUser.Authenticate(success =>
        {
            if (success)
            {
                playerStats.playServicesLogin = true;
                // GameObject.Find only returns an active object, so the Settings text is refreshed
                // only while that canvas is open.
                if (GameObject.Find("settingsCanvas"))
                {
                    FindObjectOfType<Settings>().updatePlayServicesText();
                }
            }
        });

    }
    public void AddScoreToLeaderboard(string leaderboardID, int score)
    {
        // The result callback is empty, so a failed report is neither retried nor shown.
        Social.ReportScore(score, leaderboardID, success =>
        {
        });
    }
    public void ShowLeaderboardsUI(string leaderboard)
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboard);
    }
}
