/*
 * Drives whole matches through GameConsole text commands (type, click, drag, hit, bump, fall,
 * trigger, key and waits) and checks the outcome in the PlayerController singleton, PlayerPrefs,
 * component state and the text that Play.Screen prints. Each test begins at Play.MainScreen or
 * Play.Battle, so it starts from a reset engine and cleared saved data. Wave size follows the
 * saved wins set before the start click: the asserts here expect two enemies with no wins, six
 * with 12, twelve with 30 and twenty with 60.
 */
using System.IO;
using FairyGUI;
using UnityEngine;
using Xunit;

public class MatchTests
{
    /// <summary>
    /// Fetched on every use rather than kept in a field, so each test reads the instance of its own
    /// run.
    /// </summary>
    static PlayerController Players => PlayerController.GetInstance();

    static Rigidbody Body(GameObject top) => top.GetComponent<Rigidbody>();

    [Fact]
    public void StartSavesTheNameAndShowsEachEnemyJoining()
    {
        var output = new StringWriter();
        GameConsole game = Play.MainScreen(output);
        // The name is typed before the start click, which stores it under Player_Name.
        game.Run("type txt_name Ace");
        game.Run("click btn_start");
        Assert.Equal("Ace", PlayerPrefs.GetString(DataEvents.Player_Name));
        string screen = Play.Screen(game, output);
        Assert.Contains("player [color=#ffffff]Ace[/color]", screen);
        Assert.Contains("txt_pp \"(0/2)\"", screen);
        Assert.Contains("btn_jinbi \"0\"", screen);
        Assert.Contains("btn_jiangbei \"0胜0败\"", screen);
        while (Players.atCount < 1) game.Wait(GameConsole.Frame);
        game.Wait(GameConsole.Frame);
        // The expected name is not fixed in the test; it is read back from the title of the
        // enemy's head bar to build the expected join line.
        string joined = Players.enemy_list[0].transform.Find("HeadBar").GetComponent<UIPanel>().ui.GetChild("title").text;
        screen = Play.Screen(game, output);
        Assert.Contains("txt_pp \"(1/2)\"", screen);
        Assert.Contains("txt_name \"[color=#eeb808]" + joined + "[/color] 加入战斗\"", screen);
        while (Players.atCount < 2) game.Wait(GameConsole.Frame);
        game.Wait(GameConsole.Frame);
        Assert.Contains("txt_pp \"(2/2)\"", Play.Screen(game, output));
        // 0.6 s after the second join, the fire panel has replaced the joining panel and the
        // battle music plays, but steering stays off until a further second has passed.
        game.Wait(0.6f);
        screen = Play.Screen(game, output);
        Assert.Contains("[ui://GameFirePanel/Main]", screen);
        Assert.DoesNotContain("GameLink", screen);
        Assert.Equal("bgm_fight", GameManager.Instance.audioSource.clip.name);
        Assert.False(InputManager.GetInstance().isBattle);
        game.Wait(1);
        Assert.True(InputManager.GetInstance().isBattle);
    }

    [Fact]
    public void DragMovesThePlayerAtFourUnitsASecondThenItDrifts()
    {
        var output = new StringWriter();
        GameConsole game = Play.Battle(output);
        // A drag of 100 by 0 over 0.5 s: at 4 units a second the player covers about 2 units along
        // x and none along z, then drifts on to about x = 3 over the next 3 s.
        game.Run("drag 100 0 0.5");
        Assert.InRange(Players.player.transform.position.x, 1.95f, 2.1f);
        Assert.Equal(0f, Players.player.transform.position.z, 3);
        game.Wait(3);
        Assert.InRange(Players.player.transform.position.x, 2.9f, 3.1f);
    }

