// The engine's part: lays out the objects of each scene and their prefabs, as the engine would load them.
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds no state but ServerUrl and the registered flag; every object of a scene is built afresh by
/// Layout each time that scene finishes loading.
/// </summary>
public static class Scenes {
    /// <summary>Where OPNetworkManager sends its requests.</summary>
    public static string ServerUrl = "http://127.0.0.1:9/oneplay";

    /// <summary>
    /// Guards Register so that repeated calls leave a single sceneLoaded handler; without it each
    /// extra call would add another handler and every scene would be laid out once more per call.
    /// </summary>
    static bool registered;

    public static void Register() {
        // Layout is keyed on the loaded scene's name, so both the first load from Program.Start
        // and every later scene change pass through it.
        if (!registered) SceneManager.sceneLoaded += (scene, mode) => Layout(scene.name);
        registered = true;
    }

    /// <summary>
    /// Runs once per load, so the camera and SoundController are made again in every scene; any
    /// scene name other than Home is laid out as a stage, and only Demo Boss as the boss stage.
    /// </summary>
    static void Layout(string scene) {
        new GameObject("Main Camera").AddComponent<Camera>().gameObject.AddComponent<CameraController>();
        new GameObject("SoundController").AddComponent<SoundController>();
        if (scene == "Home") Home(); else Stage(scene == "Demo Boss");
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent when one is
    /// given; with no parent the object sits at the root and they are world coordinates.
    /// </summary>
    static GameObject Obj(string name, string tag = "Untagged", float x = 0, float y = 0, Transform parent = null) {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// A radius above zero adds a CircleCollider2D of that radius before T is added; zero or less
    /// adds no collider. Returning the new T lets callers wire its fields in one expression.
    /// </summary>
    static T Add<T>(GameObject go, float radius = 0) where T : Component {
        if (radius > 0) go.AddComponent<CircleCollider2D>().radius = radius;
        return go.AddComponent<T>();
    }

    static TextMesh Text(string name, Transform parent, string text = "") {
        TextMesh t = Obj(name, parent: parent).AddComponent<TextMesh>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// A popup starts at zero scale rather than inactive, so its children stay active;
    /// Program.Screen counts a popup as open only once its x scale is above zero.
    /// </summary>
    static GameObject Popup(string name, Transform parent) {
        GameObject p = Obj(name, parent: parent);
        p.transform.localScale = Vector3.zero;
        return p;
    }

    /// <summary>
    /// Deactivated objects and their children are skipped by Program.Tap and Program.Screen, which
    /// only look at objects active in the hierarchy.
    /// </summary>
    static GameObject Inactive(string name, Transform parent) {
        GameObject go = Obj(name, parent: parent);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Home is laid out on every visit; the GameStatic made here destroys itself in Awake when an
    /// earlier copy survived the load, so levels and settings carry over between scenes.
    /// </summary>
    static void Home() {
        Obj("GameStatic").AddComponent<GameStatic>();
        Obj("ObjectPool").AddComponent<ObjectPoolController>();
        // The shot's spr and rd2D fields are the sprite and Rigidbody2D on this same object, wired
        // before it is handed to EngineHost.Prefab.
        GameObject bullet = Obj("Bullet3", "Bullet3");
        BulletType3Controller b3 = bullet.AddComponent<BulletType3Controller>();
        b3.spr = bullet.AddComponent<tk2dSprite>();
        b3.rd2D = bullet.AddComponent<Rigidbody2D>();
        Add<HomeController>(Obj("HomeShip", y: -3)).Bullet = EngineHost.Prefab(bullet);

        GameObject plugin = Obj("OnePlay");
        OPPluginController op = plugin.AddComponent<OPPluginController>();
        op.appID = "space-shooter";
        // Main sets Scenes.ServerUrl to the started server's Url before Program.Start, so each
        // Home layout points the network manager at it; the manager is looked up on this object,
        // not added here.
        plugin.GetComponent<OPNetworkManager>().serverUrl = ServerUrl;
        // Each screen's text is made as a sibling under the plugin object, not as a child of its
        // screen, and handed to that screen's controller field.
        Add<OnePlayPluginExampleController>(Obj("EventsScreen", parent: plugin.transform)).txtEvents = Text("txtEvents", plugin.transform);
        Add<QAController>(Obj("QAScreen", parent: plugin.transform)).txtQA = Text("txtQA", plugin.transform);
        OPEventDetailController detail = Add<OPEventDetailController>(Obj("EventDetailScreen", parent: plugin.transform));
        detail.txtPlayerRank = Text("txtPlayerRank", plugin.transform);
        detail.txtEventRanking = Text("txtEventRanking", plugin.transform);
    }

    /// <summary>
    /// Every shot gets a sprite and T with a collider of the given radius; callers add any
    /// Rigidbody2D themselves and pull the components back with GetComponent.
    /// </summary>
    static GameObject Shot<T>(string name, string tag, float radius) where T : MonoBehaviour {
        GameObject go = Obj(name, tag);
        go.AddComponent<tk2dSprite>();
        Add<T>(go, radius);
        return go;
    }

    static void Stage(bool boss) {
        // One array instance is given to player shot damage, enemy shot Hp and meteor Hp, so a
        // change to its entries shows in all three.
        int[] byLevel = { 7, 9, 11, 13, 15, 17, 19, 21 };
        GameObject b1 = Shot<BulletType1Controller>("Bullet1", "Bullet1", 0.15f);
        BulletType1Controller bullet1 = b1.GetComponent<BulletType1Controller>();
        bullet1.rd2D = b1.GetComponent<Rigidbody2D>();
        bullet1.sprite = b1.GetComponent<tk2dSprite>();
        bullet1.BulletDamage = byLevel;
        GameObject eb = Shot<BulletTypeEnemyController>("EnemyBullet", "EnemyBullet", 0.15f);
        BulletTypeEnemyController enemyBullet = eb.GetComponent<BulletTypeEnemyController>();
        enemyBullet.rd2D = eb.AddComponent<Rigidbody2D>();
        enemyBullet.sprite = eb.GetComponent<tk2dSprite>();
        enemyBullet.Hp = byLevel;
        GameObject enemy = Obj("Enemy", "Enemy");
        // Enemies get a 0.5 collider; SpawnWave reuses pooled objects tagged Enemy and
        // instantiates this one only when the pool has none.
        Add<EnemyController>(enemy, 0.5f).Bullet = EngineHost.Prefab(eb);
        GameObject explosion = Obj("Explosion", "Explosion");
        Add<ExplosionController>(explosion).sprite = explosion.AddComponent<tk2dSprite>();
        GameObject drop = Shot<DropItemController>("DropItem", "DropItem", 0.3f);
        DropItemController item = drop.GetComponent<DropItemController>();
        item.rd2D = drop.AddComponent<Rigidbody2D>();
        item.sprite = drop.GetComponent<tk2dSprite>();
        EngineHost.Prefab(b1);
        EngineHost.Prefab(enemy);
        EngineHost.Prefab(explosion);
        EngineHost.Prefab(drop);

        // EffectController is given the Explosion and DropItem objects themselves, as
        // GameBossController is below.
        EffectController effects = Obj("EffectController").AddComponent<EffectController>();
        effects.Explosion = explosion;
        effects.DropItem = drop;

        // The ship starts at (0, -4) with a 0.4 collider; its Shield child starts inactive with a
        // radius 1 collider, so it stays out of the screen listing until turned on.
        GameObject ship = Obj("Player", "Player", 0, -4);
        PlayerController player = Add<PlayerController>(ship, 0.4f);
        player.rd2D = ship.AddComponent<Rigidbody2D>();
        player.Bullet = b1;
        player.isBossScene = boss;
        player.Shield = Inactive("Shield", ship.transform);
        player.Shield.tag = "Shield";
        player.Shield.AddComponent<CircleCollider2D>().radius = 1f;
        // Bullets leave the screen into four far-reaching circles just beyond its edges.
        Obj("BoderTop", "BoderDeathBullet", 0, 1006).AddComponent<CircleCollider2D>().radius = 1000;
        // Each circle's near edge is its centre's distance less the radius 1000: 1006 - 1000 puts
        // the top and bottom edges at y = 6 and -6, 1004 - 1000 puts the side edges at x = -4 and
        // 4; the tag keeps them out of Program.Screen's object list.
        Obj("BoderBottom", "BoderDeathBullet", 0, -1006).AddComponent<CircleCollider2D>().radius = 1000;
        Obj("BoderLeft", "BoderDeathBullet", -1004, 0).AddComponent<CircleCollider2D>().radius = 1000;
        Obj("BoderRight", "BoderDeathBullet", 1004, 0).AddComponent<CircleCollider2D>().radius = 1000;

        GameObject bar = Obj("ProgressBar", y: 4.6f);
        ProgressBarController progress = bar.AddComponent<ProgressBarController>();
        progress.txtPercent = Text("txtPercent", bar.transform, "100%");
        progress.Mask = Obj("Mask", parent: bar.transform).transform;
        progress.fullPercentPos = 2f;

        // The Spawner's position, read through the controller's spanwer field, is where SpawnWave
        // places every enemy of a wave; each enemy then flies to its map positions.
        GameObject spawner = Obj("Spawner", y: 7);
        // The score, life and level texts are made at the root and handed to whichever scene
        // controller the branch below creates.
        TextMesh score = Text("txtGameScore", null, "0"), life = Text("txtGameLife", null), level = Text("txtLevel", null);
        if (boss) {
            GameBossController gc = Obj("GameBossController").AddComponent<GameBossController>();
            gc.txtGameScore = score; gc.txtGameLife = life; gc.txtLevel = level;
            gc.spanwer = spawner; gc.Explosion = explosion; gc.DropItem = drop;
            GameObject meteor = Shot<BulletType4Controller>("Meteor", "Meteor", 0.3f);
            BulletType4Controller m = meteor.GetComponent<BulletType4Controller>();
            m.rd2D = meteor.AddComponent<Rigidbody2D>();
            m.sprite = meteor.GetComponent<tk2dSprite>();
            m.Hp = byLevel;
            // The boss starts at (0, 8) and, once SpawnEnemy has been called, moves at speed 2 to
            // stopPosition (0, 3.5): 4.5 units, about 2.25 seconds, before it starts firing.
            BossController bc = Add<BossController>(Obj("Boss", "Boss", 0, 8), 1.2f);
            bc.Enemy = enemy; bc.Bullet = eb; bc.Meteor = EngineHost.Prefab(meteor);
        } else {
            // The normal stage's spawner lives on its own object;
            // DemoSpawnerEnemyController.SpawnEnemy reads the map and index back through
            // GameControllerScript.Instance.
            GameControllerScript gc = Obj("GameController").AddComponent<GameControllerScript>();
            gc.txtGameScore = score; gc.txtGameLife = life; gc.txtLevel = level;
            gc.spanwer = spawner; gc.DropItem = drop;
            gc._SpawnerEnemyController = Obj("SpawnerEnemy").AddComponent<DemoSpawnerEnemyController>();
            gc._SpawnerEnemyController.Enemy = enemy;
        }

        GameObject ui = Obj("InGameUI");
        InGameUIController c = ui.AddComponent<InGameUIController>();
        c.LockScene = Inactive("LockScene", ui.transform);
        c.topSprite = Obj("topSprite", parent: ui.transform);
        c.PopupGamePause = Popup("PopupGamePause", ui.transform);
        // Buttons are direct children of their popup without a TextMesh, which is how
        // Program.Buttons finds them; by that rule the victory popup's score texts are not listed
        // as buttons.
        c.BtnSoundEnable = Obj("BtnSoundEnable", parent: c.PopupGamePause.transform);
        c.BtnSoundDisable = Obj("BtnSoundDisable", parent: c.PopupGamePause.transform);
        c.BtnMusicEnable = Obj("BtnMusicEnable", parent: c.PopupGamePause.transform);
        c.BtnMusicDisable = Obj("BtnMusicDisable", parent: c.PopupGamePause.transform);
        c.PopupGameOver = Popup("PopupGameOver", ui.transform);
        c.btnAdd1 = Obj("btnAdd1", parent: c.PopupGameOver.transform);
        c.PopupGameVictory = Popup("PopupGameVictory", ui.transform);
        c.txtScore = Text("txtScore", c.PopupGameVictory.transform);
        c.txtHighScore = Text("txtHighScore", c.PopupGameVictory.transform);
        c.PopupBonus = Popup("PopupBonus", ui.transform);
        c.PopupBonusFail = Popup("PopupBonusFail", ui.transform);
        c.PopupOps = Popup("PopupOps", ui.transform);
        c.PopupFullLevel = Popup("PopupFullLevel", ui.transform);
        GameObject effect = Obj("EffectBullet");
        // MachineGun sets each clone's velocity through its Rigidbody2D, so the effect object must
        // carry one.
        effect.AddComponent<Rigidbody2D>();
        effect.AddComponent<EffectBullrtController>().sprite = effect.AddComponent<tk2dSprite>();
        c.machineGun = Obj("MachineGun", y: -2).AddComponent<MachineGun>();
        c.machineGun.EffectBullet = EngineHost.Prefab(effect);
        c.fx_brokenScene = Obj("fx_brokenScene", parent: ui.transform);
        // The three broken-screen pieces start inactive under fx_brokenScene and are handed over
        // in this order.
        c.fx_brokenSceneChild = new[] {
            Inactive("fx_broken1", c.fx_brokenScene.transform),
            Inactive("fx_broken2", c.fx_brokenScene.transform),
            Inactive("fx_broken3", c.fx_brokenScene.transform)
        };
    }
}
