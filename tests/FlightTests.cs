/*
 * Plays the single-player game scene through Host commands: flying, crashing, shooting, enemies,
 * the boss meter, death and high scores. Values set in playerStats before Load or
 * SceneManager.LoadScene decide the vehicle, map and stock that the scene starts with. Health and
 * Private read a fill amount and a private float field so that the checks can see values the
 * screen does not show.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FlightTests : GameTest
{
    static float Health() => Obj("healthBar").GetComponent<Image>().fillAmount;
    /// <summary>
    /// Reads a private instance field by reflection. A missing field, or one that is not a float,
    /// throws.
    /// </summary>
    static float Private(object script, string field) => (float)script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script);

    [Fact]
    public void Job16_Flight()
    {
        Load("game");
        Transform player = Obj("Player").transform;
        Do("wait 1");
        // With no input, the player drifts forward 5 to 10 units in one second, and the camera
        // leads it by about 5.
        Assert.InRange(player.position.x, 5, 10);
        Assert.InRange(Obj("Main Camera").transform.position.x - player.position.x, 4.5f, 5.5f);
        Assert.Equal(((int)player.position.x).ToString(), Text("distanceText"));
        Do("axis 1", "wait 1.5");
        // Holding up for 1.5 s climbs above y 2.5, which shows the alert and costs health. Going
        // down again hides it.
        Assert.True(player.position.y > 2.5f && Shown("alert") && Health() < 1);
        Do("axis -1", "wait 1");
        Assert.False(Shown("alert"));
        Do("wait 4");
        Assert.True(Shown("deathCanvas") && Obj("Player") == null);
        Load("game");
        // Holding up for 3.5 s in a fresh game kills the player outright.
        Do("axis 1", "wait 3.5");
        Assert.True(Shown("deathCanvas") && Obj("Player") == null);
        Load("game");
        Do("axis 0");
        // Placing the player at x 998 starts round 2 within half a second. The player returns to x
        // 0–5, but the distance keeps counting past 998.
        Obj("Player").transform.position = new Vector3(998, 0);
        Assert.Contains("messageText: ROUND: 2", Do("wait 0.5"));
        Assert.InRange(Obj("Player").transform.position.x, 0, 5);
        Assert.True(int.Parse(Text("distanceText")) > 998);
    }

    [Fact]
    public void Job17_Shooting()
    {
        playerStats.SPlayerMissiles = 2;
        Load("game");
        Image gauge = Obj("bulletFillImage").GetComponent<Image>();
        // Two shots in a row fire only one bullet. The gauge fills partway and empties again
        // within 0.4 s.
        Do("bulletsStooting.bulletShoot", "bulletsStooting.bulletShoot");
        Assert.Equal(1, Moving("Bullet"));
        Assert.InRange(gauge.fillAmount, 0.5f, 0.99f);
        Do("wait 0.4");
        Assert.Equal(0, gauge.fillAmount);
        Do("bulletsStooting.missileShoot");
        Assert.Equal(("1", 1, 1), (Text("missilesText"), playerStats.SPlayerMissiles, Moving("Missile")));
        // The second shot uses the last missile. The third finds none, and by then the earlier
        // missiles have stopped, so nothing moves.
        Do("wait 2.2", "bulletsStooting.missileShoot", "wait 2.2", "bulletsStooting.missileShoot");
        Assert.Equal(("0", 0), (Text("missilesText"), Moving("Missile")));
    }

    [Fact]
    public void BulletsPerVehicleAndHiddenPower()
    {
        // Bullets per shot: vehicle 2 fires 2, vehicle 5 fires 3, and vehicle 5 with its hidden
        // power fires 4. Restart clears the previous case's statics.
        foreach (var (vehicle, hidden, bullets) in new[] { (2, 0, 2), (5, 0, 3), (5, 1, 4) })
        {
            Restart();
            playerStats.vehicleNumber = vehicle;
            playerStats.hiddenPowerOnVehicle[vehicle] = hidden;
            Load("game");
            Do("bulletsStooting.bulletShoot");
            Assert.Equal(bullets, Moving("Bullet"));
        }
    }

    [Fact]
    public void Job18_Enemies()
    {
        // At 145 experience, the rewards from these kills raise the level to 2, after which 300
        // experience is needed.
        playerStats.SPlayerExp = 145;
        Load("game");
        Enemy first = Find<Enemy>();
        Do("wait 5");
        Assert.True(first == null && Health() < 1);
        Enemy second = Find<Enemy>();
        for (int i = 0; i < 12; i++) Do("bulletsStooting.bulletShoot", "wait 0.3");
        Assert.Equal(1, second.enemyDead);
        Assert.True(int.Parse(Text("goldText")) >= 7 + 5);
        Assert.Equal("2", Text("levelText"));
        Do("Kamera.returnButton");
        Assert.Equal((2, 300), (playerStats.SPlayerLevel, playerStats.SPlayerExpNeeded));

        Load("game");
        Player player = Find<Player>();
        enemyScout scout = Find<enemyScout>();
        player.flyingSpeed = 0;
        player.transform.position = new Vector3(23, 3);
        Do("wait 1");
        Assert.True(scout.targetMarked);
        player.transform.position = new Vector3(0, 3);
        Do("wait 0.1");
        Assert.False(scout.targetMarked);
        // The scout marks the player at x 23 and drops the mark at x 0 within 0.1 s.
        player.transform.position = new Vector3(23, 3);
        Do("wait 0.6");
        Assert.True(scout.targetMarked);
        int exp = playerStats.SPlayerExp;
        player.playerGetExp(100);
        Do("wait 0.1");
        player.playerGetExp(100);
        Do("wait 3", "Kamera.returnButton");
        // Both grants of 100 count, even 0.1 s apart, and together they leave the level at 2.
        Assert.Equal((2, exp + 200), (playerStats.SPlayerLevel, playerStats.SPlayerExp));
    }

    [Fact]
    public void Job19_BossFight()
    {
        playerStats.BackgroundChoice = 1;
        playerStats.vehiclesStats[0, 0] = playerStats.vehiclesStats[0, 1] = 5;
        Load("game");
        Player player = Find<Player>();
        player.transform.position = new Vector3(125, 0);
        bool enemiesCleared = false;
        for (int i = 0; i < 250 && player.bossMeterIndex < 10; i++)
        {
            Do("bulletsStooting.bulletShoot", "wait 0.3");
            enemiesCleared |= Find<Kamera>().bossFight && GameObject.FindGameObjectsWithTag("Enemy").Length == 0;
            // Difficulty grows by 0.5 per boss meter step, so step 4 gives 3. Integer division
            // sets mapCleared[1] to 1 only at step 10.
            Assert.Equal((1 + player.bossMeterIndex * 0.5f, player.bossMeterIndex / 10), (player.difficulty, playerStats.mapCleared[1]));
        }
        Assert.True(enemiesCleared && Health() < 1 && GameObject.FindWithTag("EnemyBoss") == null);
        Assert.Contains(">10</color> 'TH BOSS", Text("bossFightMessageText"));
        Do("Kamera.returnButton", "wait 1", "Menu.highscoreButton");
        Assert.True(Shown("map2ClearRibbon"));
    }

    [Fact]
    public void Job20_Death()
    {
        Load("game");
        Do("axis -1", "wait 3", "axis 0");
        int score = playerStats.mapScore[0];
        Assert.True(Shown("deathCanvas") && !Shown("returnButton") && score > 0);
        Assert.Contains("NEW HIGHSCORE!!!</size> <color=#d94646><size=30>" + score, Text("scoreText"));
        // The first run's map score also becomes the overall high score. Restart shows that it was
        // saved.
        Assert.Equal(score, playerStats.highScore);
        Do("Kamera.restartButton", "wait 0.1");
        Assert.True(Obj("Player") != null && !Shown("deathCanvas"));
        Do("Kamera.returnButton", "wait 1");
        Assert.Equal(score.ToString(), Text("highscoreText"));
        Restart();
        Assert.Equal(score, playerStats.mapScore[0]);
    }

    [Fact]
    public void Job21_DeathScreenMissilePurchase()
    {
        playerStats.SPlayerGold = 100;
        Load("game");
        Do("axis -1", "wait 3", "axis 0");
        int gold = playerStats.SPlayerGold;
        Do("Kamera.missileButton");
        // The death screen sells a missile for 50 gold, and the missile survives the restart
        // button.
        Assert.Equal((1, gold - 50, "1"), (playerStats.SPlayerMissiles, playerStats.SPlayerGold, Text("missilesText")));
        Do("Kamera.restartButton", "wait 0.1");
        Assert.Equal("1", Text("missilesText"));
    }

    [Fact]
    public void DeathSavesANewHighScoreButNotALowerOne()
    {
        playerStats.mapScore[0] = playerStats.highScore = 1000;
        Load("game");
        Do("axis -1", "wait 3", "axis 0");
        Assert.StartsWith("YOUR SCORE: ", Text("scoreText"));
        Assert.Equal(1000, playerStats.mapScore[0]);
        // A map best below the run makes a "NEW HIGHSCORE" without raising the overall 1000. After
        // Restart, the saved map score is this run's score, between 6 and 999.
        playerStats.mapScore[0] = 5;
        Load("game");
        Do("axis -1", "wait 3", "axis 0");
        Assert.StartsWith("<size=25>NEW HIGHSCORE!!!", Text("scoreText"));
        Assert.Equal(1000, playerStats.highScore);
        Restart();
        Assert.InRange(playerStats.mapScore[0], 6, 999);
    }

    [Fact]
    public void DamageAndRewardsScaleWithMapAndDifficulty()
    {
        // Each case lists map, difficulty, enemy damage, enemy gold, boss damage and boss gold.
        // Map 3 at difficulty 2 gives 30 damage against 10, 35 gold against 7, and boss values of
        // 36 and 150 against 12 and 30. Missile damage is twice the normal damage.
        foreach (var (map, difficulty, damage, gold, bossDamage, bossGold) in new[] { (0, 1f, 10f, 7f, 12f, 30f), (3, 2f, 30f, 35f, 36f, 150f) })
        {
            playerStats.BackgroundChoice = map;
            SceneManager.LoadScene("game");
            Engine.Frame();
            // Difficulty is changed after one frame, and one more frame runs before the enemy
            // values are read.
            Find<Player>().difficulty = difficulty;
            Engine.Frame();
            Enemy enemy = Find<Enemy>();
            enemyBoss boss = Find<enemyBoss>();
            Assert.Equal((damage, damage * 2, gold), (enemy.normalAttackDamage, enemy.missileAttackDamage, Private(enemy, "goldDrop")));
            Assert.Equal((bossDamage, bossGold), (boss.normalAttackDamage, Private(boss, "goldDrop")));
        }
    }

    [Fact]
    public void BigVehiclesEarnTheirGoldPercentage()
    {
        playerStats.vehicleNumber = 5;
        Load("game");
        int gold = int.Parse(Text("goldText"));
        Find<Player>().getGold(10);
        // Vehicle 5 adds 30% to gold: 10 becomes 13, in single-player and in the arena alike.
        Assert.Equal(gold + 13, int.Parse(Text("goldText")));
        Load("multiplayerArena");
        gold = int.Parse(Text("goldText"));
        Find<PlayerInMulti>().getGold(10);
        Assert.Equal(gold + 13, int.Parse(Text("goldText")));
    }
}
