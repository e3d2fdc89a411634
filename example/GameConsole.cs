/*
 * Runs the game headless from text commands. Start registers the scenes and loads scene 0, and
 * each Run parses one line, acts on the FairyGUI tree or on the scene's objects, then advances the
 * engine by one 1/60 s frame. Wait and drag step their own frames, and show, quit and unknown
 * words step none. UI commands look in the topmost panel holding the name, and contact commands
 * pick enemies from PlayerController's list by 1-based number. Show prints the loading text, every
 * panel's tree, and the player's and enemies' head-bar titles and positions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using FairyGUI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: runs frames of 1/60 s and turns one command line into taps, keys,
/// drags, contacts and a text "screen".
/// </summary>
public class GameConsole
{
    public const float Frame = 1f / 60;
    readonly TextWriter output;
    bool quit;

    public GameConsole(TextWriter output)
    {
        this.output = output;
    }

    public bool Quit => quit || EngineHost.QuitRequested;

    /// <summary>Loads scene 0, as starting the game does.</summary>
    public void Start()
    {
        Scenes.Register();
        EngineHost.LoadFirstScene(0);
    }

    public void Wait(float seconds)
    {
        // Seconds round to whole frames, so 0.5 s gives 30 steps and 0.005 s gives none; a quit
        // request ends the wait early.
        for (int i = (int)Math.Round(seconds / Frame); i > 0 && !EngineHost.QuitRequested; i--) EngineHost.Step(Frame);
    }

    public void Run(string line)
    {
        // Runs of spaces count as one. Arguments are then read by position, so each command needs
        // all its words.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            // Returns here so the shared step below is not added on top of the waited frames.
            case "wait": Wait(Number(w[1])); return;
            // When OnScreen finds no such name it reports that and the call is skipped, but the
            // frame still advances.
            case "click": OnScreen(w[1])?.onClick.Call(); break;
            case "type":
                GObject field = OnScreen(w[1]);
                // The words after the name are rejoined with single spaces, so "type box a   b"
                // sets "a b".
                if (field != null) field.text = string.Join(" ", w.Skip(2));
                break;
            // Key names match in any case, so "space" gives KeyCode.Space.
            case "key": EngineHost.PressKey(Enum.Parse<KeyCode>(w[1], true)); break;
            case "drag": Drag(Number(w[1]), Number(w[2]), Number(w[3])); return;
            case "hit": Touch(PlayerController.GetInstance().player, Enemy(w[1])); break;
            case "bump": Touch(Enemy(w[1]), Enemy(w[2])); break;
            case "fall": Touch(w[1] == "player" ? PlayerController.GetInstance().player : Enemy(w[1]), Scenes.Ground.gameObject); break;
            case "trigger":
                GameObject enemy = Enemy(w[1]);
                // An inactive enemy gets no trigger message; the zone collider is passed as the
                // argument.
                if (enemy.activeInHierarchy) enemy.SendMessage("OnTriggerEnter", Scenes.Zone);
                break;
            case "show": Show(); return;
            case "quit": quit = true; return;
            default: output.WriteLine("unknown command: " + w[0]); return;
        }
        // Only commands that break out of the switch reach this step, so their effects get one
        // frame to run.
        EngineHost.Step(Frame);
    }

    /// <summary>
    /// The invariant culture keeps "0.5" readable whatever the machine's locale is.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>The named child of the topmost panel that has one.</summary>
    GObject OnScreen(string name)
    {
        // The last child sits on top, so searching backwards finds the topmost panel; only each
        // panel's direct children are checked.
        for (int i = GRoot.inst.numChildren - 1; i >= 0; i--)
        {
            GObject found = (GRoot.inst.GetChildAt(i) as GComponent)?.GetChild(name);
            if (found != null) return found;
        }
        output.WriteLine("nothing named " + name + " on screen");
        return null;
    }

    /// <summary>Press at the screen's centre, move by dx,dy pixels over the seconds, let go.</summary>
    void Drag(float dx, float dy, float seconds)
    {
        // This is the centre of a 1080 by 1920 screen.
        var from = new Vector3(540, 960, 0);
        EngineHost.SetMouse(true, from);
        EngineHost.Step(Frame);
        // There is at least one move even for 0 s. A 0.25 s drag makes 15 moves of 1/15 of dx,dy
        // each, plus the press and release frames.
        int frames = Math.Max(1, (int)Math.Round(seconds / Frame));
        for (int i = 1; i <= frames; i++)
        {
            EngineHost.SetMouse(true, from + new Vector3(dx, dy, 0) * ((float)i / frames));
            EngineHost.Step(Frame);
        }
        EngineHost.SetMouse(false, from + new Vector3(dx, dy, 0));
        EngineHost.Step(Frame);
    }

    /// <summary>Enemy n of the wave, counted from 1.</summary>
    static GameObject Enemy(string n) => PlayerController.GetInstance().enemy_list[int.Parse(n) - 1];

    /// <summary>A contact between two live objects, told to both as the physics engine would.</summary>
    static void Touch(GameObject a, GameObject b)
    {
        Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
        // The colliders are fetched first, so both objects need one. A contact involving anything
        // inactive or disabled is then dropped without notice.
        if (!a.activeInHierarchy || !b.activeInHierarchy || !ca.enabled || !cb.enabled) return;
        Vector3 point = (a.transform.position + b.transform.position) * 0.5f;
        a.SendMessage("OnCollisionEnter", new Collision(cb, point));
        b.SendMessage("OnCollisionEnter", new Collision(ca, point));
    }

    /// <summary>Prints the loading text, each panel's objects and the tops' positions.</summary>
    void Show()
    {
        foreach (GameObject o in EngineHost.Objects)
            if (o.GetComponent<EnterGame>() != null) output.WriteLine("loading " + o.GetComponent<Text>().text);
        for (int i = 0; i < GRoot.inst.numChildren; i++)
        {
            GObject panel = GRoot.inst.GetChildAt(i);
            output.WriteLine("[" + panel.resourceURL + "]" + Details(panel));
            PrintChildren(panel as GComponent, "  ");
        }
        PlayerController players = PlayerController.GetInstance();
        // Before scene 1 there is no player, so only the panels are printed.
        if (players == null || !players.player) return;
        output.WriteLine("player " + HeadBar(players.player) + " " + players.player.transform.position);
        for (int i = 0; i < players.enemy_list.Count; i++)
        {
            GameObject e = players.enemy_list[i];
            // activeSelf alone, not the hierarchy, decides between printing the position and
            // "out".
            output.WriteLine("enemy " + (i + 1) + " " + HeadBar(e) + " " + (e.activeSelf ? e.transform.position.ToString() : "out"));
        }
    }

    static string HeadBar(GameObject top) => top.transform.Find("HeadBar").GetComponent<UIPanel>().ui.GetChild("title").text;

    void PrintChildren(GComponent parent, string indent)
    {
        for (int i = 0; i < parent.numChildren; i++)
        {
            GObject child = parent.GetChildAt(i);
            // Skips list items that are components with no children; any other kind of child is
            // still printed.
            if (parent is GList && (child as GComponent)?.numChildren == 0) continue;
            output.WriteLine(indent + child.name + Details(child));
            if (child is GComponent com) PrintChildren(com, indent + "  ");
        }
    }

    /// <summary>
    /// Builds tags that each start with a space, or "" when there are none. A selected button
    /// titled OK whose controller c is on page 1 gives ' "OK" selected c=1'.
    /// </summary>
    static string Details(GObject o)
    {
        var parts = new List<string>();
        if (!string.IsNullOrEmpty(o.text)) parts.Add("\"" + o.text + "\"");
        if (o.icon != null) parts.Add("icon=" + o.icon);
        if (o is GList list) parts.Add(list.numItems + " items");
        if (o is GButton b && b.selected) parts.Add("selected");
        if (!o.visible) parts.Add("hidden");
        if (o is GLoader l) parts.Add("url=" + l.url + " color=" + l.color);
        if (o is GGraph g && g.nativeObject != null && g.nativeObject.wrapTarget)
            parts.Add("wraps " + g.nativeObject.wrapTarget.transform.GetChild(0).gameObject.name);
        if (o is GComponent c) parts.AddRange(c.Controllers.Select(k => k.name + "=" + k.selectedIndex));
        return parts.Count == 0 ? "" : " " + string.Join(" ", parts);
    }
}
