/*
 * Tests the settings popup and the shop of tops through clicks from the main screen: the sound and
 * vibration switches, paging, buying in order, selecting an owned top and the ad trial. Shop opens
 * the shop panel from a fresh main screen, first pressing G for 10000 gold when rich is set, and
 * Top finds that panel. Page and buy state are read from the c1 and c_buy values the screen
 * prints.
 */
using System.IO;
using FairyGUI;
using UnityEngine;
using Xunit;

public class ShopTests
{
    static GameConsole Shop(StringWriter output, bool rich = false)
    {
        GameConsole game = Play.MainScreen(output);
        if (rich) game.Run("key G");
        game.Run("click btn_shop");
        return game;
    }

    static GComponent Top => Play.Panel("ShopPanel");

    [Fact]
    public void SoundAndVibrationSwitchAndBackClosesThePopup()
    {
        var output = new StringWriter();
        GameConsole game = Play.MainScreen(output);
        game.Run("click btn_set");
        Assert.Contains("[ui://Res_Common/MaskPanel]", Play.Screen(game, output));
        game.Run("click btn_audio");
        // Switching sound off saves 0, stops the music and mutes the stage; switching it back
        // saves 1, restarts the music and sets the stage volume to 0.3.
        Assert.Equal(0, PlayerPrefs.GetInt(DataEvents.Data_audio_state));
        Assert.False(GameManager.Instance.audioSource.isPlaying);
        Assert.Equal(0f, Stage.inst.soundVolume);
        game.Run("click btn_audio");
        Assert.Equal(1, PlayerPrefs.GetInt(DataEvents.Data_audio_state));
        Assert.True(GameManager.Instance.audioSource.isPlaying);
        Assert.Equal(0.3f, Stage.inst.soundVolume);
        Assert.Contains("btn_audio selected", Play.Screen(game, output));
        game.Run("click btn_vitate");
        Assert.Equal(0, PlayerPrefs.GetInt(DataEvents.Data_vitate_state));
        // Once vibration is switched off, its button's line ends right after the name, with no
        // selected; carriage returns are removed before the match.
        Assert.Contains("  btn_vitate\n", Play.Screen(game, output).Replace("\r", ""));
        game.Run("click btn_back");
        string screen = Play.Screen(game, output);
        Assert.DoesNotContain("SetPanel", screen);
        Assert.DoesNotContain("MaskPanel", screen);
    }

    [Fact]
    public void ShopListsTopsAndPagesStopAtTheEnds()
    {
        var output = new StringWriter();
        GameConsole game = Shop(output);
        GList list = Top.GetChild("tuoluo_list").asList;
        // Fifteen items, one for each top in the table; in a fresh run only the first is owned, so
        // its icon is white and the second's is black.
        Assert.Equal(15, list.numItems);
        var second = (GComponent)list.GetChildAt(1);
        Assert.Equal("[color=#9be15d]白虎陀螺[/color]", second.GetChild("title").text);
        Assert.Equal(Color.black, second.GetChild("icon").asLoader.color);
        Assert.Equal(Color.white, ((GComponent)list.GetChildAt(0)).GetChild("icon").asLoader.color);
        Assert.Equal(1, second.GetChild("star").asList.numItems);
        Assert.Equal(2, second.GetController("cc").selectedIndex);
        // c1 is the page, one per top, and c_buy=3 marks the selected top; btn_left on the first
        // page stays on page 0.
        Assert.Contains("c1=0 c_buy=3", Play.Screen(game, output));
        game.Run("click btn_left");
        Assert.Contains("c1=0 c_buy=3", Play.Screen(game, output));
        // Page 1 shows top 2 for sale at 2000 with c_buy 0; fifteen more right clicks stop at page
        // 14, the last.
        game.Run("click btn_right");
        string screen = Play.Screen(game, output);
        Assert.Contains("c1=1 c_buy=0", screen);
        Assert.Contains("btn_buy \"2000\"", screen);
        for (int i = 0; i < 15; i++) game.Run("click btn_right");
        Assert.Contains("c1=14 c_buy=0", Play.Screen(game, output));
    }

