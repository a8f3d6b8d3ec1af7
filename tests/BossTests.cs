/*
 * Drives the boss stage through the Game harness. ToBoss wins level 10 at a chosen difficulty and
 * taps Next, after which Stage reads the boss scene's controller. KillEscorts sends lethal damage
 * to every enemy in that controller's list that is still alive. Player.isImmortal serves as the
 * win signal, as WinLevel also uses it.
 */
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

public class BossTests : Game {
    static GameBossController Stage { get { return GameBossController.Instance; } }

    /// <summary>Level 10 of the difficulty won, then Next, as the player goes to the boss.</summary>
    static void ToBoss(Constant.GAME_DIFFICULT difficulty) {
        // The action runs after Program.Start and before the level opens, so level 10 and the
        // difficulty are both set when that level begins.
        Start(() => {
            GameStatic.Instance.game_difficult = difficulty;
            GameStatic.Instance.currentLevelMedium = GameStatic.Instance.currentLevel = 10;
        });
        WinLevel();
        Tap("OnBtnNextClick");
        Wait(0.02f);
    }

    static void KillEscorts() {
        // ToList takes a snapshot first, so the GotBullet handling never runs while the live list
        // is being enumerated.
        foreach (EnemyController e in Stage._listEnemyController.Where(e => e._isAlive).ToList()) e.SendMessage("GotBullet", 100f);
    }

    [Fact]
    public void Boss_stage_starts_fights_with_shots_meteors_and_escorts_and_is_won() {
        ToBoss(Constant.GAME_DIFFICULT.MEDIUM);
        Assert.Equal("Demo Boss", Scene);
        Assert.Contains("txtLevel: BOSS", Screen);
        Assert.Equal(Constant.TYPE_OF_ENEMY.ENEMY_TYPE_2, Stage.ListMapEnemyPosition[0].typeOfEnemy);
        Assert.False(Player.canControll);
        // Control is off on arrival and comes on after just over two seconds.
        Wait(2.1f);
        Assert.True(Player.canControll);
        Assert.NotEmpty(Live("Bullet1"));
        Player.StopFire();
        Assert.Equal(2, Stage.enemyCount);
        Player.isImmortal = true;
        Wait(3f);
        // At medium difficulty, boss shots carry 50 damage and a sprite whose name sorts at or
        // after b5.
        Assert.Contains(Live("EnemyBullet"), b => b.GetComponent<BulletTypeEnemyController>().bm.damage == 50 && b.GetComponent<tk2dSprite>().name.CompareTo("b5") >= 0);
        Assert.NotEmpty(Live("Meteor"));
        Player.isImmortal = false;
        Player.SendMessage("GotBullet", new BulletModel { damage = 100 });
        Assert.Contains("txtGameLife: 2", Screen);
        Player.isImmortal = true;
        KillEscorts();
        Assert.NotEqual("0", Stage.txtGameScore.text);
        BossController.Instance.SendMessage("GotBullet", 1000f);
        Assert.Contains(Live("Explosion"), e => e.GetComponent<tk2dSprite>().name == "explosion_BOSS");
        KillEscorts();
        // The victory popup waits until both the boss and every escort are gone.
        Until(() => Popups.Contains("PopupGameVictory"));
        Assert.Contains("txtScore: " + Stage.gameScore + "\n", Screen);
        Tap("OnBtnNextClick");
        Wait(0.02f);
        Assert.Equal("Demo", Scene);
        Assert.Contains("txtLevel: LEVEL 12", Screen);
    }

    [Fact]
    public void Boss_stage_is_won_once_boss_and_escorts_are_gone_in_either_order() {
        ToBoss(Constant.GAME_DIFFICULT.EASY);
        Wait(2.1f);
        BossController.Instance.SendMessage("GotBullet", 1000f);
        Assert.False(Player.isImmortal);
        KillEscorts();
        // A second pass clears any escort still alive after the first.
        KillEscorts();
        Assert.True(Player.isImmortal);
        // A new game replays the stage, this time clearing the escorts before the boss.
        Tap("OnNewGameClick");
        Wait(2.2f);
        KillEscorts();
        KillEscorts();
        Assert.False(Stage.isBossDied || Player.isImmortal);
        BossController.Instance.SendMessage("GotBullet", 1000f);
        Assert.True(Player.isImmortal);
    }
}
