using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the engine's part: sets the prefs that the game's menus would, builds a scene, runs its
/// frames at 50 a second, presses the named buttons and prints what the scene shows.
/// </summary>
public static class Program
{
    // The scripts whose public methods are the buttons, searched in this order.
    static readonly Type[] handlers = { typeof(inputcontrols), typeof(humenuscript), typeof(HorseSelection), typeof(SubMenuScript) };

    public static int Main(string[] args)
    {
        switch (args.FirstOrDefault())
        {
            case "race":
            case "rigidbody":
                Race(args[0] == "rigidbody", args.Skip(1).ToArray());
                return 0;
            case "menu":
                Menu(args.Skip(1).ToArray());
                return 0;
            case "bus":
                Bus(args.Skip(1).ToArray());
                return 0;
            case "grid":
                Grid(args.Skip(1).ToArray());
                return 0;
            default:
                Console.WriteLine("usage: race [mode] [level] [horse] [button ...] | rigidbody [mode] [level] [button ...] | menu [coins] [button ...] | bus [waypoints] | grid [seconds]");
                return 1;
        }
    }

    /// <summary>Takes the leading numbers, with the defaults for those not given, and leaves the buttons.</summary>
    static int[] Numbers(ref string[] args, params int[] defaults)
    {
        int given = args.TakeWhile(a => int.TryParse(a, out _)).Take(defaults.Length).Count();
        var numbers = args.Take(given).Select(int.Parse).Concat(defaults.Skip(given)).ToArray();
        args = args.Skip(given).ToArray();
        return numbers;
    }

    static void Race(bool rigidbody, string[] args)
    {
        var n = rigidbody ? Numbers(ref args, 2, 1) : Numbers(ref args, 2, 1, 0);
        Play(StartRace(rigidbody, n[0], n[1], rigidbody ? 0 : n[2]), rigidbody, new Queue<string>(args));
    }

    /// <summary>Runs the scene and presses the buttons; when a press loads a scene, goes on in that one.</summary>
    static void Play(object scene, bool rigidbody, Queue<string> buttons)
    {
        while (scene != null)
        {
            scene = scene is RaceScene race ? RunRace(race, rigidbody, buttons) : RunMenu((MenuScene)scene, rigidbody, buttons);
        }
    }

    /// <summary>Prints the race each second for 20 seconds, pressing a button after each.</summary>
    static object RunRace(RaceScene scene, bool rigidbody, Queue<string> buttons)
    {
        for (int second = 1; second <= 20; second++)
        {
            PlayerLoop.Run(50, 0.02f);
            Console.WriteLine(Line(scene));
            if (buttons.Count > 0 && Press(buttons.Dequeue(), rigidbody) is { } loaded) return loaded;
        }
        return null;
    }

    /// <summary>Sets the mode, level and horse as the game's menus would, and builds the race scene.</summary>
    public static RaceScene StartRace(bool rigidbody, int mode, int level, int horse = 0)
    {
        PlayerPrefs.SetInt("Mode", mode);
        Constants.currentlevel = level;
        PlayerPrefs.SetInt("currenthorse", horse);
        Constants.currenthorse = horse;
        return RaceScene.Build(rigidbody);
    }

    static void Menu(string[] args)
    {
        PlayerPrefs.SetInt("score", Numbers(ref args, 0)[0]);
        Play(MenuScene.Build(), false, new Queue<string>(args));
    }

    /// <summary>Prints what the menu scene shows, then what changed after each button.</summary>
    static object RunMenu(MenuScene scene, bool rigidbody, Queue<string> buttons)
    {
        PlayerLoop.Run(50, 0.02f);
        var shown = State(scene);
        Console.WriteLine(string.Join("\n", shown.Select(kv => kv.Key + ": " + kv.Value)));
        while (buttons.Count > 0)
        {
            if (Press(buttons.Dequeue(), rigidbody) is { } loaded) return loaded;
            PlayerLoop.Run(50, 0.02f);
            var now = State(scene);
            foreach (var kv in now.Where(kv => shown[kv.Key] != kv.Value)) Console.WriteLine($"  {kv.Key}: {shown[kv.Key]} -> {kv.Value}");
            shown = now;
        }
        return null;
    }

    /// <summary>The bus arrives one second in; runs until the passenger's walk ends, or a minute.</summary>
    static void Bus(string[] args)
    {
        var scene = BusScene.Build();
        var p = scene.controller;
        for (int second = 1; second <= 60 && (second <= 2 || p.inSideBus); second++)
        {
            if (second == 2) scene.Arrive(Numbers(ref args, 7)[0]);
            PlayerLoop.Run(50, 0.02f);
            Console.WriteLine($"{Time.time,5:F2}s waypoint={p.currentWaypoint} at={p.transform.position} aniSpeed={scene.passenger.GetComponent<Animator>().GetFloat("aniSpeed")} "
                + $"kinematic={scene.passenger.GetComponent<Rigidbody>().isKinematic} inSideBus={p.inSideBus}");
        }
    }

