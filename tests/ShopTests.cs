/*
 * Scene-level tests for the shop and power-ups pages: buying and switching vehicles and maps,
 * missile purchases and type swaps, gem purchases through the store, tab navigation, hold-to-view
 * info panels, stat upgrades, the play button's power point check against each map's cap, and the
 * hidden power unlock. Each test seeds playerStats, loads a scene, presses buttons through Do, and
 * asserts on playerStats, on label text, on which objects are shown, or on Engine.sceneName.
 * Messages are checked by searching Do's result with Assert.Contains, and a "wait 1" step lets a
 * scene change finish before the scene name is read.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    [Fact]
    public void Job8_ShopVehicles()
    {
        playerStats.SPlayerGold = 6000;
        Load("shop");
        Do("Shop.vehicle2Button");
        Assert.Contains("5000</color></size> COINS ON \n<size=25><color=#ffd433>SKYDROM", Text("popUpText"));
        Assert.Contains("VEHICLE NUMBER 2 BOUGHT!", Do("Shop.answerYes"));
        // 6000 gold minus the 5000 price leaves 1000; vehicleNumber is zero-based, so buying
        // vehicle 2 selects index 1.
        Assert.Equal((1000, 1, 1), (playerStats.SPlayerGold, playerStats.vehicle2Owned, playerStats.vehicleNumber));
        // Once owned, the selection marker moves to vehicle 2 and its price label is hidden.
        Assert.True(Shown("selectedVehicle2") && !Shown("selectedVehicle1") && !Shown("vehicle2PriceText"));
        // Pressing an owned vehicle's button switches to it instead of opening a purchase.
        Assert.Contains("VEHICLE NUMBER 1 SWITCHED", Do("Shop.vehicle1Button"));
        Assert.Equal(0, playerStats.vehicleNumber);
        // The remaining 1000 gold does not cover vehicle 3, so nothing is bought.
        Assert.Contains("NOT ENOUGHT GOLD", Do("Shop.vehicle3Button"));
        playerStats.SPlayerGems = 10;
        // Vehicle 6 is priced in gems: spending all 10 leaves 0 and selects index 5.
        Do("Shop.vehicle6Button");
        Assert.Contains("10</color></size> GEMS ON", Text("popUpText"));
        Do("Shop.answerYes");
        Assert.Equal((0, 1, 5), (playerStats.SPlayerGems, playerStats.vehicle6Owned, playerStats.vehicleNumber));
    }

    [Fact]
    public void Job9_ShopMaps()
    {
        playerStats.SPlayerLevel = 10;
        playerStats.SPlayerGold = 5000;
        Load("shop");
        // At level 10, map 2's level requirement is hidden and map 3's is shown, and pressing map
        // 3 names the required level 15.
        Assert.True(!Shown("map2LevelRequirement") && Shown("map3LevelRequirement"));
        Assert.Contains("YOU NEED 15 LVL TO UNLOCK", Do("Shop.background3Button"));
        Do("Shop.background2Button");
        Assert.Contains("MAP 2", Text("popUpText"));
        Assert.Contains("MAP NUMBER 2 BOUGHT!", Do("Shop.answerYes"));
        // 5000 gold exactly covers map 2, leaving 0, and the zero-based backgroundChoice becomes
        // 1.
        Assert.Equal((0, 1, 1), (playerStats.SPlayerGold, playerStats.background2Owned, playerStats.backgroundChoice));
        Do("Shop.background1Button");
        Assert.Equal(0, playerStats.backgroundChoice);
        Assert.True(Shown("selectedBackground1") && !Shown("selectedBackground2"));
    }

    [Fact]
    public void Job10_ShopMissiles()
    {
        playerStats.vehicleNumber = 2;
        playerStats.vehicle3Owned = 1;
        playerStats.SPlayerMissiles = 6;
        playerStats.SPlayerGold = 1000;
        playerStats.missilesAmountStorage = new[] { 1, 0, 0 };
        Load("shop");
        Do("Shop.buyMissileType1Button");
        // With vehicle index 2 active, the press moves one stored type-1 missile into the vehicle
        // (6 to 7, storage 1 to 0) without spending gold.
        Assert.Equal((7, 0, 1000), (playerStats.SPlayerMissiles, playerStats.missilesAmountStorage[0], playerStats.SPlayerGold));
        Do("Shop.vehicle1Button");
        // The newly selected vehicle holds only 3, so the surplus 4 go back to storage (0 to 4).
        Assert.Equal((3, 4), (playerStats.SPlayerMissiles, playerStats.missilesAmountStorage[0]));
        Do("Shop.buyMissileType1Button");
        // With the vehicle full, a type-1 missile is bought into storage for 50 gold (1000 to
        // 950).
        Assert.Equal((3, 5, 950), (playerStats.SPlayerMissiles, playerStats.missilesAmountStorage[0], playerStats.SPlayerGold));
        Do("Shop.buyMissileType2Button");
        // Type 2 costs 200 (950 to 750) and selects type index 1; the 3 type-1 missiles return to
        // storage (5 to 8) and the vehicle holds 1 of the new type.
        Assert.Equal((1, 1, 8, 750), (playerStats.missileTypeSelected, playerStats.SPlayerMissiles, playerStats.missilesAmountStorage[0], playerStats.SPlayerGold));
        Assert.Equal(("GOT: 8", "1"), (Text("missile1Text"), Text("currentMissilesText")));
    }

    [Fact]
    public void Job11_ShopGems()
    {
        Load("shop");
        // Before UnityPurchasing.storePays is set the purchase fails with PaymentDeclined and
        // grants no gems.
        Assert.Contains("PURCHASE FAILED: PaymentDeclined", Do("Shop.gem1Button"));
        Assert.Equal(0, playerStats.SPlayerGems);
        UnityPurchasing.storePays = true;
        Do("Shop.gem1Button");
        Assert.Equal(10, playerStats.SPlayerGems);
        Do("Shop.gem2Button");
        // gem1 granted 10, so gem2 adds 30 to reach the label's 40.
        Assert.Equal("40", Text("gemText"));
        Do("Shop.gem3Button");
        // gem3 spends 10 gems (40 to 30) for 50000 gold.
        Assert.Equal((30, 50000), (playerStats.SPlayerGems, playerStats.SPlayerGold));
        playerStats.SPlayerGems = 5;
        // With only 5 gems, gem3 is refused.
        Assert.Contains("NOT ENOUGHT GEMS", Do("Shop.gem3Button"));
        Restart();
        // After Restart gems read 30, the last saved value, so the direct assignment of 5 never
        // reached the save.
        Assert.Equal(30, playerStats.SPlayerGems);
    }

    [Fact]
    public void Job12_ShopTabsReturnAndGo()
    {
        Load("shop");
        Assert.True(Shown("panel1") && !Shown("panelsButtons1"));
        Do("Shop.missilesPanelButton");
        // Switching tabs swaps which panel is shown and which tab button is hidden, so the active
        // tab's own button is never shown.
        Assert.True(Shown("panel3") && !Shown("panel1") && Shown("panelsButtons1") && !Shown("panelsButtons3"));
        Do("Shop.returnButton", "wait 1");
        Assert.Equal("menu", Engine.sceneName);
        Load("shop");
        Do("Shop.goButton", "wait 1");
        Assert.Equal("powerUps", Engine.sceneName);
    }

    [Fact]
    public void Job13_HoldToViewInfo()
    {
        playerStats.vehiclesStats[4, 0] = 2;
        playerStats.vehiclesStats[4, 1] = 1;
        Load("shop");
        Do("press vehicle5Info");
        // The info panel shows values derived from vehicle index 4's upgraded stats set above.
        Assert.Equal(("Falcon", "337", "1230", "4.02", "250"), (Text("titleInfo"), Text("powerInfo"), Text("healthInfo"), Text("speedInfo"), Text("powerPointsMaxInfo")));
        Do("release vehicle5Info");
        Assert.False(Shown("infoCanvas"));
        Do("press map2Info");
        // Map info uses capitalised object names; titleInfo reads null here because the vehicle
        // info canvas was hidden on release.
        Assert.Equal(("MAP 2", "140", "x2", "x1.5", null), (Text("TitleInfo"), Text("PowerPointsInfo"), Text("DifficultyInfo"), Text("GoldInfo"), Text("titleInfo")));
        Load("powerUps");
        Do("press powerPanelInfo");
        Assert.True(Shown("powerPanel"));
        Do("release powerPanelInfo");
        Assert.False(Shown("powerPanel"));
    }

    [Fact]
    public void Job14_Upgrades()
    {
        playerStats.SPlayerGold = 1000;
        Load("powerUps");
        Assert.StartsWith("TIP:", Text("tipsPanelText"));
        Assert.Equal("100", Text("pow1Price"));
        Do("powerUpsPage.powerUp1Button");
        // Upgrade 1 costs 100, moves the level to 1 of 10, raises the next price to 200 and
        // updates the attack and power point labels.
        Assert.Equal(("1 / 10", "200", "ATK: 22", "POWER POINTS: 11"), (Text("power1level"), Text("pow1Price"), Text("atkPowerText"), Text("powerPointsText")));
        Do("powerUpsPage.missileButton");
        // 1000 - 100 - 50 = 850, so one missile costs 50 here.
        Assert.Equal((850, 1), (playerStats.SPlayerGold, playerStats.SPlayerMissiles));
        Do("powerUpsPage.backButton", "wait 1");
        Assert.Equal("menu", Engine.sceneName);
        playerStats.vehicleNumber = 2;
        Load("powerUps");
        // Before any upgrade on vehicle index 2 the price already reads 200, so prices depend on
        // the selected vehicle.
        Assert.Equal("200", Text("pow1Price"));
        Do("powerUpsPage.shopButton", "wait 1");
        Assert.Equal("shop", Engine.sceneName);
    }

    [Fact]
    public void Job15_Play()
    {
        playerStats.vehicleNumber = 5;
        playerStats.vehiclesStats[5, 0] = 6;
        Load("powerUps");
        // Level 6 in one stat of vehicle index 5 exceeds map 0's cap, so play shows the warning
        // and the scene stays on powerUps.
        Assert.Contains("POWER POINTS MAP LIMIT, CHANGE VEHICLE!", Do("powerUpsPage.playButton"));
        Do("wait 1");
        Assert.Equal("powerUps", Engine.sceneName);
        // Map index 2 has a higher cap, so the same vehicle may now play.
        playerStats.BackgroundChoice = 2;
        Do("powerUpsPage.playButton", "wait 1");
        Assert.Equal("game", Engine.sceneName);
    }

    [Fact]
    public void PopUpBuysOnlyOnYesWithTheFundsStillThere()
    {
        playerStats.SPlayerGold = 5000;
        Load("shop");
        // No closes the popup, so the Yes after it buys nothing.
        Do("Shop.vehicle2Button", "Shop.answerNo", "Shop.answerYes");
        Assert.False(Shown("popUpWindowCanvas"));
        Assert.Equal((0, 5000), (playerStats.vehicle2Owned, playerStats.SPlayerGold));
        Do("Shop.vehicle2Button");
        playerStats.SPlayerGold = 4000;
        // Gold dropped below the price after the popup opened; Yes leaves it open and buys
        // nothing, so funds are checked again at confirmation.
        Do("Shop.answerYes");
        Assert.True(Shown("popUpWindowCanvas"));
        Assert.Equal((0, 4000), (playerStats.vehicle2Owned, playerStats.SPlayerGold));
        playerStats.SPlayerGold = 5000;
        // With 5000 restored the first Yes buys and closes the popup and the second has no effect,
        // so gold ends at 0, not below.
        Do("Shop.answerYes", "Shop.answerYes");
        Assert.Equal((1, 0), (playerStats.vehicle2Owned, playerStats.SPlayerGold));
    }

    [Fact]
    public void MissileTypeSwapsKeepTheCount()
    {
        playerStats.SPlayerMissiles = 3;
        playerStats.missilesAmountStorage = new[] { 0, 2, 0 };
        Load("shop");
        Do("Shop.buyMissileType2Button");
        Assert.Equal((1, 1), (playerStats.missileTypeSelected, playerStats.SPlayerMissiles));
        // Selecting type 2 sends the 3 type-1 missiles to slot 0 (0 to 3) and loads one type-2
        // from slot 1 (2 to 1).
        Assert.Equal(new[] { 3, 1, 0 }, playerStats.missilesAmountStorage);
        Do("Shop.buyMissileType1Button");
        Assert.Equal((0, 1), (playerStats.missileTypeSelected, playerStats.SPlayerMissiles));
        // Swapping back returns that missile to slot 1 and loads one from slot 0 (3 to 2); the
        // total of 5 missiles is kept.
        Assert.Equal(new[] { 2, 2, 0 }, playerStats.missilesAmountStorage);
    }

    [Fact]
    public void PowerPointsAgainstEachMapsCap()
    {
        // Each case is map index, total upgrade levels, whether play proceeds, and the power
        // points label colour: map 0 allows 5 (yellow at the limit), map 1 allows 20, and map 2
        // still shows green at 21.
        foreach (var (map, levels, plays, colour) in new[] { (0, 0, true, "#28F183"), (0, 5, true, "#D9C146"), (0, 6, false, "#D94646"), (1, 20, true, "#D9C146"), (1, 21, false, "#D94646"), (2, 21, true, "#28F183") })
        {
            // Restart gives each case fresh stats, so levels from the previous case do not carry
            // over.
            Restart();
            playerStats.vehicleNumber = 5;
            playerStats.BackgroundChoice = map;
            // Fills the four stats in order, up to ten levels each: 21 levels become 10, 10, 1 and
            // 0.
            for (int i = 0; i < 4; i++) playerStats.vehiclesStats[5, i] = System.Math.Clamp(levels - 10 * i, 0, 10);
            Load("powerUps");
            Assert.Equal(colour, Obj("powerPointsText").GetComponent<Text>().color.ToString());
            Do("powerUpsPage.playButton", "wait 1");
            Assert.Equal(plays ? "game" : "powerUps", Engine.sceneName);
        }
    }

    [Fact]
    public void HiddenPowerOnlyOnceAllFourStatsAreAt10()
    {
        for (int i = 0; i < 3; i++) playerStats.vehiclesStats[0, i] = 10;
        // Three stats at 10 and the fourth at 9, so the hidden power button stays hidden until
        // powerUp4 raises it to 10.
        playerStats.vehiclesStats[0, 3] = 9;
        playerStats.SPlayerGold = 30000;
        Load("powerUps");
        Assert.False(Shown("hiddenPowerButton"));
        Do("powerUpsPage.powerUp4Button");
        Assert.True(Shown("hiddenPowerButton"));
        Assert.Equal("10000", Text("hiddenPowerPriceText"));
        Assert.Contains("HIDDEN POWERS UNLOCKED", Do("powerUpsPage.usingHiddenPowerButton"));
        // 30000 minus the fourth upgrade minus the 10000 unlock leaves 17500, so that upgrade cost
        // 2500.
        Assert.Equal((1, 17500), (playerStats.hiddenPowerOnVehicle[0], playerStats.SPlayerGold));
        Assert.True(!Shown("hiddenPowerButton") && Shown("hiddenPowerUnlocked"));
        // A second press only reports that the power is already unlocked.
        Assert.Contains("ALREADY UNLOCKED!", Do("powerUpsPage.usingHiddenPowerButton"));
    }
}
