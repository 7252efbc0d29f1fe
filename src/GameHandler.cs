/*
 * Copies the progress values from the static fields of playerStats into a new saveState,
 * serializes it to one string under the PlayerPrefs key "saveStats", and load reads that string
 * back into the same fields in the same order. The two-dimensional tables are flattened to plain
 * int arrays for saving. The owned flags of the six vehicles and four maps are packed into arrays.
 */
using System;
using UnityEngine;

/// <summary>
/// Keeps the progress held in playerStats in PlayerPrefs under "saveStats", as the XML of a
/// saveState, and puts it back.
/// </summary>
public class GameHandler : MonoBehaviour
{
    public void save()
    {
        saveState state = new saveState();
        state.gold = playerStats.SPlayerGold;
        state.gems = playerStats.SPlayerGems;
        state.level = playerStats.SPlayerLevel;
        state.exp = playerStats.SPlayerExp;
        state.expNeeded = playerStats.SPlayerExpNeeded;
        state.missiles = playerStats.SPlayerMissiles;
        // flat lays the table out row by row: in a table with three columns, entry [1,2] goes to
        // index 1 * 3 + 2 = 5.
        state.missilesAmount = flat(playerStats.missilesAmount);
        state.missilesAmountStorage = playerStats.missilesAmountStorage;
        state.missileType = playerStats.missileTypeSelected;
        state.vehicle = playerStats.vehicleNumber;
        state.map = playerStats.BackgroundChoice;
        state.vehiclesStats = flat(playerStats.vehiclesStats);
        state.hiddenPowerOnVehicle = playerStats.hiddenPowerOnVehicle;
        state.vehiclesOwned = new int[] { playerStats.vehicle1Owned, playerStats.vehicle2Owned, playerStats.vehicle3Owned, playerStats.vehicle4Owned, playerStats.vehicle5Owned, playerStats.vehicle6Owned };
        state.mapsOwned = new int[] { playerStats.background1Owned, playerStats.background2Owned, playerStats.background3Owned, playerStats.background4Owned };
        state.highScore = playerStats.highScore;
        state.mapScore = playerStats.mapScore;
        state.mapCleared = playerStats.mapCleared;
        state.easyMode = playerStats.easyMode;
        state.soundEffect = playerStats.soundEffect;
        state.playServicesLogin = playerStats.playServicesLogin;
        PlayerPrefs.SetString("saveStats", state.Serialize());
    }

    public void load()
    {
        // Assumes the key holds a save written by save; the owned arrays must then have at least
        // six and four entries, or the indexing below throws.
        saveState state = PlayerPrefs.GetString("saveStats").Deserialize<saveState>();
        playerStats.SPlayerGold = state.gold;
        playerStats.SPlayerGems = state.gems;
        playerStats.SPlayerLevel = state.level;
        playerStats.SPlayerExp = state.exp;
        playerStats.SPlayerExpNeeded = state.expNeeded;
        playerStats.SPlayerMissiles = state.missiles;
        // unflat writes into the tables playerStats already has, so their dimensions stay as they
        // were and only their contents change.
        unflat(state.missilesAmount, playerStats.missilesAmount);
        playerStats.missilesAmountStorage = state.missilesAmountStorage;
        playerStats.missileTypeSelected = state.missileType;
        playerStats.vehicleNumber = state.vehicle;
        playerStats.BackgroundChoice = state.map;
        unflat(state.vehiclesStats, playerStats.vehiclesStats);
        playerStats.hiddenPowerOnVehicle = state.hiddenPowerOnVehicle;
        playerStats.vehicle1Owned = state.vehiclesOwned[0];
        playerStats.vehicle2Owned = state.vehiclesOwned[1];
        playerStats.vehicle3Owned = state.vehiclesOwned[2];
        playerStats.vehicle4Owned = state.vehiclesOwned[3];
        playerStats.vehicle5Owned = state.vehiclesOwned[4];
        playerStats.vehicle6Owned = state.vehiclesOwned[5];
        playerStats.background1Owned = state.mapsOwned[0];
        playerStats.background2Owned = state.mapsOwned[1];
        playerStats.background3Owned = state.mapsOwned[2];
        playerStats.background4Owned = state.mapsOwned[3];
        playerStats.highScore = state.highScore;
        playerStats.mapScore = state.mapScore;
        playerStats.mapCleared = state.mapCleared;
        playerStats.easyMode = state.easyMode;
        playerStats.soundEffect = state.soundEffect;
        playerStats.playServicesLogin = state.playServicesLogin;
    }

    /// <summary>
    /// table.Length counts every element, not rows: a 6 by 3 table gives 18 ints.
    /// </summary>
    static int[] flat(int[,] table)
    {
        int[] values = new int[table.Length];
        // Buffer.BlockCopy counts in bytes, hence the element count times sizeof(int).
        Buffer.BlockCopy(table, 0, values, 0, values.Length * sizeof(int));
        return values;
    }

    static void unflat(int[] values, int[,] table)
    {
        // A shorter array leaves the table's remaining entries unchanged; one longer than the
        // table makes BlockCopy throw.
        Buffer.BlockCopy(values, 0, table, 0, values.Length * sizeof(int));
    }
}
