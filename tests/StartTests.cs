/*
 * Checks the first seconds of a run: the loading count, the tables and default saved values set at
 * boot, the intro shown only on a first launch, the main screen's contents, the G key's gold and
 * quitting with two Escape presses. Each test begins with Play.Start or Play.MainScreen, which
 * reset the engine and, unless fresh is false, clear saved data.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void LoadingCountsUpThenOpensTheGameScene()
    {
        var output = new StringWriter();
        GameConsole game = Play.Start(output);
        // Loading climbs at 60% a second: 30 at 0.5 s, 60 at 1 s and 96 at 1.6 s; by 1.7 s it is
        // gone and the intro panel shows.
        game.Wait(0.5f);
        Assert.Contains("loading 30%", Play.Screen(game, output));
        game.Wait(0.5f);
        Assert.Contains("loading 60%", Play.Screen(game, output));
        game.Wait(0.6f);
        Assert.Contains("loading 96%", Play.Screen(game, output));
        game.Wait(0.1f);
        string screen = Play.Screen(game, output);
        Assert.DoesNotContain("loading", screen);
        Assert.Contains("[ui://OneTimePanel/Main]", screen);
    }

    [Fact]
    public void BootLoadsTablesSavesDefaultsAndPlaysMenuMusic()
    {
        GameConsole game = Play.Start();
        game.Wait(3);
        // After 3 s the tables hold 15 tops, 15 enemies and at least 20 names; top 1 is owned and
        // selected, sound and vibration are on, the level is 1, and exactly one object holds a
        // GameManager.
        Assert.Equal(15, DataManager.cfg_tuoluobase_list.Count);
        Assert.Equal(15, DataManager.cfg_EnemyBase_list.Count);
        Assert.True(DataManager.cfg_nameBase_list.Count >= 20);
        Assert.Equal(1, PlayerPrefs.GetInt(DataEvents.TuoLuoShopId_ + 1));
        Assert.Equal(0, PlayerPrefs.GetInt(DataEvents.TuoLuoShopId_ + 2));
        Assert.Equal(1, PlayerPrefs.GetInt(DataEvents.SelectTuoLuoId));
        Assert.Equal(1, PlayerPrefs.GetInt(DataEvents.Data_audio_state));
        Assert.Equal(1, PlayerPrefs.GetInt(DataEvents.Data_vitate_state));
        Assert.Equal(1, PlayerPrefs.GetInt(DataEvents.Player_level));
        Assert.Single(EngineHost.Objects, o => o.GetComponent<GameManager>() != null);
        Assert.True(GameManager.Instance.audioSource.isPlaying);
        Assert.Equal("bgm_main", GameManager.Instance.audioSource.clip.name);
    }

    [Fact]
    public void IntroShowsOnlyOnTheFirstLaunch()
    {
        var output = new StringWriter();
        GameConsole game = Play.Start(output);
        game.Wait(2);
        game.Run("click btn_tiaozhan");
        string screen = Play.Screen(game, output);
        Assert.DoesNotContain("OneTimePanel", screen);
        Assert.Contains("[ui://MainPanel/Main]", screen);

        // fresh: false keeps the first launch's saved data, so the second launch goes to the main
        // panel with no intro click.
        game = Play.Start(output, fresh: false);
        game.Wait(2);
        screen = Play.Screen(game, output);
        Assert.DoesNotContain("OneTimePanel", screen);
        Assert.Contains("[ui://MainPanel/Main]", screen);
    }

    [Fact]
    public void MainScreenShowsNameGoldTallyAndTopPreview()
    {
        var output = new StringWriter();
        GameConsole game = Play.MainScreen(output);
        string screen = Play.Screen(game, output);
        Assert.Contains("txt_name \"陀螺名字\"", screen);
        Assert.Contains("btn_gold \"0\"", screen);
        Assert.Contains("txt_success \"[color=#97f02e]胜利[/color] 0\"", screen);
        Assert.Contains("txt_failed \"[color=#ff6407]失败[/color] 0\"", screen);
        Assert.Contains("model wraps tuoluo1(Clone)", screen);
    }

    [Fact]
    public void KeyGAddsGoldSeenWhenTheMainScreenShowsAgain()
    {
        var output = new StringWriter();
        GameConsole game = Play.MainScreen(output);
        // G saves 10000 gold at once, but the label still reads 0 until the main screen shows
        // again after the settings popup closes.
        game.Run("key G");
        Assert.Equal(10000, PlayerPrefs.GetInt(DataEvents.Player_total_gold));
        Assert.Contains("btn_gold \"0\"", Play.Screen(game, output));
        game.Run("click btn_set");
        game.Run("click btn_back");
        Assert.Contains("btn_gold \"10000\"", Play.Screen(game, output));
    }

    [Fact]
    public void EscapeTwiceWithinHalfASecondQuits()
    {
        GameConsole game = Play.MainScreen();
        game.Run("key Escape");
        game.Wait(0.6f);
        // A second Escape 0.6 s after the first does not quit; one 0.2 s after that does.
        game.Run("key Escape");
        Assert.False(game.Quit);
        game.Wait(0.2f);
        game.Run("key Escape");
        Assert.True(game.Quit);
    }
}
