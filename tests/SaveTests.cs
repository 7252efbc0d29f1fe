/*
 * Tests that player progress survives a save and Restart, that the high score follows the best map
 * score and is only reported once signed in, that the two outline effects put coloured offset
 * copies of a mesh beneath it, and that the file save manager writes and reads its JSON. Each test
 * sets playerStats fields or builds objects directly, drives game code, then asserts on the same
 * fields, on label text or on Debug.messages.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void Job5_SavedProgress()
    {
        playerStats.SPlayerGold = 1234;
        playerStats.SPlayerGems = 56;
        playerStats.SPlayerLevel = 7;
        playerStats.SPlayerExp = 89;
        playerStats.SPlayerExpNeeded = 2200;
        playerStats.SPlayerMissiles = 4;
        // Only single cells of the multi-dimensional arrays are set, so the reload must restore
        // individual indices and not just whole arrays.
        playerStats.missilesAmount[2, 1] = 3;
        playerStats.missilesAmountStorage = new[] { 1, 2, 3 };
        playerStats.missileTypeSelected = 1;
        playerStats.vehicleNumber = 2;
        playerStats.BackgroundChoice = 1;
        playerStats.vehiclesStats[3, 2] = 9;
        playerStats.hiddenPowerOnVehicle[4] = 1;
        playerStats.vehicle3Owned = playerStats.background2Owned = 1;
        playerStats.highScore = 500;
        playerStats.mapScore[1] = 400;
        playerStats.mapCleared[2] = 1;
        playerStats.easyMode = playerStats.soundEffect = 1;
        playerStats.playServicesLogin = true;
        // saveStats must run before Restart; every assertion below passes only if the values come
        // back from what was saved.
        saveManager.instance.saveStats();
        Restart();
        Assert.Equal((1234, 56, 7, 89, 2200, 4), (playerStats.SPlayerGold, playerStats.SPlayerGems, playerStats.SPlayerLevel, playerStats.SPlayerExp, playerStats.SPlayerExpNeeded, playerStats.SPlayerMissiles));
        Assert.Equal((3, 1, 2, 1, 9, 1), (playerStats.missilesAmount[2, 1], playerStats.missileTypeSelected, playerStats.vehicleNumber, playerStats.BackgroundChoice, playerStats.vehiclesStats[3, 2], playerStats.hiddenPowerOnVehicle[4]));
        // vehicle4Owned is never set, so expecting 0 checks that the owned flags of neighbouring
        // vehicles stay separate.
        Assert.Equal((1, 1, 0, 500, 400, 1), (playerStats.vehicle3Owned, playerStats.background2Owned, playerStats.vehicle4Owned, playerStats.highScore, playerStats.mapScore[1], playerStats.mapCleared[2]));
        Assert.Equal((1, 1, true), (playerStats.easyMode, playerStats.soundEffect, playerStats.playServicesLogin));
        Assert.Equal(new[] { 1, 2, 3 }, playerStats.missilesAmountStorage);
        // The gold label must show the restored amount, so refreshing the UI after loading is part
        // of what is checked.
        Assert.Equal("1234", Text("goldText"));
    }

    [Fact]
    public void HighScoreTakesTheBestMapScoreAndIsReportedOnlyWhenSignedIn()
    {
        GameManager manager = Find<GameManager>();
        // 300 beats both map scores (100 and 250), so updateHighscore must leave it at 300 rather
        // than lower it to the best map score.
        playerStats.highScore = 300;
        playerStats.mapScore = new[] { 100, 250, 0, 0 };
        manager.updateHighscore();
        Assert.Equal(300, playerStats.highScore);
        // Map index 3 now holds 900, the best map score, so saving is expected to raise highScore
        // to 900.
        playerStats.mapScore[3] = 900;
        manager.saveHighscore();
        manager.saveMapsScores();
        Assert.Equal(900, playerStats.highScore);
        // While playServicesLogin is false no SCORE line may appear at all, so reporting is
        // skipped rather than attempted and refused.
        Assert.DoesNotContain(Debug.messages, m => m.StartsWith("SCORE"));
        playerStats.playServicesLogin = true;
        manager.saveHighscore();
        manager.saveMapsScores();
        // Once logged in, the same two calls attempt a report for the overall board and for map
        // 4's board, each logged as not reported.
        Assert.Contains("SCORE 900 FOR YOUR_LEADERBOARD_ID NOT REPORTED: NOT SIGNED IN", Debug.messages);
        Assert.Contains("SCORE 900 FOR YOUR_MAP_4_LEADERBOARD_ID NOT REPORTED: NOT SIGNED IN", Debug.messages);
    }

    [Fact]
    public void Job25_OutlineEffects()
    {
        // One white triangle; its three vertices must come out last and unchanged.
        List<UIVertex> triangle = new[] { (0f, 0f), (1f, 0f), (0f, 1f) }.Select(p => new UIVertex { position = new Vector3(p.Item1, p.Item2), color = Color.white }).ToList();
        // Outline8 is expected to add 8 copies of the mesh and CircleOutline 10.
        foreach (var (effect, copies) in new (ModifiedShadow, int)[] { (Label().AddComponent<Outline8>(), 8), (Label().AddComponent<CircleOutline>(), 10) })
        {
            VertexHelper mesh = new VertexHelper();
            mesh.AddUIVertexTriangleStream(triangle);
            effect.ModifyMesh(mesh);
            List<UIVertex> vertices = new List<UIVertex>();
            mesh.GetUIVertexStream(vertices);
            // For Outline8 this is 3 * (8 + 1) = 27 vertices: 24 for the copies plus the original
            // 3.
            Assert.Equal(3 * (copies + 1), vertices.Count);
            // The original comes after the copies, so it is drawn on top of them.
            Assert.Equal(triangle, vertices.Skip(3 * copies));
            Assert.All(vertices.Take(3 * copies), v => Assert.Equal(effect.effectColor, v.color));
            // Takes the first vertex of each copied triangle and its offset from the original
            // first vertex; all offsets must differ, so no two copies land in the same place.
            Assert.Equal(copies, vertices.Take(3 * copies).Select(v => (v.position - triangle[0].position).ToString()).Where((o, i) => i % 3 == 0).Distinct().Count());
        }
    }

    static GameObject Label()
    {
        GameObject label = new GameObject("label");
        label.AddComponent<Text>();
        return label;
    }

    [Fact]
    public void Job26_GameSaveManagerFileSave()
    {
        GameSaveManager save = new GameObject("save").AddComponent<GameSaveManager>();
        save.saveGame();
        Assert.True(save.IsSaveFile());
        // The save is expected under persistentDataPath in game_save/player_data/player_save.
        string file = Path.Combine(Application.persistentDataPath, "game_save", "player_data", "player_save");
        // A fresh save writes the default value 50.
        Assert.Equal("{\"jakasLiczba\":50}", File.ReadAllText(file));
        // Overwriting the file with 7 and clearing the log checks that loadGame reads the disk: it
        // logs the value before loading (50), a completion line, then the loaded 7, in that order.
        File.WriteAllText(file, "{\"jakasLiczba\":7}");
        Debug.messages.Clear();
        save.loadGame();
        Assert.Equal(new[] { "PRZED : 50", "LOAD GAME DONE", "PO : 7" }, Debug.messages);
    }
}
