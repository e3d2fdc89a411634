/*
 * Plays matches through to the results panel and checks what it saves and pays: the tally, the
 * level, gold per kill, the ad offers, the bigger-wave notice, the one-match trial top, the revive
 * countdown and the HFMob lines in output. Win and Lose both end on the results panel and reach it
 * through Play.Battle; Lose always starts a fresh run, which clears saved data, while Win can
 * carry on in a given game. Gold reads the saved total and Shown reads the number on the panel, so
 * the two can be compared after paying out.
 */
using System.IO;
using FairyGUI;
using UnityEngine;
using Xunit;

public class ResultsTests
{
    static PlayerController Players => PlayerController.GetInstance();

    /// <summary>A match won with one kill, on the results screen.</summary>
    static GameConsole Win(StringWriter output, GameConsole game = null)
    {
        game = Play.Battle(output, game: game);
        // Only enemy 1 is hit, so among the deaths that follow only its fall is a kill; every
        // enemy falling ends the match in a win.
        game.Run("hit 1");
        for (int n = 1; n <= Players.enemy_list.Count; n++) game.Run("fall " + n);
        // 2.5 s is past the 2 s after the last death at which the win panel opens.
        game.Wait(2.5f);
        return game;
    }

    /// <summary>A match lost with the given kills, on the results screen.</summary>
    static GameConsole Lose(StringWriter output, int kills)
    {
        // Battle with no game starts a fresh run, so saved data such as a level or wins set
        // earlier is cleared.
        GameConsole game = Play.Battle(output);
        for (int n = 1; n <= kills; n++)
        {
            game.Run("hit " + n);
            game.Run("fall " + n);
        }
        // The player's fall loses the match; the loss panel opens about half a second later,
        // within the 1 s waited.
        game.Run("fall player");
        game.Wait(1);
        return game;
    }

    static int Gold => PlayerPrefs.GetInt(DataEvents.Player_total_gold);

    /// <summary>
    /// Play.Panel gives null when the results panel is not shown, so Shown is only for use while it
    /// is showing.
    /// </summary>
    static int Shown(string name) => int.Parse(Play.Panel("GameOverPanel").GetChild(name).text);

    [Fact]
    public void WinSavesTheTallyAndLevelAndOffersGoldPerKill()
    {
        var output = new StringWriter();
        GameConsole game = Win(output);
        Assert.Equal(1, PlayerPrefs.GetInt(DataEvents.SuccessNumber));
        // A win adds to SuccessNumber and lifts Player_level from 1 to 2; the loss below leaves
        // the level at 1.
        Assert.Equal(2, PlayerPrefs.GetInt(DataEvents.Player_level));
        string screen = Play.Screen(game, output);
        Assert.Contains("txt_zhanji \"1 胜0 败\"", screen);
        Assert.Contains("txt_jisha \"1\"", screen);
        // One kill offers between 100 and 149 gold on a win, against 10 per kill on a loss, and
        // the ad button is visible.
        Assert.InRange(Shown("txt_jinbi"), 100, 149);
        Assert.True(Play.Panel("GameOverPanel").GetChild("btn_ads").visible);
    }

    [Fact]
    public void LossSavesTheTallyAndPaysTenAKill()
    {
        var output = new StringWriter();
        GameConsole game = Lose(output, kills: 1);
        Assert.Equal(1, PlayerPrefs.GetInt(DataEvents.Failednumber));
        Assert.Equal(1, PlayerPrefs.GetInt(DataEvents.Player_level));
        string screen = Play.Screen(game, output);
        Assert.Contains("txt_zhanji \"0 胜1 败\"", screen);
        Assert.Contains("txt_jinbi \"10\"", screen);
    }

    [Fact]
    public void NoGoldHidesTheAdOffer()
    {
        var output = new StringWriter();
        GameConsole game = Lose(output, kills: 0);
        // With no kills the loss offers no gold and the ad button is hidden.
        Assert.Contains("btn_ads hidden", Play.Screen(game, output));
    }

