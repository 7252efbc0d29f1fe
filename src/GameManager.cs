using UnityEngine;

/// <summary>
/// Persistent manager on the "GameManager" object: the shared icons, the upgrade factors of each
/// vehicle, and the high score with its leaderboards.
/// </summary>
public class GameManager : MonoBehaviour
{
    // One icon per missile type, per vehicle and per map, in the order of their indexes.
    public Sprite[] missileTypeIconArray;
    public Sprite[] playerVehicleSprite;
    public Sprite[] selectedMapSprite;

    // One leaderboard per map, the ids that Scoreboard opens.
    string[] mapLeaderboardIDs = new string[] { "YOUR_MAP_1_LEADERBOARD_ID", "YOUR_MAP_2_LEADERBOARD_ID", "YOUR_MAP_3_LEADERBOARD_ID", "YOUR_MAP_4_LEADERBOARD_ID" };

    /// <summary>
    /// Bigger vehicles gain more per attack level, in the pairs that powerUpsPage prices them:
    /// vehicles 0-1 count x1, 2-3 x2, 4-5 x3.
    /// </summary>
    public int duplierAtkInfo(int vehicleNumber)
    {
        return vehicleNumber / 2 + 1;
    }

    /// <summary>
    /// The same pairs for the HP levels.
    /// </summary>
    public int duplierHPInfo(int vehicleNumber)
    {
        return vehicleNumber / 2 + 1;
    }

    public int duplierAtk()
    {
        return duplierAtkInfo(playerStats.vehicleNumber);
    }

    public int duplierHP()
    {
        return duplierHPInfo(playerStats.vehicleNumber);
    }

    /// <summary>
    /// Raises the high score to the best map score and reports it when signed in.
    /// </summary>
    public void saveHighscore()
    {
        updateHighscore();
        if (playerStats.playServicesLogin)
        {
            PlayServices.instance.AddScoreToLeaderboard(PlayServices.instance.highscoreID, playerStats.highScore);
        }
    }

    public void saveMapsScores()
    {
        if (playerStats.playServicesLogin)
        {
            for (int i = 0; i < mapLeaderboardIDs.Length; i++)
            {
                PlayServices.instance.AddScoreToLeaderboard(mapLeaderboardIDs[i], playerStats.mapScore[i]);
            }
        }
    }

    /// <summary>
    /// The high score never falls: it only takes a better map score.
    /// </summary>
    public void updateHighscore()
    {
        for (int i = 0; i < playerStats.mapScore.Length; i++)
        {
            if (playerStats.mapScore[i] > playerStats.highScore)
            {
                playerStats.highScore = playerStats.mapScore[i];
            }
        }
    }

    public void ShowLeaderboard(string id)
    {
        PlayServices.instance.ShowLeaderboardsUI(id);
    }
}
