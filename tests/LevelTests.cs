/*
 * Checks the ordinary level scene through the Game harness. Each test starts the program with a
 * progress file of its own, then drives it with touches, taps, waits and direct SendMessage calls
 * on the singleton controllers. Results are read from the Screen text, from live pooled objects
 * found by name prefix, and from controller fields. Many tests call Player.StopFire first, so the
 * ship's own shots cannot change enemy hp, scores or pool contents while they are being checked.
 */
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

public class LevelTests : Game {
    [Fact]
    public void Level_starts_with_saved_lives_its_map_first_wave_and_a_firing_ship() {
        // The action runs before the level opens, so the saved life count of 2 is what the HUD
        // shows.
        Start(() => GameStatic.Instance.currentLife = 2);
        Assert.Contains("txtGameLife: 2\ntxtLevel: LEVEL 1", Screen);
        // Level 1's map has three entries; the first wave spawns two enemies, both at the spawn
        // point (0,7,0).
        Assert.Equal(3, Level.ListMapEnemyPosition.Count);
        Assert.Equal(2, Level.enemyCurrent);
        Assert.All(Level._listEnemyController, e => Assert.Equal(new Vector3(0, 7, 0), e.transform.position));
        // A touch at (2,-4) moves the ship there within half a second, and its shots rise at 7
        // units per second.
        Program.Input("touch 2 -4");
        Wait(0.5f);
        Assert.Equal(new Vector3(2, -4, 0), Player.transform.position);
        Assert.Contains(Live("Bullet1"), b => b.GetComponent<Rigidbody2D>().velocity.y == 7);
    }

    [Fact]
    public void Player_shots_hit_enemies_or_leave_the_screen_back_to_the_pool() {
        Start();
        Player.StopFire();
        Wait(2.5f);
        EnemyController enemy = Level._listEnemyController[0];
        float hp = enemy.hp;
        // One pooled player shot is placed on the enemy and one in open space; within 0.1 s the
        // hit costs 7 hp and leaves a small explosion of scale 0.3.
        GameObject hit = ObjectPoolController.Instance.GetBulletFromPool(Player.Bullet, enemy.transform.position);
        GameObject miss = ObjectPoolController.Instance.GetBulletFromPool(Player.Bullet, new Vector3(-3, 5.5f, 0));
        Wait(0.1f);
        Assert.Equal(hp - 7, enemy.hp);
        Assert.Contains(Live("Explosion"), e => e.transform.localScale.x == 0.3f);
        Assert.False(hit.activeSelf || miss.activeSelf);
        // A shot that leaves the screen goes back to the pool, parked at Constant.NULL2.
        Assert.Equal(Constant.NULL2, miss.transform.position);
    }

    [Fact]
    public void Dead_enemies_explode_score_and_bring_the_next_wave_after_six_seconds() {
        Start();
        Player.StopFire();
        // Twenty damage kills each first-wave enemy, and the two kills together give a score of
        // 20.
        foreach (EnemyController e in Level._listEnemyController.ToList()) e.SendMessage("GotBullet", 20f);
        Assert.Contains("txtGameScore: 20", Screen);
        // Death explosions have scale 1, unlike the 0.3 explosions left by hits.
        Assert.Equal(2, Live("Explosion").Count(e => e.transform.localScale.x == 1));
        Assert.Equal(1, Level.enemyCurrent);
        // The third map entry carries a 6 s delay; after 5.5 s more, its enemy sits at the spawn
        // point.
        Assert.Equal(6, Level.ListMapEnemyPosition[2].movingDelayTime[0]);
        Wait(5.5f);
        Assert.Equal(new Vector3(0, 7, 0), Level._listEnemyController[2].transform.position);
    }

    [Fact]
    public void A_won_level_unlocks_the_next_which_the_next_start_plays() {
        Start();
        WinLevel();
        // Winning level 1 stores 2 as the unlocked level, plays the victory sound, flies the ship
        // upward and refills lives to 3.
        Assert.Equal(2, PlayerPrefs.GetInt(Constant.GAME_UNLOCKED_LEVEL));
        Assert.Equal("victory", SoundController.Instance.lastSound);
        Assert.True(Player.rd2D.velocity.y > 0);
        Assert.Equal(12, Live("EffectBullet").Count);
        Assert.Equal(3, GameStatic.Instance.currentLife);
        string best = Level.gameScore.ToString();
        // On a first win, the best score equals the score just made.
        Assert.Contains("txtScore: " + best + "\ntxtHighScore: " + best, Screen);
        // Restart keeps the progress file, so the next start opens level 2.
        Restart();
        Assert.Contains("txtLevel: LEVEL 2", Screen);
        Player.StopFire();
        WinLevel();
        // With firing stopped the level is won on 0 points, and the high score stays at the
        // earlier best.
        Assert.Contains("txtScore: 0\ntxtHighScore: " + best, Screen);
    }

