using System;
using System.IO;
using FairyGUI;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the example's command class, from a clean engine.
/// </summary>
public static class Play
{
    /// <summary>A new start of the program; fresh also clears the saved file. The game's and the stand-ins' lines go to output too.</summary>
    public static GameConsole Start(StringWriter output = null, bool fresh = true)
    {
        EngineHost.Reset();
        HF.Mob.HFMob.RewardedVideoWatched = true;
        if (fresh) PlayerPrefs.DeleteAll();
        output ??= new StringWriter();
        Console.SetOut(output);
        var game = new GameConsole(output);
        game.Start();
        return game;
    }

    /// <summary>Started, loaded and past the intro, on the main screen.</summary>
    public static GameConsole MainScreen(StringWriter output = null)
    {
        GameConsole game = Start(output);
        game.Wait(2);
        game.Run("click btn_tiaozhan");
        return game;
    }

    /// <summary>From the main screen, a match started (with that many saved wins, if given), played until steering is on.</summary>
    public static GameConsole Battle(StringWriter output, int? wins = null, GameConsole game = null)
    {
        game ??= MainScreen(output);
        if (wins is int saved) PlayerPrefs.SetInt(DataEvents.SuccessNumber, saved);
        game.Run("click btn_start");
        for (int i = 0; i < 1800 && !InputManager.GetInstance().isBattle; i++) game.Wait(GameConsole.Frame);
        return game;
    }

    /// <summary>The shown panel of that package.</summary>
    public static GComponent Panel(string package)
    {
        for (int i = 0; i < GRoot.inst.numChildren; i++)
            if (GRoot.inst.GetChildAt(i).resourceURL == "ui://" + package + "/Main") return (GComponent)GRoot.inst.GetChildAt(i);
        return null;
    }

    /// <summary>What the show command prints now.</summary>
    public static string Screen(GameConsole game, StringWriter output)
    {
        output.GetStringBuilder().Clear();
        game.Run("show");
        return output.ToString();
    }
}