    [Fact]
    public void HitPushesApartAndAFallAfterItIsAKill()
    {
        var output = new StringWriter();
        GameConsole game = Play.Battle(output);
        GameObject enemy = Players.enemy_list[0];
        enemy.transform.position = new Vector3(3, 1, 0);
        game.Run("hit 1");
        // After the hit the enemy moves at 3 and the player at 1.5, half as fast; a negative dot
        // product of their x and z velocities means they head apart on the ground plane, with y
        // left out.
        Assert.Equal(3f, Body(enemy).velocity.magnitude, 3);
        Assert.Equal(1.5f, Body(Players.player).velocity.magnitude, 3);
        Assert.True(Body(enemy).velocity.x * Body(Players.player).velocity.x + Body(enemy).velocity.z * Body(Players.player).velocity.z < 0);
        // With vibration on, as saved by default, the hit both vibrates and plays the battle
        // sound, seen as lines in output.
        Assert.Contains("[Vibration] vibrate", output.ToString());
        Assert.Contains("[Audio] battle", output.ToString());
        // A fall after the player's hit is a kill: scale goes from 1 to 1.2, attack to 2.3 and
        // houzuili to 1.1, and totalCount, which the info line shows as the enemy count, goes to
        // 1.
        game.Run("fall 1");
        Assert.Equal(1, Players.fire_enemy_number);
        Assert.Equal(1, Players.totalCount);
        Assert.Equal(1.2f, Players.player.transform.localScale.x, 3);
        Assert.Equal(2.3f, Players.player_attack, 3);
        Assert.Equal(1.1f, Players.player_houzuili, 3);
        Assert.Contains("[Audio] 1kill", output.ToString());
        Assert.True(Players.shengji_effect.GetComponent<ParticleSystem>().isPlaying);
        GComponent fire = Play.Panel("GameFirePanel");
        Assert.True(fire.GetTransition("t_up").playing);
        string screen = Play.Screen(game, output);
        Assert.Contains("n5 icon=ui://Res_Common/kill1", screen);
        Assert.Contains("txt_info \"击杀:1   敌人数量:1\"", screen);
        // An enemy that has fallen is listed by its head-bar name followed by out.
        Assert.Contains("enemy 1 " + enemy.transform.Find("HeadBar").GetComponent<UIPanel>().ui.GetChild("title").text + " out", screen);
    }

    [Fact]
    public void HitWithVibrationOffNeitherVibratesNorSounds()
    {
        var output = new StringWriter();
        GameConsole game = Play.Battle(output);
        // Switching vibration off in saved data mid-battle silences both the vibration and the
        // battle sound, while the push still happens.
        PlayerPrefs.SetInt(DataEvents.Data_vitate_state, 0);
        Players.enemy_list[0].transform.position = new Vector3(3, 1, 0);
        game.Run("hit 1");
        Assert.DoesNotContain("[Vibration] vibrate", output.ToString());
        Assert.DoesNotContain("[Audio] battle", output.ToString());
        Assert.Equal(3f, Body(Players.enemy_list[0]).velocity.magnitude, 3);
    }

    [Fact]
    public void OnlyThePlayersLastHitMakesADeathAKill()
    {
        var output = new StringWriter();
        // With three saved wins, enemy 1 falls untouched, and enemy 2 is bumped last by enemy 3
        // after the player's hit, so neither death is a kill: the kill count and the player's
        // scale stay put while totalCount drops to 1.
        GameConsole game = Play.Battle(output, wins: 3);
        game.Run("fall 1");
        game.Run("hit 2");
        game.Run("bump 2 3");
        game.Run("fall 2");
        Assert.Equal(0, Players.fire_enemy_number);
        Assert.Equal(1, Players.totalCount);
        Assert.Contains("txt_info \"击杀:0   敌人数量:1\"", Play.Screen(game, output));
        Assert.Equal(1f, Players.player.transform.localScale.x, 3);
    }

    [Fact]
    public void TriggerZoneKillsAndCountsTheLastHit()
    {
        var output = new StringWriter();
        GameConsole game = Play.Battle(output, wins: 3);
        game.Run("hit 1");
        game.Run("drag 100 0 0.5");
        float lag = Players.player.transform.position.x - Camera.main.transform.position.x;
        game.Run("trigger 1");
        // The camera's follow tween goes on: it still trails the player, not snapped to its end.
        Assert.InRange(Players.player.transform.position.x - Camera.main.transform.position.x, lag / 2, lag);
        // The trigger zone kills enemy 1, which the player hit last, so it counts as a kill and
        // the enemy is deactivated.
        Assert.Equal(1, Players.fire_enemy_number);
        Assert.Equal(2, Players.totalCount);
        Assert.False(Players.enemy_list[0].activeSelf);
        // A second trigger on the same, already inactive enemy changes no count.
        game.Run("trigger 1");
        Assert.Equal(2, Players.totalCount);
    }