    [Fact]
    public void ContinuePaysOnceAndReturnsToTheMenuMusic()
    {
        var output = new StringWriter();
        GameConsole game = Win(output);
        int gold = Shown("txt_jinbi");
        // Continue moves exactly the shown amount into the saved total, which started at 0, closes
        // the results and mask panels and switches back to the menu music.
        game.Run("click btn_jixu");
        game.Wait(1);
        Assert.Equal(gold, Gold);
        string screen = Play.Screen(game, output);
        Assert.Contains("btn_gold \"" + gold + "\"", screen);
        Assert.DoesNotContain("GameOverPanel", screen);
        Assert.DoesNotContain("MaskPanel", screen);
        Assert.Equal("bgm_main", GameManager.Instance.audioSource.clip.name);
    }

    [Fact]
    public void RewardAdPaysThreeTimesOnceWhenWatchedAndBackPaysNothing()
    {
        var output = new StringWriter();
        GameConsole game = Win(output);
        int gold = Shown("txt_jinbi");
        // With the video reported as not watched, the ad is requested but nothing is paid and the
        // results stay; once it is watched, the second click pays three times the shown gold and
        // returns to the main panel.
        HF.Mob.HFMob.RewardedVideoWatched = false;
        game.Run("click btn_ads");
        Assert.Contains("[HFMob] rewarded video", output.ToString());
        Assert.Equal(0, Gold);
        Assert.NotNull(Play.Panel("GameOverPanel"));
        HF.Mob.HFMob.RewardedVideoWatched = true;
        game.Run("click btn_ads");
        Assert.Equal(3 * gold, Gold);
        Assert.Contains("[ui://MainPanel/Main]", Play.Screen(game, output));

        // A second win in the same game, left by the back button, pays nothing more.
        Win(output, game);
        game.Run("click btn_back");
        Assert.Equal(3 * gold, Gold);
        Assert.Contains("[ui://MainPanel/Main]", Play.Screen(game, output));
    }

    [Fact]
    public void FullscreenAdNeedsLevelAboveTwoAndTheWaitPassed()
    {
        var output = new StringWriter();
        GameConsole game = Play.MainScreen(output);
        // Level 3 is set in this run, yet leaving the win by the back button shows no fullscreen
        // ad.
        PlayerPrefs.SetInt(DataEvents.Player_level, 3);
        Win(output, game);
        game.Run("click btn_back");
        Assert.DoesNotContain("fullscreen video", output.ToString());

        // Lose starts a fresh run, so the level is back to 1 and continuing shows no ad; output is
        // not cleared, so the check covers every line printed so far.
        game = Lose(output, kills: 0);
        game.Run("click btn_jixu");
        Assert.DoesNotContain("fullscreen video", output.ToString());

        game = Lose(output, kills: 0);
        // In the third run, level 3 is set after the fresh start; continuing then shows the
        // fullscreen ad, and game_time is back below 1 s.
        PlayerPrefs.SetInt(DataEvents.Player_level, 3);
        game.Run("click btn_jixu");
        Assert.Contains("[HFMob] fullscreen video", output.ToString());
        Assert.True(AdsManager.Instance.game_time < 1);
    }

    [Fact]
    public void ThirdWinOpensTheBiggerWaveNotice()
    {
        var output = new StringWriter();
        GameConsole game = Play.MainScreen(output);
        // Two saved wins make this the third win; continuing opens the notice with 3 in large
        // type, and closing it removes both the notice and its mask.
        PlayerPrefs.SetInt(DataEvents.SuccessNumber, 2);
        Win(output, game);
        game.Run("click btn_jixu");
        game.Wait(0.2f);
        GComponent notice = Play.Panel("UpnumPanel");
        Assert.Contains("[size=100]3[/size]", notice.GetChild("txt_tips").text);
        game.Run("click btn_close");
        string screen = Play.Screen(game, output);
        Assert.DoesNotContain("UpnumPanel", screen);
        Assert.DoesNotContain("MaskPanel", screen);

        // The fourth win opens no notice; key U opens it on demand.
        Win(output, game);
        game.Run("click btn_jixu");
        game.Wait(0.2f);
        Assert.Null(Play.Panel("UpnumPanel"));
        game.Run("key U");
        Assert.NotNull(Play.Panel("UpnumPanel"));
    }