    [Fact]
    public void Enemy_shots_hurt_the_ship_unless_the_shield_stops_them_or_player_shots_wear_them_down() {
        Start();
        Player.StopFire();
        Vector3 ship = Player.transform.position;
        EnemyShot(ship);
        Wait(0.02f);
        // One enemy shot takes the ship's hp to 70, shown as 70%.
        Assert.Equal(70f, Player.pM.hp);
        Assert.Contains("txtPercent: 70%", Screen);
        Player.Shield.SetActive(true);
        // With the shield on, a shot moving toward the ship from 1.1 units away is removed and hp
        // stays at 70.
        BulletTypeEnemyController stopped = EnemyShot(ship + new Vector3(1.1f, 0, 0));
        stopped.SendMessage("SetVelocity", new Vector2(-1, 0));
        Wait(0.5f);
        Assert.False(stopped.gameObject.activeSelf);
        Assert.Equal(70f, Player.pM.hp);
        BulletTypeEnemyController worn = EnemyShot(new Vector3(2, 0, 0));
        GameObject shot = ObjectPoolController.Instance.GetBulletFromPool(Player.Bullet, new Vector3(2, 0, 0));
        Wait(0.02f);
        // One player shot is used up without removing the enemy shot; a second player shot removes
        // it.
        Assert.True(worn.gameObject.activeSelf);
        Assert.False(shot.activeSelf);
        ObjectPoolController.Instance.GetBulletFromPool(Player.Bullet, new Vector3(2, 0, 0));
        Wait(0.02f);
        Assert.False(worn.gameObject.activeSelf);
        Player.Shield.SetActive(false);
        // At the last life, a hit shows the fx_broken1 effect.
        Level.gameLife = 1;
        EnemyShot(ship);
        Wait(0.02f);
        Assert.True(Live("fx_broken1").Any());
    }

    [Fact]
    public void Lost_hp_costs_a_life_and_the_last_one_ends_the_game() {
        Start();
        Player.SendMessage("GotBullet", new BulletModel { damage = 100 });
        Assert.Contains("txtGameLife: 2", Screen);
        // Losing all 100 hp costs a life, and hp refills to 100.
        Assert.Equal(100f, Player.pM.hp);
        LoseLastLife();
        Wait(0.6f);
        Assert.Contains("PopupGameOver", Popups);
        // Game over pauses time and records GameOver as the popup type.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(Constant.TYPE_OF_SCENE_POPUP.GameOver, GameStatic.Instance.typeScene_Popup);
    }

    [Fact]
    public void Drops_fall_with_their_sprite_go_after_ten_seconds_and_are_picked_up() {
        Start();
        // A drop far from the ship carries its item's name as its sprite and falls.
        EffectController.Instance.InstantiateItem(new Vector3(2, 9, 0), Constant.TYPE_OF_ITEM.item_shield);
        GameObject far = Live("DropItem")[0];
        Assert.Equal("item_shield", far.GetComponent<tk2dSprite>().name);
        // A drop one unit above the ship is picked up within a second, setting the bullet type to
        // 3.
        EffectController.Instance.InstantiateItem(Player.transform.position + new Vector3(0, 1, 0), Constant.TYPE_OF_ITEM.item_bulet_3);
        Wait(1);
        Assert.Equal(3, Player.pM.currentBullet);
        Assert.True(far.transform.position.y < 9);
        Wait(9);
        // After ten seconds in total, no drops remain.
        Assert.Empty(Live("DropItem"));
    }

    [Fact]
    public void Each_item_picked_up_has_its_effect() {
        Start();
        // Two hearts from 2 lives end at 3, so the life count stops at 3.
        Level.gameLife = 2;
        Constant.TYPE_OF_ITEM[] items = { Constant.TYPE_OF_ITEM.item_heart, Constant.TYPE_OF_ITEM.item_heart, Constant.TYPE_OF_ITEM.item_shield,
            Constant.TYPE_OF_ITEM.item_bulet_8, Constant.TYPE_OF_ITEM.item_bulet_lighting, Constant.TYPE_OF_ITEM.item_double };
        foreach (var item in items) {
            EffectController.Instance.InstantiateItem(Player.transform.position, item);
            // Each drop is placed on the ship and picked up within the short wait.
            Wait(0.04f);
        }
        Assert.Equal(3, Level.gameLife);
        Assert.True(Player.Shield.activeSelf);
        Assert.Equal(8, Player.pM.currentBullet);
        Assert.True(SoundController.Instance.laser_beamPlaying);
        Assert.Equal(2, Player.gunCount);
        EffectController.Instance.InstantiateItem(Player.transform.position, Constant.TYPE_OF_ITEM.item_bulet_trip_arow);
        Wait(3);
        Assert.Contains(Live("Bullet1"), b => b.GetComponent<Rigidbody2D>().velocity.x < 0);
        // Triple-arrow shots include some moving left, and each does 21 damage.
        Assert.Equal(21f, Live("Bullet1")[0].GetComponent<BulletType1Controller>().damage);
        Wait(2.1f);
        // After 5.1 s more, the shield and the laser sound have both ended.
        Assert.False(Player.Shield.activeSelf);
        Assert.False(SoundController.Instance.laser_beamPlaying);
    }