    [Fact]
    public void GrowthAndKillIconStopAtTheirCapsInAFullWave()
    {
        var output = new StringWriter();
        // Sixty saved wins give a wave of 20 and an arena scaled to 9.
        GameConsole game = Play.Battle(output, wins: 60);
        Assert.Equal(20, Players.enemy_list.Count);
        Assert.Equal(9f, Players.play_scene.transform.localScale.x);
        // After sixteen kills in a row, the player's scale ends between 4 and 4.2, while the kill
        // sound and the kill icon go no higher than 11.
        for (int n = 1; n <= 16; n++)
        {
            game.Run("hit " + n);
            game.Run("fall " + n);
        }
        Assert.Equal(16, Players.fire_enemy_number);
        Assert.InRange(Players.player.transform.localScale.x, 4f, 4.2f);
        Assert.Contains("[Audio] 11kill", output.ToString());
        Assert.DoesNotContain("12kill", output.ToString());
        Assert.Contains("n5 icon=ui://Res_Common/kill11", Play.Screen(game, output));
    }

    [Fact]
    public void WaveAndArenaGrowWithWins()
    {
        // With 12 wins the wave is 6 and the arena scale is 2.
        Play.Battle(new StringWriter(), wins: 12);
        Assert.Equal(6, Players.enemy_list.Count);
        Assert.Equal(2f, Players.play_scene.transform.localScale.x);
    }

    [Fact]
    public void ALossWhileTheWaveSpawnsStopsItBeforeTheNextMatch()
    {
        var output = new StringWriter();
        GameConsole game = Play.MainScreen(output);
        // Thirty wins mean a wave of 12. The player falls 2 s into spawning; after continuing and
        // starting the next match, 10 s later exactly 12 enemies exist and have joined, so nothing
        // from the first wave's spawning adds to the second.
        PlayerPrefs.SetInt(DataEvents.SuccessNumber, 30);
        game.Run("click btn_start");
        game.Wait(2);
        game.Run("fall player");
        game.Wait(0.6f);
        game.Run("click btn_jixu");
        Play.Battle(output, game: game);
        game.Wait(10);
        Assert.Equal(12, Players.enemy_list.Count);
        Assert.Equal(12, Players.atCount);
    }

    [Fact]
    public void LastDeathFreezesZoomsAtHalfSpeedAndOpensTheWin()
    {
        var output = new StringWriter();
        GameConsole game = Play.Battle(output);
        // In the default two-enemy wave, enemy 1 falls without a kill and enemy 2 falls after a
        // hit, which wins the match: steering stops, the player's position freezes and time runs
        // at half speed.
        game.Run("fall 1");
        game.Run("hit 2");
        game.Run("fall 2");
        Assert.False(InputManager.GetInstance().isBattle);
        Assert.Equal(RigidbodyConstraints.FreezePosition, Body(Players.player).constraints);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Contains("[HFMob] game finished 1", output.ToString());
        // No results panel at 0.5 s; by 2 s the field of view is 30, time is back to normal speed
        // and the win page (c_state 1) shows.
        game.Wait(0.5f);
        Assert.Null(Play.Panel("GameOverPanel"));
        game.Wait(1.5f);
        Assert.Equal(30f, Camera.main.fieldOfView, 3);
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("[ui://GameOverPanel/Main] c_state=1", Play.Screen(game, output));
    }

    [Fact]
    public void PlayerFallingOpensTheLossAfterHalfASecond()
    {
        var output = new StringWriter();
        GameConsole game = Play.Battle(output);
        // After the player's fall, the loss page (c_state 0) is still absent at 0.4 s and present
        // at 0.6 s.
        game.Run("fall player");
        Assert.False(InputManager.GetInstance().isBattle);
        Assert.Contains("[HFMob] game failed 1", output.ToString());
        game.Wait(0.4f);
        Assert.Null(Play.Panel("GameOverPanel"));
        game.Wait(0.2f);
        Assert.Contains("[ui://GameOverPanel/Main] c_state=0", Play.Screen(game, output));
    }

    /// <summary>
    /// Each test button opens the results panel at once on its page: 1 for the win button, 0 for
    /// the loss button.
    /// </summary>
    [Theory]
    [InlineData("btn_sucess", 1)]
    [InlineData("btn_failed", 0)]
    public void TestButtonsOpenTheResultsAtOnce(string button, int page)
    {
        var output = new StringWriter();
        GameConsole game = Play.Battle(output);
        game.Run("click " + button);
        Assert.Contains("[ui://GameOverPanel/Main] c_state=" + page, Play.Screen(game, output));
    }
}
