/*
 * Drives the game's popups through the Game base class by tapping handler names, waiting, then
 * checking the popup list, the scene, Time.timeScale, PlayerPrefs and on-screen text. The cases
 * cover the pause and settings popup with the escape key, going home, retrying after game over,
 * moving to the next level or past the last one, and watching a video after game over. Each test
 * starts from Start and checks the state after each step.
 */
using AssemblyCSharp;
using UnityEngine;
using Xunit;

public class PopupTests : Game {
    [Fact]
    public void Pause_popup_shows_and_saves_the_settings_and_the_back_key_pauses_and_continues() {
        Start();
        Tap("ONPauseGameClick");
        Wait(0.5f);
        // The expected string has the popup name followed by the button names in parentheses.
        Assert.Equal("popups: PopupGamePause (BtnSoundEnable BtnMusicEnable)", Popups);
        Assert.Equal(0f, Time.timeScale);
        // Tapping the Enable buttons turns sound and music off, stored as the int 0 and the string
        // "0".
        Tap("OnPopupGameSettingBtnSoundEnableClick");
        Tap("OnPopupGameSettingBtnMusicEnableClick");
        Assert.False(SoundController.Instance.musicPlaying);
        Assert.Equal("0", PlayerPrefs.GetString(Constant.GAME_MUSIC));
        Assert.Equal(0, PlayerPrefs.GetInt(Constant.GAME_SOUND));
        // The Music Disable button turns music back on, while sound stays off.
        Tap("OnPopupGameSettingBtnMusicDisableClick");
        Assert.True(SoundController.Instance.musicPlaying);
        Tap("OnBtnContinueClick");
        Wait(0.6f);
        Assert.Equal("popups: ", Popups);
        Assert.Equal(1f, Time.timeScale);
        Program.Input("key escape");
        Wait(0.7f);
        // Escape reopens the pause popup, and the button names now show sound off and music on.
        Assert.Equal("popups: PopupGamePause (BtnSoundDisable BtnMusicEnable)", Popups);
        Program.Input("key escape");
        Wait(0.6f);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Home_pools_the_enemies_and_opens_home() {
        Start();
        // The reference is taken before going home, so the test can check that the same enemy
        // object is deactivated and not lost.
        EnemyController enemy = Level._listEnemyController[0];
        Tap("OnBtnHomeClick");
        Assert.Equal("Home", Scene);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.NotNull(HomeController.Instance);
    }

    [Fact]
    public void Retry_after_game_over_plays_the_level_again() {
        Start();
        LoseLastLife();
        Tap("OnNewGameClick");
        Assert.Equal("Demo", Scene);
        Wait(0.1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(Constant.TYPE_OF_SCENE_POPUP.Gameplay, GameStatic.Instance.typeScene_Popup);
        Assert.Contains("txtGameLife: 3", Screen);
        Assert.True(Player.canControll);
    }

    [Fact]
    public void Next_opens_the_next_level_and_after_the_last_the_full_level_popup() {
        Start();
        WinLevel();
        Tap("OnBtnNextClick");
        Wait(0.02f);
        Assert.Contains("txtLevel: LEVEL 2", Screen);
        // Restarting at MAX_LEVEL makes the next win the last level, so Next opens PopupFullLevel
        // rather than level 2.
        Restart(() => GameStatic.Instance.currentLevel = Constant.MAX_LEVEL);
        WinLevel();
        Tap("OnBtnNextClick");
        Wait(1f);
        Assert.Equal("popups: PopupFullLevel", Popups);
        Tap("OnBtnContinue_PopupFullLevel");
        Wait(1f);
        Assert.Equal("popups: PopupGameVictory", Popups);
    }

    [Fact]
    public void A_video_after_game_over_brings_a_life_back_or_says_it_failed_or_none_is_ready() {
        Start();
        LoseLastLife();
        Tap("OnBtnWatchAdClick");
        Wait(1f);
        Assert.Equal("popups: PopupOps", Popups);
        Tap("OnBtnContinue_PopupOpsClick");
        Wait(1f);
        Assert.Null(Program.Input("key escape"));
        Wait(1f);
        Assert.Equal("popups: PopupGameOver (btnAdd1)", Popups);
        // ReadyVideo(false) sends the next watch tap to the failure popup, and ReadyVideo(true)
        // later sends it to the bonus popup.
        SelteNiaAdvertiserController.Instance.ReadyVideo(false);
        Tap("OnBtnWatchAdClick");
        Wait(0.6f);
        Assert.Equal("popups: PopupBonusFail", Popups);
        Tap("OnBtnContinue_PopupBonusFailClick");
        Wait(1f);
        Assert.Equal("popups: PopupGameOver (btnAdd1)", Popups);
        SelteNiaAdvertiserController.Instance.ReadyVideo(true);
        Tap("OnBtnWatchAdClick");
        Wait(0.6f);
        Assert.Equal("popups: PopupBonus", Popups);
        // A successful video brings the player back to one life.
        Assert.Contains("txtGameLife: 1", Screen);
        Tap("OnBtnContinue_PopupBonusClick");
        Wait(0.6f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("popups: ", Popups);
    }
}
