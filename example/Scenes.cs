// The scenes, built in code in place of Unity's scene files: each builder makes the objects a scene
// file would hold, with the names, tags and components the scripts look up, panels hidden where
// they start hidden, prefabs for what the scripts Instantiate, and blank placeholders for art.
// Inspector fields a builder leaves unset get a plain placeholder through Wire.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// Builders call Set for the references that several scripts share before they call Wire, since
/// Wire fills only fields still null; setting them after Wire would leave a second, unused object
/// in the scene.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Keys are the scene names; assigning through the indexer replaces any builder already stored
    /// under the same name.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["menu"] = Menu;
        Engine.scenes["shop"] = Shop;
        Engine.scenes["powerUps"] = PowerUps;
        Engine.scenes["game"] = Game;
        // C# evaluates the arguments left to right, so the lobby object exists before the Canvas
        // that Wire puts its blank fields under.
        Engine.scenes["multiplayerLobby"] = () => Wire(Obj("MultiplayerLobby").AddComponent<MultiplayerLobby>(), Obj("Canvas"));
        Engine.scenes["multiplayerArena"] = Arena;
    }

    static void Menu()
    {
        GameObject canvas = Obj("Canvas");
        GameObject camera = Obj("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        // One button row is shared: the settings panel and the scores panel both get this same
        // object through Set.
        GameObject buttons = Obj("infoAndSettingsButtons", canvas);
        // Both panels start inactive; Menu reaches them through its settingsPanel and
        // highscorePanel fields.
        GameObject settingsPanel = Obj("settingsCanvas", canvas, false);
        Settings settings = settingsPanel.AddComponent<Settings>();
        Set(settings, "infoAndSettingsButtons", buttons);
        Wire(settings, settingsPanel);
        GameObject scoresPanel = Obj("scoresCanvas", canvas, false);
        Scoreboard scores = scoresPanel.AddComponent<Scoreboard>();
        Set(scores, "infoAndSettingsButtons", buttons);
        // Ribbons sets fields named map1ClearRibbon to map4ClearRibbon, so Scoreboard must declare
        // all four.
        Ribbons(scores, scoresPanel);
        Wire(scores, scoresPanel);
        GameObject menuObject = Obj("Menu");
        menuObject.AddComponent<AudioSource>();
        Menu menu = menuObject.AddComponent<Menu>();
        Set(menu, "settingsPanel", settingsPanel);
        Set(menu, "highscorePanel", scoresPanel);
        Set(menu, "infoPanel", Obj("infoCanvas", canvas, false));
        Set(menu, "highScoreText", Obj("highscoreText", canvas).AddComponent<Text>());
        Wire(menu, canvas);
        MessageBox(Obj("messageBox"), canvas);
    }

    static void Shop()
    {
        GameObject canvas = Obj("Canvas");
        // Page names the object after the type, here "Shop", and puts the message box on it.
        Shop shop = Page<Shop>(canvas);
        // Only panel1 starts active: the lambda passes i == 1 as the active flag, so panels 2 to 4
        // start hidden.
        Set(shop, "panels", Enumerable.Range(1, 4).Select(i => Obj("panel" + i, canvas, i == 1)).ToArray());
        Set(shop, "selectedVehicle", Enumerable.Range(1, 6).Select(i => Obj("selectedVehicle" + i, canvas, false)).ToArray());
        Set(shop, "selectedBackground", Enumerable.Range(1, 4).Select(i => Obj("selectedBackground" + i, canvas, false)).ToArray());
        GameObject popUp = Obj("popUpWindowCanvas", canvas);
        Set(shop, "popUpText", Obj("popUpText", popUp).AddComponent<Text>());
        Set(shop, "popUpWindowCanvas", popUp);
        Ribbons(shop, canvas);
        Wire(shop, canvas);
        // One hidden infoCanvas serves all six vehicle scripts.
        GameObject info = Obj("infoCanvas", canvas, false);
        int[] powerPointsMax = { 60, 70, 110, 120, 250, 270 };
        infoShowing firstVehicle = null;
        for (int i = 0; i < 6; i++)
        {
            // Object names count from 1 while vehicleNumber counts from 0: vehicle3Info gets
            // vehicleNumber 2 and the third entry of both cap tables.
            infoShowing vehicle = Obj("vehicle" + (i + 1) + "Info", canvas).AddComponent<infoShowing>();
            Set(vehicle, "infoCanvas", info);
            Set(vehicle, "vehicleNumber", i);
            // playerStats.vehicleMissilesMax must hold at least six entries, or this indexing
            // throws on the last vehicles.
            Set(vehicle, "MYMissileCapInfo", (float)playerStats.vehicleMissilesMax[i]);
            Set(vehicle, "MYPowerPointsMaxInfo", (float)powerPointsMax[i]);
            // On the first pass firstVehicle is still null, so ??= makes it this vehicle; Share
            // copies its still-null Graphic fields onto itself and Wire then makes the texts and
            // images under info. Later passes copy those wired fields, so all six scripts write to
            // the same Text and Image objects.
            Share(firstVehicle ??= vehicle, vehicle, info);
        }
        // Indexed by map: map 3 gets title "MAP 3", difficulty "x3", "x2" for experience and gold,
        // and "NO LIMIT" for power points, matching the limits in the powerPanel text.
        string[] caps = { "80", "140", "NO LIMIT", "NO LIMIT" };
        string[] drops = { "x1", "x1.5", "x2", "x2.5" };
        GameObject mapInfo = Obj("mapInfoCanvas", canvas, false);
        infoShowingMap firstMap = null;
        for (int i = 0; i < 4; i++)
        {
            infoShowingMap map = Obj("map" + (i + 1) + "Info", canvas).AddComponent<infoShowingMap>();
            Set(map, "infoCanvas", mapInfo);
            Set(map, "MYTitleInfo", "MAP " + (i + 1));
            Set(map, "MYDifficultyInfo", "x" + (i + 1));
            Set(map, "MYExpInfo", drops[i]);
            Set(map, "MYGoldInfo", drops[i]);
            Set(map, "MYPowerPointsInfo", caps[i]);
            // The same ??= pattern as the vehicles: every map script ends up sharing the first
            // one's Graphic fields under mapInfo.
            Share(firstMap ??= map, map, mapInfo);
        }
    }

    static void PowerUps()
    {
        GameObject canvas = Obj("Canvas");
        powerUpsPage page = Page<powerUpsPage>(canvas);
        GameObject hiddenPowerButton = Obj("hiddenPowerButton", canvas);
        Set(page, "hiddenPowerButton", hiddenPowerButton);
        Set(page, "hiddenPowerPriceText", Obj("hiddenPowerPriceText", hiddenPowerButton).AddComponent<Text>());
        Wire(page, canvas);
        GameObject panel = Obj("powerPanel", canvas, false);
        // The panel starts hidden with its text already filled; powerPanelInfo gets the panel
        // through its powerPanel field.
        Obj("powerPanelText", panel).AddComponent<Text>().text = "POWER POINTS LIMIT: MAP 1 - 80, MAP 2 - 140, MAPS 3 AND 4 - NONE";
        Set(Obj("powerPanelInfo", canvas).AddComponent<powerPanelInfo>(), "powerPanel", panel);
    }

    static void Game()
    {
        GameObject canvas = Obj("Canvas");
        Obj("missilesText", canvas).AddComponent<Text>();
        Obj("returnButton", canvas);
        // The player is named and tagged "Player", has a solid 1 by 1 body, and starts at the
        // origin.
        GameObject playerObject = Obj("Player", null, true, "Player");
        Body(playerObject, false, 1, 1);
        playerObject.AddComponent<SpriteRenderer>();
        playerObject.AddComponent<AudioSource>();
        Player player = playerObject.AddComponent<Player>();
        bulletsStooting guns = playerObject.AddComponent<bulletsStooting>();
        player.flyingSpeed = 5;
        // A null trigger flag makes Prefab add no body, so the destroy effect has no collider.
        Set(player, "destroyEffect", Prefab("playerDestroyEffect", "Untagged", null, typeof(playerDestroyEffect)));
        GameObject deathCanvas = Obj("deathCanvas", canvas);
        Set(player, "deathCanvas", deathCanvas);
        Set(player, "scoreText", Obj("scoreText", deathCanvas).AddComponent<Text>());
        Set(player, "alert", Obj("alert", canvas, false));
        Set(player, "expStar", Obj("expStar", canvas, false));
        // Three separate bullet prefabs fill the array's three slots, each with a solid 0.3 by 0.3
        // body and, on the next line, delayedDestroy set to 4.
        GameObject[] bullets = Enumerable.Range(0, 3).Select(i => Prefab("bullet", "Bullet", false, typeof(bulletDelayedDestroy))).ToArray();
        foreach (GameObject bullet in bullets) bullet.GetComponent<bulletDelayedDestroy>().delayedDestroy = 4;
        Set(guns, "bullet", bullets);
        Set(guns, "missile", Enumerable.Range(0, 3).Select(i => Prefab("missile", "Missile", false, typeof(missileDelayedDestroy))).ToArray());
        Wire(player, canvas);
        Wire(guns, canvas);

        // The camera is tagged "MainCamera" and starts at x = 5; Kamera follows the player's
        // transform.
        GameObject camera = Obj("Main Camera", null, true, "MainCamera", 5);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        Kamera kamera = camera.AddComponent<Kamera>();
        Set(kamera, "deltaX", 5f);
        kamera.trackedObject = playerObject.transform;
        GameObject priceCanvas = Obj("missilesPriceCanvas", canvas);
        Set(kamera, "missilesPriceCanvas", priceCanvas);
        Set(kamera, "priceText", Obj("priceText", priceCanvas).AddComponent<Text>());
        // Set finds fields by exact name, so bossFIghtWinMessageCanvas must match the Kamera field
        // letter for letter.
        GameObject win = Obj("bossFIghtWinMessageCanvas", canvas);
        Set(kamera, "bossFIghtWinMessageCanvas", win);
        Set(kamera, "bossFightMessageText", Obj("bossFightMessageText", win).AddComponent<Text>());
        Wire(kamera, canvas);

        // One explosion prefab is shared by the missiles of every enemy and boss.
        GameObject explosion = Prefab("enemyMissileDestroyEffect", "Untagged", null, typeof(EnemyMissileDestroyEffect));
        // Three enemies at x = 30, 50 and 70, each with a scout trigger 16 wide and its own bullet
        // and missile prefab.
        foreach (int x in new[] { 30, 50, 70 })
        {
            Enemy enemy = Ship("Enemy", x, typeof(Enemy), typeof(enemyScout), 16).GetComponent<Enemy>();
            Set(enemy, "bullet", Prefab("enemyBullet", "enemyBullet", true, typeof(enemyBulletDelayedDestroy)));
            Set(enemy, "missile", Prefab("enemyMissile", "enemyMissile", true, typeof(enemyMissileDelayedDestroy)));
            // Get reads back the missile prefab just stored, so its destroyEffect can point at the
            // shared explosion.
            Set(((GameObject)Get(enemy, "missile")).GetComponent<enemyMissileDelayedDestroy>(), "destroyEffect", explosion);
            Wire(enemy, canvas);
        }
        // x runs 150, 200, ..., 600: ten bosses 50 apart, with scout triggers 30 wide.
        for (int x = 150; x < 650; x += 50)
        {
            enemyBoss boss = Ship("EnemyBoss", x, typeof(enemyBoss), typeof(bossScout), 30).GetComponent<enemyBoss>();
            Set(boss, "bullet", Prefab("bossBullet", "bossBullet", true, typeof(bossBulletDelayedDestroy)));
            Set(boss, "missile", Prefab("bossMissile", "bossMissile", true, typeof(bossMissileDelayedDestroy)));
            Set(((GameObject)Get(boss, "missile")).GetComponent<bossMissileDelayedDestroy>(), "destroyEffect", explosion);
            Wire(boss, canvas);
        }

        // Ground and top borders, then a trigger zone tagged "Clouds" at y = 4 and one tagged
        // "rotateCollider", 100 tall, at x = 1000.
        Borders();
        Zone("Clouds", "Clouds", 200, 4, 400, 2);
        Zone("rotateCollider", "rotateCollider", 1000, 0, 1, 100);
        MessageBox(Obj("messageBox"), canvas);
    }

    static void Arena()
    {
        GameObject canvas = Obj("Canvas");
        foreach (string hud in new[] { "goldText", "hpText", "attackText" }) Obj(hud, canvas).AddComponent<Text>();
        foreach (string hud in new[] { "LevelImage", "ExpImage", "hpBar" }) Obj(hud, canvas).AddComponent<Image>();
        GameObject camera = Obj("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        MultiplayerCamera multiplayerCamera = camera.AddComponent<MultiplayerCamera>();
        Set(multiplayerCamera, "deltaX", 5f);
        Wire(multiplayerCamera, canvas);
        GameObject arena = Obj("multiArena");
        arena.AddComponent<multiArena>();
        MessageBox(arena, canvas);
        // Six player prefabs, PlayerMulti1 to PlayerMulti6, each built by ArenaPlayer.
        Obj("PlayerSpawner").AddComponent<PlayerSpawner>().playerPrefab = Enumerable.Range(1, 6).Select(i => ArenaPlayer("PlayerMulti" + i)).ToArray();
        // HostGame is added after the player prefabs are made; its Awake needs a PlayerInMulti to
        // be found when it runs.
        Obj("HostGame").AddComponent<HostGame>();
        Borders();
    }

    static GameObject ArenaPlayer(string name)
    {
        // A false trigger flag, unlike null, still adds a solid 0.3 by 0.3 body.
        GameObject player = Prefab(name, "Untagged", false);
        player.AddComponent<SpriteRenderer>();
        // canvasPlayer starts hidden; the shooting and player scripts get their blank fields made
        // under it, and PlayerMutliInit receives it through Set.
        GameObject playerCanvas = Obj("canvasPlayer", player, false);
        MultiplayerBulletShooting guns = player.AddComponent<MultiplayerBulletShooting>();
        // These projectile prefabs carry no script, only the body, Animator and AudioSource that
        // Prefab adds.
        Set(guns, "bullet", Enumerable.Range(0, 3).Select(i => Prefab("bullet", "Bullet", false)).ToArray());
        Set(guns, "missile", Enumerable.Range(0, 3).Select(i => Prefab("missile", "Missile", false)).ToArray());
        Wire(guns, playerCanvas);
        Wire(player.AddComponent<PlayerInMulti>(), playerCanvas);
        Set(player.AddComponent<PlayerMutliInit>(), "canvasPlayer", playerCanvas);
        return player;
    }

    /// <summary>The host's part of Unity's network manager: a host game whose local player is the spawned one.</summary>
    class HostGame : MonoBehaviour
    {
        void Awake()
        {
            // With no PlayerInMulti found, reading gameObject on the lookup's result fails.
            NetworkServer.AddLocalPlayer(FindObjectOfType<PlayerInMulti>().gameObject);
        }
    }

    /// <summary>An enemy or boss ahead of the player, with its scout as a child trigger around it and its health bar.</summary>
    static GameObject Ship(string tag, float x, Type script, Type scout, float reach)
    {
        // The tag doubles as the name, so ships are named "Enemy" or "EnemyBoss".
        GameObject ship = Obj(tag, null, true, tag, x);
        Body(ship, false, 1, 1);
        ship.AddComponent<SpriteRenderer>();
        ship.AddComponent<Animator>();
        Component behaviour = ship.AddComponent(script);
        // The scout is a child at the ship's x with a trigger box reach wide and 12 tall; the
        // scout script goes on that child, not on the ship.
        BoxCollider2D area = Obj("scout", ship, true, "Untagged", x).AddComponent<BoxCollider2D>();
        area.isTrigger = true;
        area.size = new Vector2(reach, 12);
        area.gameObject.AddComponent(scout);
        // Both ship scripts must declare hpBarDisabled and healthBar, or Set fails in its field
        // search.
        GameObject bar = Obj("hpBarDisabled", ship, true, "Untagged", x);
        Set(behaviour, "hpBarDisabled", bar);
        Set(behaviour, "healthBar", Obj("healthBar", bar, true, "Untagged", x).AddComponent<Image>());
        return ship;
    }

    /// <summary>The cleared-map ribbons: pictures that the script shows while their map is cleared.</summary>
    static void Ribbons(Component script, GameObject root)
    {
        // Object name and field name are the same, map1ClearRibbon to map4ClearRibbon; each ribbon
        // image shows the sprite name clearRibbon.
        for (int i = 1; i <= 4; i++)
        {
            GameObject ribbon = Obj("map" + i + "ClearRibbon", root);
            ribbon.AddComponent<Image>().sprite = new Sprite("clearRibbon");
            Set(script, ribbon.name, ribbon);
        }
    }

    /// <summary>A prefab; with a trigger flag it also gets a body, as projectiles do.</summary>
    static GameObject Prefab(string name, string tag, bool? trigger, params Type[] scripts)
    {
        GameObject prefab = Engine.Prefab(name);
        prefab.tag = tag;
        // A null flag adds no body, as for effects; true makes the body a trigger, false a solid
        // one.
        if (trigger != null) Body(prefab, trigger.Value, 0.3f, 0.3f);
        prefab.AddComponent<Animator>();
        prefab.AddComponent<AudioSource>();
        foreach (Type script in scripts) prefab.AddComponent(script);
        // Every script is added before this pass, and each is wired with the prefab as root, so
        // its blank fields become children of the prefab.
        foreach (MonoBehaviour script in prefab.GetComponents<MonoBehaviour>()) Wire(script, prefab);
        return prefab;
    }

    static void Body(GameObject go, bool trigger, float width, float height)
    {
        // Gravity scale 0 keeps gravity from pulling the body down.
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = trigger;
        box.size = new Vector2(width, height);
    }

    /// <summary>The ground and the top, which kill what flies into them.</summary>
    static void Borders()
    {
        // Both strips are 100000 wide and 1 tall, at y = -5.5 and y = 6.5.
        Zone("Ground", "Ground", 0, -5.5f, 100000, 1);
        Zone("Top", "topCollider", 0, 6.5f, 100000, 1);
    }

    static void Zone(string name, string tag, float x, float y, float width, float height)
    {
        BoxCollider2D box = Obj(name, null, true, tag, x, y).AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(width, height);
    }

    /// <summary>A screen's script, with the click sound and the message box on its object.</summary>
    static T Page<T>(GameObject canvas) where T : Component, new()
    {
        // The object takes the type's name, so Page<Shop> gives an object named "Shop".
        GameObject page = Obj(typeof(T).Name);
        page.AddComponent<AudioSource>();
        T script = page.AddComponent<T>();
        MessageBox(page, canvas);
        return script;
    }

    static messageBox MessageBox(GameObject owner, GameObject canvas)
    {
        messageBox box = owner.AddComponent<messageBox>();
        // The panel starts hidden; messageText and yesOrNoButtons are made as its children.
        GameObject panel = Obj("canvasMessage", canvas, false);
        Set(box, "canvasMessage", panel);
        Set(box, "messageText", Obj("messageText", panel).AddComponent<Text>());
        Set(box, "yesOrNoButtons", Obj("yesOrNoButtons", panel));
        return box;
    }

    /// <summary>
    /// Names count from 1: Sprites("map", 4) gives map1 to map4, and a count of 0 gives an empty
    /// array.
    /// </summary>
    public static Sprite[] Sprites(string name, int count) => Enumerable.Range(1, count).Select(i => new Sprite(name + i)).ToArray();

    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged", float x = 0, float y = 0)
    {
        // A null parent sets transform.parent to null, so the object stays at the root.
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        go.transform.position = new Vector3(x, y);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// DeclaredOnly makes each level return just its own fields, private ones included, and the
    /// search climbs BaseType; a name found nowhere ends with a call on the null base of object and
    /// throws.
    /// </summary>
    static FieldInfo Field(Type type, string name) =>
        type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) ?? Field(type.BaseType, name);

    /// <summary>
    /// Set and Get use the runtime type, so fields declared on a subclass of the variable's type
    /// are found.
    /// </summary>
    static void Set(object target, string field, object value) => Field(target.GetType(), field).SetValue(target, value);

    static object Get(object target, string field) => Field(target.GetType(), field).GetValue(target);

    /// <summary>Gives a second info panel script the texts and images of the first: they share one canvas.</summary>
    static void Share(Component first, Component other, GameObject root)
    {
        // Only non-public fields whose type is a Graphic, such as Text or Image, are copied;
        // public fields and other references stay with each script.
        foreach (FieldInfo f in first.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => typeof(Graphic).IsAssignableFrom(f.FieldType)))
            f.SetValue(other, f.GetValue(first));
        Wire(other, root);
    }

    /// <summary>
    /// Fills the inspector fields still unset with plain placeholders under the root: an object for a
    /// GameObject, an object with the engine component for a Text, Image or Animator, a blank sprite or
    /// clip for art and sound, and room for every muzzle in a shoot point array.
    /// </summary>
    static void Wire(Component script, GameObject root)
    {
        // The walk stops at the first type from the engine assembly, so only fields declared by
        // game classes are filled.
        for (Type t = script.GetType(); t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // As in Unity's inspector, only public fields and those marked SerializeField are
                // filled.
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                object value = f.GetValue(script);
                Type type = f.FieldType;
                // Arrays of objects are not created: a null GameObject[] stays null, while null
                // slots of an existing array get objects named after the field, shots1 to shots3
                // for a three-slot shots field. A null Sprite[] gets 100 sprites, name1 to
                // name100.
                if (type == typeof(GameObject) && value == null) value = Obj(f.Name, root);
                else if (type == typeof(GameObject[]) && value is GameObject[] objects)
                    for (int i = 0; i < objects.Length; i++) objects[i] ??= Obj(f.Name + (i + 1), root);
                else if (type.IsSubclassOf(typeof(Component)) && type.Assembly == typeof(GameObject).Assembly && type != typeof(Transform) && value == null)
                    value = Obj(f.Name, root).AddComponent(type);
                else if (type == typeof(Sprite) && value == null) value = new Sprite(f.Name);
                else if (type == typeof(Sprite[]) && value == null) value = Sprites(f.Name, 100);
                else if (type == typeof(AudioClip) && value == null) value = new AudioClip(f.Name);
                else if (type == typeof(Vector2[]) && value == null) value = new Vector2[16];
                // The value is written back even when unchanged, which leaves fields already set,
                // and fields of other types, as they were.
                f.SetValue(script, value);
            }
    }
}
