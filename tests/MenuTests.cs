/*
 * Exercises the main menu and its panels, then the purchase rules of the menu, power-up and shop
 * scenes, through Host commands. Restart reloads only what was saved, so values that survive it
 * show what the menu wrote through saveManager and PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void Job1_MainMenu()
    {
        playerStats.highScore = 77;
        // Setting highScore before the reward, which saves, makes 77 reappear after Restart. The
        // reward gives 200 gold and 100 of the 150 experience needed, a fill of 0.667.
        Do("Menu.goldAndExp");
        Restart();
        Assert.Equal("200", Text("goldText"));
        Assert.Equal("0", Text("gemText"));
        Assert.Equal("0", Text("missilesText"));
        Assert.Equal("1", Text("LevelText"));
        Assert.Equal("77", Text("highscoreText"));
        Assert.Equal(100f / 150, Obj("playerExpImage").GetComponent<Image>().fillAmount, 3);
        Do("Menu.settingsButton", "Menu.infoButton", "Menu.highscoreButton");
        Assert.True(Shown("settingsCanvas") && Shown("infoCanvas") && Shown("scoresCanvas"));
        // Each case reloads the menu, presses one button and checks the scene reached after one
        // second.
        foreach (var (button, scene) in new[] { ("shopButton", "shop"), ("singleplayerButton", "powerUps"), ("multiplayerButton", "multiplayerLobby"), ("playMultiplayerArenaButton", "multiplayerArena"), ("menuButton", "menu") })
        {
            Load("menu");
            Do("Menu." + button, "wait 1");
            Assert.Equal(scene, Engine.sceneName);
        }
    }

    [Fact]
    public void Job2_MenuMissilePurchase()
    {
        // Three missiles at 50 each take 200 gold down to 50. A fourth is refused at the limit of
        // 3, and neither the count nor the text changes.
        Do("Menu.goldAndExp", "Menu.missileButton", "Menu.missileButton", "Menu.missileButton");
        Assert.Equal(3, playerStats.SPlayerMissiles);
        Assert.Equal(50, playerStats.SPlayerGold);
        Assert.Contains("messageText: YOU CANNOT BRING MORE MISSILES", Do("Menu.missileButton"));
        Assert.Equal(3, playerStats.SPlayerMissiles);
        Assert.Equal("3", Text("missilesText"));
    }

    [Fact]
    public void Job3_MenuReward()
    {
        Do("Menu.goldAndExp");
        Assert.Equal((200, 100, 1), (playerStats.SPlayerGold, playerStats.SPlayerExp, playerStats.SPlayerLevel));
        Do("Menu.goldAndExp");
        // The second reward crosses 150: 100 + 100 - 150 leaves 50 at level 2. Three more give 50
        // + 300 - 300 = 50 at level 3.
        Assert.Equal((400, 50, 2, "2"), (playerStats.SPlayerGold, playerStats.SPlayerExp, playerStats.SPlayerLevel, Text("LevelText")));
        Assert.Equal(300, playerStats.SPlayerExpNeeded);
        Do("Menu.goldAndExp", "Menu.goldAndExp", "Menu.goldAndExp");
        Assert.Equal((50, 3), (playerStats.SPlayerExp, playerStats.SPlayerLevel));
    }

    [Fact]
    public void Job4_ProgressReset()
    {
        Do("Menu.goldAndExp");
        Assert.True(PlayerPrefs.HasKey("saveStats"));
        // Reset removes the saved key, so after Restart the gold starts at 0 and not at the 200
        // earned.
        Do("Menu.resetButton");
        Assert.False(PlayerPrefs.HasKey("saveStats"));
        Restart();
        Assert.Equal("0", Text("goldText"));
    }

    [Fact]
    public void Job6_Settings()
    {
        Do("Menu.settingsButton");
        Assert.False(Shown("infoAndSettingsButtons"));
        Do("Settings.easyModeButton");
        Assert.Equal("ON", Text("easyModeText"));
        Assert.Equal(1, playerStats.easyMode);
        AudioSource music = Obj("GameManager").GetComponent<AudioSource>();
        Do("Settings.soundEffectButton");
        Assert.False(music.isPlaying);
        Assert.Equal("OFF", Text("soundEffectText"));
        Do("Settings.soundEffectButton");
        Assert.True(music.isPlaying);
        Do("Settings.playServicesButton");
        Assert.Equal("OFFLINE", Text("playServicesText"));
        // Play services stay OFFLINE while Social does not answer. Once it answers, the first
        // press logs in and the second logs off.
        Social.serviceAnswers = true;
        Do("Settings.playServicesButton");
        Assert.Equal("ONLINE", Text("playServicesText"));
        Assert.Contains("LOGGED OFF FROM PLAY SERVICES", Do("Settings.playServicesButton"));
        Assert.Equal("OFFLINE", Text("playServicesText"));
        Do("Settings.closeButton");
        Assert.False(Shown("settingsCanvas"));
        Assert.True(Shown("infoAndSettingsButtons"));
        Restart();
        Assert.Equal(1, playerStats.easyMode);
    }

    [Fact]
    public void Job7_ScoresPanel()
    {
        // Opening the scores panel raises highScore to the best map score, 340. The ribbons follow
        // mapCleared.
        playerStats.mapScore = new[] { 120, 340, 0, 0 };
        playerStats.mapCleared = new[] { 1, 0, 0, 0 };
        Do("Menu.highscoreButton");
        Assert.Equal(("120", "340", "0"), (Text("map1ScoreText"), Text("map2ScoreText"), Text("overallHighscoreText")));
        Assert.Equal(340, playerStats.highScore);
        Assert.True(Shown("map1ClearRibbon"));
        Assert.False(Shown("map2ClearRibbon"));
        Assert.Contains("LEADERBOARD YOUR_MAP_2_LEADERBOARD_ID IS NOT AVAILABLE HERE", Do("Scoreboard.map2Button"));
        Assert.Contains("LEADERBOARD YOUR_HIGHSCORE_LEADERBOARD_ID", Do("Scoreboard.highscoreButton"));
        Do("Scoreboard.closeButton");
        Assert.False(Shown("scoresCanvas"));
    }

    [Fact]
    public void Job24_Messages()
    {
        Assert.Contains("messageText: NOT ENOUGHT GOLD", Do("Menu.missileButton"));
        // A second message 0.6 s after the first keeps the canvas up for another 0.6 s, and it
        // closes within a further 0.5 s.
        Do("wait 0.6", "Menu.missileButton", "wait 0.6");
        Assert.True(Shown("canvasMessage"));
        Do("wait 0.5");
        Assert.False(Shown("canvasMessage"));
    }

    [Fact]
    public void MenuLoadsTheSavedProgressBeforeShowingLevelAndPrice()
    {
        playerStats.SPlayerLevel = 5;
        playerStats.missileTypeSelected = 2;
        playerStats.SPlayerGold = 300;
        // Saves level 5, missile type 2 and 300 gold, then changes the values in memory only. Type
        // 0 would cost 50, so a refusal at 300 gold shows that the menu read the saved type before
        // pricing.
        saveManager.instance.saveStats();
        playerStats.SPlayerLevel = 1;
        playerStats.missileTypeSelected = 0;
        Load("menu");
        Assert.Equal("5", Text("LevelText"));
        Assert.Contains("NOT ENOUGHT GOLD", Do("Menu.missileButton"));
    }

    [Fact]
    public void RefusedPurchasesSayWhyAndChangeNothing()
    {
        Assert.Contains("NOT ENOUGHT GOLD", Do("Menu.missileButton"));
        Load("powerUps");
        Assert.Contains("NOT ENOUGHT GOLD", Do("powerUpsPage.powerUp2Button"));
        Load("shop");
        Assert.Contains("NOT ENOUGHT GEMS", Do("Shop.vehicle6Button"));
        Assert.False(Shown("popUpWindowCanvas"));
        // With enough gold, a full stock of 3 missiles and power level 10, each purchase is
        // refused for its limit. The last assertion checks that gold, missiles, the sixth vehicle
        // and the power level are unchanged.
        playerStats.SPlayerGold = 1000;
        playerStats.SPlayerMissiles = 3;
        playerStats.vehiclesStats[0, 0] = 10;
        Load("powerUps");
        Assert.Contains("YOU CAN'T BRING MORE MISSILES", Do("powerUpsPage.missileButton"));
        Assert.Contains("POWER LEVEL MAX", Do("powerUpsPage.powerUp1Button"));
        Assert.Equal((1000, 3, 0, 10), (playerStats.SPlayerGold, playerStats.SPlayerMissiles, playerStats.vehicle6Owned, playerStats.vehiclesStats[0, 0]));
    }
}