    static void Grid(string[] args)
    {
        int seconds = Numbers(ref args, 10)[0];
        var scene = GridScene.Build();
        for (int second = 1; second <= seconds; second++)
        {
            PlayerLoop.Run(50, 0.02f);
            var faces = scene.grid.faces;
            int blue = Array.FindIndex(faces, f => f.color == Color.blue);
            Console.WriteLine($"{Time.time,5:F2}s at={scene.mover.transform.position} blue face={blue} centre={scene.Centre(faces[blue])} blue faces={faces.Count(f => f.color == Color.blue)}");
        }
    }

    static Dictionary<string, string> State(MenuScene s)
    {
        var h = s.selection;
        string Shown(params GameObject[] parts) => string.Join(" ", parts.Select(p => p.name + (p.activeSelf ? "" : "(hidden)")));
        return new Dictionary<string, string>
        {
            ["horse"] = PlayerPrefs.GetInt("currenthorse").ToString(),
            ["coins"] = PlayerPrefs.GetInt("score") + " " + s.score.text,
            ["bars"] = $"stamina {s.stamina.fillAmount:F2} speed {s.speed.fillAmount:F2}",
            ["arrows"] = Shown(h.LeftButton, h.Rightbutton),
            ["upgrades"] = Shown(h.staminabtn, h.staminatext, h.speedbtn, h.speedtext),
            ["maxed"] = Shown(h.upgradedstamina, h.upgradedspeed),
            ["buy"] = Shown(s.buy.Append(s.price.gameObject).Append(s.pricebg).ToArray()) + " " + s.price.text,
            ["panels"] = Shown(h.lessmoney, h.videopanel, h.inapppanel),
            ["unlocks"] = $"horse1={PlayerPrefs.GetInt("unlockhorse1")} horse2={PlayerPrefs.GetInt("unlockhorse2")} levels={PlayerPrefs.GetInt("unlocklevels")}",
            ["objects"] = string.Join(" ", Object.FindObjectsOfType<Transform>(true).Where(t => t.parent == null).Select(t => t.name)),
        };
    }

    static string Line(RaceScene s)
    {
        var anim = s.player.GetComponent<Animator>();
        var p = s.player.transform.position;
        float speed = s.player.GetComponent<mycontroller>()?.speed ?? s.player.GetComponent<movement>().speed;
        string bars = string.Join(" ", s.bars.Select(b => b.gameObject.activeSelf ? b.value.ToString("F2") : "-"));
        return $"{Time.time,5:F2}s started={Constants.gamestart} z={p.z:F2} x={p.x:F2} speed={speed} "
            + $"run={anim.GetBool("horserun")} jump={anim.GetBool("horsejump")} easy={anim.GetBool("horseeasy")} "
            + $"rivals=[{string.Join(" ", s.rivals.Select(r => r.transform.position.z.ToString("F1")))}] timer=\"{s.clock.text}\" "
            + $"bar=[{bars}] hud={s.hud.activeSelf} pause={s.pausemenu.activeSelf} fail={s.failmenu.activeSelf}";
    }

    /// <summary>
    /// Presses the button, then does the engine's part when it asked for a scene: empties the old
    /// scene (the prefs and statics stay) and builds the one asked for. Gives the new scene, or null.
    /// </summary>
    public static object Press(string button, bool rigidbody)
    {
        Press(button);
        int index = SceneManager.requested;
        if (index < 0) return null;
        Console.WriteLine("load scene " + index);
        PlayerLoop.Clear();
        SceneManager.Loaded(index);
        return index == 0 ? MenuScene.Build() : RaceScene.Build(rigidbody);
    }

    /// <summary>
    /// Presses a button (a public handler, or Type.Handler) with SendMessage on the object that holds
    /// it. "Tilt" tilts the device to the right, and so steers, until the next press; "-" presses nothing.
    /// </summary>
    public static void Press(string button)
    {
        Input.acceleration = Vector3.zero;
        Input.SetAxis("Horizontal", 0);
        if (button == "-") return;
        Console.WriteLine("press " + button);
        if (button == "Tilt")
        {
            Input.acceleration = new Vector3(0.5f, 0, 0);
            Input.SetAxis("Horizontal", 0.5f);
            return;
        }
        var parts = button.Split('.');
        string method = parts[^1], type = parts.Length > 1 ? parts[0] : null;
        var scripts = Object.FindObjectsOfType<Component>(true).OrderBy(c => !c.gameObject.activeInHierarchy).ToList();
        foreach (var handler in handlers.Where(h => type == null || h.Name == type))
        {
            var holder = scripts.FirstOrDefault(c => c.GetType() == handler);
            if (holder != null && handler.GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null)
            {
                holder.gameObject.SendMessage(method);
                return;
            }
        }
        Console.WriteLine("no button " + button);
    }
}