    [Fact]
    public void BuyingTakesThePriceOnlyInOrder()
    {
        var output = new StringWriter();
        GameConsole game = Shop(output, rich: true);
        game.Run("click btn_right");
        game.Run("click btn_right");
        // From page 2, the third top cannot be bought while the second is not owned: a tip appears
        // and nothing is paid.
        game.Run("click btn_buy");
        Assert.Contains("\"先购买前一个陀螺\"", Play.Screen(game, output));
        Assert.Equal(0, PlayerPrefs.GetInt(DataEvents.TuoLuoShopId_ + 3));
        Assert.Equal(10000, PlayerPrefs.GetInt(DataEvents.Player_total_gold));
        game.Run("click btn_left");
        // Buying top 2 takes its 2000 from 10000, stores 1 as its owned flag, hides the buy
        // button, sets c_buy to 1 and turns its icon white.
        game.Run("click btn_buy");
        string screen = Play.Screen(game, output);
        Assert.Contains("\"购买成功\"", screen);
        Assert.Contains("c1=1 c_buy=1", screen);
        Assert.Contains("btn_buy \"2000\" hidden", screen);
        Assert.Equal(1, PlayerPrefs.GetInt(DataEvents.TuoLuoShopId_ + 2));
        Assert.Equal(8000, PlayerPrefs.GetInt(DataEvents.Player_total_gold));
        Assert.Equal(Color.white, ((GComponent)Top.GetChild("tuoluo_list").asList.GetChildAt(1)).GetChild("icon").asLoader.color);
    }

    [Fact]
    public void UsingAnOwnedTopSelectsItAndRebuildsThePreview()
    {
        var output = new StringWriter();
        GameConsole game = Shop(output, rich: true);
        game.Run("click btn_right");
        game.Run("click btn_buy");
        // Using the owned top saves it as selected, rebuilds the preview with its model and shows
        // c_buy 3; reopening the shop lands on its page, 1.
        game.Run("click btn_use");
        string screen = Play.Screen(game, output);
        Assert.Contains("\"选择成功\"", screen);
        Assert.Contains("model wraps tuoluo2(Clone)", screen);
        Assert.Contains("c1=1 c_buy=3", screen);
        Assert.Equal(2, GameManager.Instance.selectTuoLuoId);
        Assert.Equal(2, PlayerPrefs.GetInt(DataEvents.SelectTuoLuoId));
        game.Run("click btn_back");
        game.Run("click btn_shop");
        Assert.Contains("c1=1 c_buy=3", Play.Screen(game, output));
    }

    [Fact]
    public void AdTrialNeedsThePreviousTopAndHappensOncePerAd()
    {
        var output = new StringWriter();
        GameConsole game = Shop(output);
        game.Run("click btn_right");
        game.Run("click btn_right");
        // An ad trial of top 3 is refused while top 2 is not owned.
        game.Run("click btn_ads");
        Assert.Contains("\"购买前一个陀螺，才能试用\"", Play.Screen(game, output));
        Assert.Equal(0, PlayerPrefs.GetInt(DataEvents.TuoLuoShopId_ + 3));

        game.Run("click btn_back");
        // Back removes the shop's ad listener from Messenger, and reopening adds exactly one, so
        // listeners do not pile up across openings.
        Assert.False(Messenger.eventTable.ContainsKey(AdsEvents.Ads_shop_tuoluo));
        game.Run("click btn_shop");
        Assert.Single(Messenger.eventTable[AdsEvents.Ads_shop_tuoluo].GetInvocationList());
        game.Run("click btn_right");
        game.Run("click btn_ads");
        Assert.Contains("[HFMob] rewarded video", output.ToString());
        string screen = Play.Screen(game, output);
        Assert.Contains("c1=1 c_buy=3", screen);
        Assert.Contains("model wraps tuoluo2(Clone)", screen);
        // A trial stores 2 as the top's flag, not the 1 a purchase stores, and selects it.
        Assert.Equal(2, PlayerPrefs.GetInt(DataEvents.TuoLuoShopId_ + 2));
        Assert.Equal(2, GameManager.Instance.selectTuoLuoId);
    }

    [Fact]
    public void TipBoxGoesWhenItsTransitionEnds()
    {
        var output = new StringWriter();
        GameConsole game = Shop(output);
        game.Run("click btn_right");
        game.Run("click btn_right");
        game.Run("click btn_buy");
        Assert.Contains("[ui://TipBoxUI/Main]", Play.Screen(game, output));
        // The tip box is gone once its transition ends, within 1.5 s.
        game.Wait(1.5f);
        Assert.DoesNotContain("TipBoxUI", Play.Screen(game, output));
    }
}