    [Fact]
    public void Waves_are_runs_of_one_enemy_type_and_a_level_is_won_only_with_none_alive() {
        Start();
        Player.isImmortal = false;
        // The map's enemy types run 1,1,2,2,2,1; SpawnWave spawns the run of equal types starting
        // at the given index and returns the index after it. For example, starting at 0 it returns
        // 2, starting at 2 it returns 5, and starting at 5 it returns the list's end, 6.
        var map = new[] { 1, 1, 2, 2, 2, 1 }.Select(t => new MapEnemyPosition((Constant.TYPE_OF_ENEMY)t, new[] { Vector3.zero }, new[] { 9f }, null)).ToList();
        var list = new System.Collections.Generic.List<EnemyController>();
        Assert.Equal(2, DemoSpawnerEnemyController.SpawnWave(map, 0, Level._SpawnerEnemyController.Enemy, Vector3.zero, list));
        Assert.Equal(5, DemoSpawnerEnemyController.SpawnWave(map, 2, Level._SpawnerEnemyController.Enemy, Vector3.zero, list));
        Assert.Equal(6, DemoSpawnerEnemyController.SpawnWave(map, 5, Level._SpawnerEnemyController.Enemy, Vector3.zero, list));
        Level.enemyCount = 1;
        // Bringing the count to zero does not win the level while any enemy is still alive.
        Level.ReduceEnemyCount();
        Assert.False(Player.isImmortal);
        foreach (EnemyController e in Level._listEnemyController) e._isAlive = false;
        Level.enemyCount = 1;
        Level.ReduceEnemyCount();
        Assert.True(Player.isImmortal);
    }

    [Fact]
    public void Weapon_drops_rise_with_the_level_band() {
        Start();
        int[][] bands = { new[] { 10, 2, 3 }, new[] { 20, 2, 4 }, new[] { 30, 3, 5 }, new[] { 40, 4, 6 }, new[] { 60, 5, 8 } };
        foreach (int[] b in bands) {
            // Each band row holds a level, then the lowest and highest weapon type; for example,
            // at level 60, 300 rolls must cover exactly types 5 to 8.
            var rolls = Enumerable.Range(0, 300).Select(i => EffectController.Instance.ReturnRandomTypeOfItemBullet(b[0])).Distinct().OrderBy(i => i);
            Assert.Equal(Enumerable.Range(b[1], b[2] - b[1] + 1), rolls);
        }
    }

    [Fact]
    public void The_camera_is_forced_to_two_by_three() {
        Start();
        Assert.Equal(2f / 3f, Object.FindObjectOfType<Camera>().aspect);
    }

    [Fact]
    public void Home_ship_shots_take_its_sprite_and_go_back_after_half_a_second_of_real_time() {
        Start();
        Tap("OnBtnHomeClick");
        Wait(0.1f);
        // Time is frozen, yet the Home shot, which uses the sprite named after _randomSpace, is
        // gone after half a second.
        Time.timeScale = 0;
        GameObject shot = Live("Bullet3")[0];
        Assert.Equal(HomeController.Instance._randomSpace.ToString(), shot.GetComponent<tk2dSprite>().name);
        Wait(0.5f);
        Assert.False(shot.activeSelf);
    }

    [Fact]
    public void Progress_and_settings_are_kept_across_starts() {
        Start();
        GameStatic.Instance.soundOn = false;
        GameStatic.Instance.game_difficult = Constant.GAME_DIFFICULT.MEDIUM;
        // Sound off, medium difficulty and the raised level all survive the restart, while music
        // keeps its default of on.
        GameStatic.Instance.IncreaseCurrentLevel();
        Restart(() => GameStatic.Instance.game_difficult = Constant.GAME_DIFFICULT.MEDIUM);
        Assert.False(GameStatic.Instance.soundOn);
        Assert.True(GameStatic.Instance.musicOn);
        Assert.Equal(1, GameStatic.Instance.currentLevel);
        Assert.Contains("txtLevel: LEVEL 2", Screen);
    }
}
