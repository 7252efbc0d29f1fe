/*
 * Drives the multiplayer lobby and arena through Host commands and direct script calls, checking
 * texts, sprites, hit points and scene changes. Each Do runs its commands in order, and a "wait"
 * lets game time pass, so each assertion reads the state right after those steps. playerStats
 * values set before Load are the ones the scenes show.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ArenaTests : GameTest
{
    [Fact]
    public void Job22_MultiplayerLobby()
    {
        playerStats.missileTypeSelected = 1;
        playerStats.vehicleNumber = 2;
        Load("multiplayerLobby");
        // Selections count from zero while the lobby images count from one: missile type 1 shows
        // missileIconImage2 at a price of 50, and vehicle 2 shows vehicle3.
        Assert.Equal(("50", "missileIconImage2", "vehicle3"), (Text("missilePriceText"), Obj("missileIcon").GetComponent<Image>().sprite.name, Obj("vehicleNumberImage").GetComponent<Image>().sprite.name));
        Do("MultiplayerLobby.backButton");
        Assert.Equal("menu", Engine.sceneName);
        Load("multiplayerLobby");
        Do("MultiplayerLobby.playButton");
        Assert.Equal("multiplayerArena", Engine.sceneName);
    }

    [Fact]
    public void Job23_Arena()
    {
        playerStats.SPlayerMissiles = 2;
        Load("multiplayerLobby");
        Do("MultiplayerLobby.playButton", "wait 0.1");
        Assert.Equal(("ROUND: 1", "FULL HP: 200", "0"), (Text("messageText"), Text("hpText"), Text("goldText")));
        GameObject player = GameObject.FindWithTag("Player");
        Assert.True(player.GetComponent<PlayerInMulti>().isLocalPlayer && Shown("canvasPlayer"));
        Assert.Equal(Color.black, player.GetComponent<SpriteRenderer>().color);
        float x = player.transform.position.x;
        Do("MultiplayerCamera.shootBullet", "wait 0.2", "MultiplayerCamera.shootMissile");
        // Of the two missiles set at the start, the one shot leaves 1.
        Assert.Equal((1, 1, 1), (Moving("Bullet"), Moving("Missile"), playerStats.SPlayerMissiles));
        Do("wait 1.5");
        Assert.True(player.transform.position.x > x + 10);
        Assert.Equal("1", Text("goldText"));
        Assert.Equal(Quaternion.identity, Obj("Main Camera").transform.rotation);
        player.GetComponent<PlayerInMulti>().playerGetHit(4);
        Do("wait 0.04");
        player.GetComponent<PlayerInMulti>().playerGetHit(4);
        Do("wait 0.12");
        // Both hits of 4, made 0.04 apart, count: 200 - 8 = 192, a fill of 0.96.
        Assert.Equal(192f / 200, Obj("hpBar").GetComponent<Image>().fillAmount, 3);

        // Places a second player from the spawner's first prefab beside the local one, 2 units up.
        GameObject remote = Object.Instantiate(Find<PlayerSpawner>().playerPrefab[0]);
        remote.transform.position = new Vector3(player.transform.position.x, 2);
        Do("wait 0.04");
        MultiplayerBulletShooting guns = remote.GetComponent<MultiplayerBulletShooting>();
        guns.CmdmissileShoot();
        // The remote player's missile shot does not spend the local player's missiles, which stay
        // at 1.
        Assert.Equal((0f, 1, 1), (remote.GetComponent<Rigidbody2D>().velocity.y, guns.MissileSize, playerStats.SPlayerMissiles));
        BoxCollider2D shot = new GameObject("enemyBullet") { tag = "enemyBullet" }.AddComponent<BoxCollider2D>();
        shot.isTrigger = true;
        shot.transform.position = remote.transform.position;
        // A trigger tagged enemyBullet on the remote player must not make any script log an
        // exception.
        Assert.DoesNotContain("EXCEPTION", Do("wait 0.04"));
        remote.transform.position = new Vector3(remote.transform.position.x, -5.5f);
        // Dropping the remote player to y -5.5 destroys it, but without the local death message.
        Assert.DoesNotContain("YOU ARE DEAD", Do("wait 0.04"));
        Assert.True(remote == null);
        Assert.Contains("messageText: YOU ARE DEAD", Do("axis -1", "wait 0.7"));
        Do("axis 0", "wait 2");
        Assert.Equal("multiplayerLobby", Engine.sceneName);
        // The 1 gold earned in the arena is kept after returning to the lobby.
        Assert.Equal(1, playerStats.SPlayerGold);
    }

    [Fact]
    public void ArenaBossMissileChargesTheBossMissileDamage()
    {
        Load("multiplayerArena");
        new GameObject("boss") { tag = "EnemyBoss" }.AddComponent<enemyBoss>().enabled = false;
        BoxCollider2D missile = new GameObject("bossMissile") { tag = "bossMissile" }.AddComponent<BoxCollider2D>();
        missile.isTrigger = true;
        // A trigger this large overlaps the player wherever it is. The disabled boss stays in the
        // scene without acting.
        missile.size = new Vector2(1000, 1000);
        Do("wait 0.5");
        // The boss missile costs 20 of the 200 hit points: 180 / 200 = 0.9.
        Assert.Equal(180f / 200, Obj("hpBar").GetComponent<Image>().fillAmount, 3);
    }
}