    [Fact]
    public void TrialTopLastsOneMatch()
    {
        var output = new StringWriter();
        GameConsole game = Play.MainScreen(output);
        // In the shop, right moves to top 2 and the ad button starts its trial, since Play.Start
        // marks rewarded videos as watched; the next match then uses top 2.
        game.Run("click btn_shop");
        game.Run("click btn_right");
        game.Run("click btn_ads");
        game.Run("click btn_back");
        Play.Battle(output, game: game);
        Assert.Equal("tuoluo2(Clone)", Players.player.transform.GetChild(0).gameObject.name);
        Win(output, game);
        // After the match, top 2 is still not owned, and continuing puts the selection back on top
        // 1 for the preview and the next match.
        Assert.Equal(0, PlayerPrefs.GetInt(DataEvents.TuoLuoShopId_ + 2));
        game.Run("click btn_jixu");
        Assert.Equal(1, GameManager.Instance.selectTuoLuoId);
        Assert.Contains("model wraps tuoluo1(Clone)", Play.Screen(game, output));
        Play.Battle(output, game: game);
        Assert.Equal("tuoluo1(Clone)", Players.player.transform.GetChild(0).gameObject.name);
    }

    [Fact]
    public void ReviveCountsDownThenOpensTheResults()
    {
        var output = new StringWriter();
        GameConsole game = Play.Battle(output);
        // The revive panel is shown straight from the UI manager's dictionary; one frame later its
        // button reads 5s. The results panel is still absent at 5.8 s and open by 6.1 s, with the
        // revive panel closed.
        GameManager.Instance.currentUiManager.UIPanelDict[UIPanelType.GameFuHuoPanel].Show();
        game.Wait(GameConsole.Frame);
        Assert.Contains("btn_fuhuo \"5s\"", Play.Screen(game, output));
        game.Wait(5.8f);
        Assert.Null(Play.Panel("GameOverPanel"));
        game.Wait(0.3f);
        Assert.Null(Play.Panel("GameFuHuoPanel"));
        Assert.NotNull(Play.Panel("GameOverPanel"));
    }

    [Fact]
    public void ReviveButtonClosesThePanelAndStopsTheCount()
    {
        var output = new StringWriter();
        GameConsole game = Play.Battle(output);
        GameManager.Instance.currentUiManager.UIPanelDict[UIPanelType.GameFuHuoPanel].Show();
        // Clicking revive closes the panel, and 7 s later no results panel has opened, so the
        // countdown did not run on.
        game.Run("click btn_fuhuo");
        game.Wait(7);
        Assert.Null(Play.Panel("GameFuHuoPanel"));
        Assert.Null(Play.Panel("GameOverPanel"));
    }

    [Fact]
    public void MatchReportsItsLevelAndBannersFollowThePanels()
    {
        var output = new StringWriter();
        GameConsole game = Play.MainScreen(output);
        game.Run("click btn_set");
        // EndsWith requires the banner line to be the last one printed; carriage returns are
        // removed so the check holds with either line ending.
        Assert.EndsWith("[HFMob] banner shown\n", output.ToString().Replace("\r", ""));
        game.Run("click btn_back");
        Assert.EndsWith("[HFMob] banner hidden\n", output.ToString().Replace("\r", ""));
        game.Run("click btn_shop");
        Assert.Contains("[HFMob] banner shown", output.ToString());
        // Output is cleared so each check sees only the lines of the click that follows.
        output.GetStringBuilder().Clear();
        game.Run("click btn_back");
        Assert.Contains("[HFMob] banner hidden", output.ToString());
        output.GetStringBuilder().Clear();
        // Level 4 is set before the win, and the game start and finish lines report it; the loss
        // after it starts fresh, so it reports level 1.
        PlayerPrefs.SetInt(DataEvents.Player_level, 4);
        Win(output, game);
        Assert.Contains("[HFMob] banner shown", output.ToString());
        Assert.Contains("[HFMob] game started 4", output.ToString());
        Assert.Contains("[HFMob] game finished 4", output.ToString());
        output.GetStringBuilder().Clear();
        game.Run("click btn_back");
        Assert.Contains("[HFMob] banner hidden", output.ToString());
        Lose(output, kills: 0);
        Assert.Contains("[HFMob] game failed 1", output.ToString());
    }
}
