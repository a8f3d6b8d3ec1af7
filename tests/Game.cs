using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the program as its start does, with progress kept in a file of the test's own.</summary>
public abstract class Game {
    protected Game() {
        EngineHost.Reset();
        UnityEngine.Random.InitState(1);
        PlayerPrefs.file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        Scenes.ServerUrl = "http://127.0.0.1:9/oneplay";
    }

    /// <summary>Starts in Home; before runs there, then the level that start-up opens begins.</summary>
    protected static void Start(Action before = null) {
        Program.Start();
        if (before != null) before();
        Until(() => Scene == "Demo");
        Wait(0.02f);
    }

    /// <summary>As a later start of the program, with the progress kept.</summary>
    protected static void Restart(Action before = null) {
        string file = PlayerPrefs.file;
        EngineHost.Reset();
        PlayerPrefs.file = file;
        Start(before);
    }

    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }
    protected static string Screen { get { return Program.Screen(); } }
    protected static string Popups { get { return Screen.Split('\n').Last(); } }
    protected static PlayerController Player { get { return PlayerController.Instance; } }
    protected static GameControllerScript Level { get { return GameControllerScript.Instance; } }
    protected static void Wait(float seconds) { Program.Wait(seconds); }
    protected static void Tap(string name, object arg = null) { Assert.Null(Program.Input("tap " + name + " " + arg)); }

    protected static void Until(Func<bool> done, float max = 60) {
        for (float t = 0; !done(); t += Program.FrameTime) {
            Assert.True(t < max, "not reached in time");
            EngineHost.Frame(Program.FrameTime);
        }
    }

    protected static List<GameObject> Live(string name) {
        return EngineHost.Objects.Where(g => g.activeInHierarchy && g.name.StartsWith(name)).ToList();
    }

    /// <summary>An enemy shot from the pool, as an enemy fires it, put at a place.</summary>
    protected static BulletTypeEnemyController EnemyShot(Vector3 at) {
        GameObject prefab = Level._SpawnerEnemyController.Enemy.GetComponent<EnemyController>().Bullet;
        var shot = ObjectPoolController.Instance.GetBulletFromPool(prefab, at).GetComponent<BulletTypeEnemyController>();
        shot.SetupDataBullet(Constant.TYPE_OF_ENEMY_BULLET.MONSTER);
        return shot;
    }

    /// <summary>The ship's hp all taken at its last life, which ends the game.</summary>
    protected static void LoseLastLife() {
        Level.gameLife = 1;
        Player.SendMessage("GotBullet", new BulletModel { damage = 100 });
    }

    protected static void WinLevel() {
        Player.isImmortal = true;
        Until(() => Popups.Contains("PopupGameVictory"));
    }
}
