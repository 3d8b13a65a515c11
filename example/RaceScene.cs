/*
 * Builds the race scene in code for one of two player horses and returns a RaceScene whose fields
 * hold the objects Program reads and presses. Build reads the "Mode" pref and
 * Constants.currentlevel, so these must be set first, as StartRace does. A script added to an
 * active object gets its Awake as AddComponent returns, before the fields set on the lines after
 * it. Start waits for the first PlayerLoop.Run, when the whole scene exists. Make and Box are the
 * helpers that MenuScene, BusScene and GridScene also use.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The race scene, built in code from the game's own classes with the values that the scene file
/// would hold. The player runs up the lane at x = 0 and the rivals in lanes to its right.
/// </summary>
public class RaceScene
{
    public GameObject camera, player, marker, warp, hud, pausemenu, failmenu, tutorial, railing, hurdle, banner, crate, mover;
    public GameObject[] rivals, panels;
    public Slider[] bars;
    public Text clock;

    /// <summary>
    /// Builds the scene for the "Mode" pref and Constants.currentlevel: with the CharacterController
    /// horse (mycontroller), or with the Rigidbody horse (movement).
    /// </summary>
    public static RaceScene Build(bool rigidbody)
    {
        // Both values are read once here; changing the pref or the level after Build does not
        // change which objects exist.
        int mode = PlayerPrefs.GetInt("Mode"), level = Constants.currentlevel;
        var s = new RaceScene();

        // This matches the camera point made below at (0, 3, -6), so the camera starts where
        // movecam will keep it.
        s.camera = Make("Main Camera", "MainCamera", new Vector3(0, 3, -6));
        s.camera.AddComponent<Camera>();
        // The first child holds the motion blur, with mycontroller's mode 1 boost effect as its own
        // second child; movement's mode 1 boost effect is the camera's second child.
        var blur = Make("Blur", parent: s.camera);
        blur.AddComponent<MotionBlur>();
        Make("Speed lines", parent: blur);
        Make("Boost", parent: blur);
        Make("Boost", parent: s.camera);
        foreach (var tag in new[] { "run", "jump", "crowd" })
        {
            Make(tag + " sound", tag).AddComponent<AudioSource>();
        }
        // The start marker and warp are left out only for the Rigidbody horse in mode 1; every
        // other case gets both.
        if (!rigidbody || mode != 1)
        {
            s.marker = Make("Start", "postoreach", new Vector3(0, 0, 5));
            s.warp = Make("Warp", "warp");
        }
        if (rigidbody && mode != 1 && level != 3 && level != 6)
        {
            Make("Dust", "dust");
        }

        s.hud = Make("HUD");
        s.hud.AddComponent<humenuscript>();
        s.hud.AddComponent<inputcontrols>();
        var clock = Make("Timer", parent: s.hud);
        s.clock = clock.AddComponent<Text>();
        clock.AddComponent<timer>();
        // moveplayermap is added before the Slider, and the HUD is active, so its Awake runs while
        // the bar has no Slider yet. The array keeps the tag order, with the player's bar at index
        // 0.
        s.bars = new[] { "Player", "horse1point", "horse2point", "horse3point", "horse4point", "horse5point", "horse6point" }.Select(tag =>
        {
            var bar = Make(tag + " marker", tag, parent: s.hud);
            bar.AddComponent<moveplayermap>();
            return bar.AddComponent<Slider>();
        }).ToArray();
        // Built inactive, so the SubMenuScript on Resume gets no Awake until the pause menu is
        // first shown.
        s.pausemenu = Make("Pause menu", active: false);
        Make("Resume", parent: s.pausemenu).AddComponent<SubMenuScript>();
        s.failmenu = Make("Fail menu", active: false);
        foreach (var name in new[] { "Restart", "Next", "Menu", "UpGrade" })
        {
            Make(name, parent: s.failmenu).AddComponent<SubMenuScript>();
        }
        // Awake runs here and clears Constants.gamestart and posequal before the menus and speeds
        // are assigned.
        var manager = Make("GameManager").AddComponent<GameManager>();
        manager.hudmenu = s.hud;
        manager.pausemenu = s.pausemenu;
        manager.failmenu = s.failmenu;
        // There are 30 entries, with level n at index n - 1; for level 3, horsespeed2 is Speed(3,
        // 2) = 9.8.
        manager.levelspeed = Enumerable.Range(1, 30).Select(n => new Levels
        {
            horsespeed1 = Speed(n, 1), horsespeed2 = Speed(n, 2), horsespeed3 = Speed(n, 3), horsespeed4 = Speed(n, 4),
            horsespeed5 = Speed(n, 5), horsespeed6 = Speed(n, 6), horsespeed7 = Speed(n, 7),
        }).ToArray();

        // Mode 1 shows the tutorial's panels; movement has no tilt check, so its scene has none.
        s.tutorial = Make("Tutorial", "tutorial");
        // With no panels, playercontrol's Start takes its else branch and sets Constants.tutorial
        // at once.
        s.panels = !rigidbody && mode == 1
            ? new[] { "Tilt", "Push", "Easy", "Swipe" }.Select(step => Make(step + " panel", parent: s.tutorial, active: false)).ToArray()
            : new GameObject[0];
        Make("Tutorial control").AddComponent<playercontrol>().panels = s.panels;

        // Bike reads this z of 155: a horse starting at z = 0 that reaches z = 77.5 has a ratio of
        // 77.5 / 155 = 0.5.
        var finish = Make("Finish", at: new Vector3(0, 0, 155));
        s.player = Make("Horse", "myhorse");
        if (rigidbody)
        {
            s.player.AddComponent<Rigidbody>();
            Box(s.player, new Vector3(0, 0.54f, 0), new Vector3(0.5f, 1.1f, 1.9f));
            s.player.AddComponent<Animator>();
            s.player.AddComponent<movement>();
        }
        else
        {
            s.player.AddComponent<CharacterController>();
            s.player.AddComponent<mycontroller>();
            s.player.AddComponent<jump>();
            Box(s.player, new Vector3(0, 0.57f, 0), new Vector3(0.49f, 1.14f, 1.87f));
            s.player.AddComponent<Animator>();
        }
        // Bike's Start looks up the rivals by their otherhorse tags. This works only because Start
        // waits for the first frame, after the rivals below have been made.
        s.player.AddComponent<Bike>().finish = finish;
        var follow = s.camera.AddComponent<movecam>();
        // Make places the point at world (0, 3, -6) and then parents it, keeping that pose. It is
        // the local offset only because the horse is at the origin and unrotated.
        follow.movetopoint = Make("Camera point", at: new Vector3(0, 3, -6), parent: s.player);
        follow.lookatpoint = s.player;

        s.rivals = Enumerable.Range(1, 4).Select(i =>
        {
            // This gives rival lanes at x = 3, 4.5, 6 and 7.5 for i = 1 to 4.
            float x = 1.5f + 1.5f * i;
            var rival = Make("Rival " + i, "otherhorse" + i, new Vector3(x, 0, 0));
            rival.AddComponent<Animator>();
            Box(rival, new Vector3(0, 0.81f, 0.741f), new Vector3(0.5f, 1.6f, 1.9f));
            var spline = rival.AddComponent<SWS.splineMove>();
            var ai = rival.AddComponent<AIManager>();
            ai.speed = spline.speed = 9;
            // Six trigger waypoints tagged point stand 25 apart in the rival's own lane, at z = 25
            // to 150. The same transforms become the spline's path.
            ai.points = Enumerable.Range(1, 6).Select(k => Box(Make("Waypoint", "point", new Vector3(x, 0, 25 * k)), Vector3.up, new Vector3(1, 2, 1), true).gameObject).ToArray();
            spline.path = ai.points.Select(p => p.transform).ToArray();
            return rival;
        }).ToArray();
        // This 5 wide trigger at x = 5.25 spans x = 2.75 to 7.75, so it covers all four rival
        // lanes but not the player's lane at x = 0.
        Box(Make("Rival jump", "jump", new Vector3(5.25f, 0, 100)), Vector3.up, new Vector3(5, 2, 1), true);

        // Left of the player's lane; the 30 long box centred at z = 75 covers z = 60 to 90.
        s.railing = Make("Railing", "leftrailing", new Vector3(-1.5f, 0, 75));
        Box(s.railing, new Vector3(0, 0.5f, 0), new Vector3(0.2f, 2, 30));
        s.railing.AddComponent<Rigidbody>().isKinematic = true;
        s.banner = Make("Banner", "banner", new Vector3(0, 1, 40));
        Box(s.banner, Vector3.zero, new Vector3(2, 0.5f, 0.1f));
        s.banner.AddComponent<Cloth>();
        s.banner.AddComponent<Rigidbody>();
        // An untagged crate in the player's lane at z = 120, kinematic so it stays put.
        s.crate = Make("Rectangle crate", at: new Vector3(0, 0, 120));
        Box(s.crate, new Vector3(0, 0.5f, 0), Vector3.one);
        s.crate.AddComponent<Rigidbody>().isKinematic = true;
        // The hurdle's box spans z = 149.85 to 150.15, just before the finish at 155.
        s.hurdle = Make("Hurdle", "hurdle", new Vector3(0, 0, 150));
        Box(s.hurdle, new Vector3(0, 0.5f, 0), new Vector3(2, 1, 0.3f));
        // move's object is named by no script: a bare one.
        s.mover = Make("Mover", at: new Vector3(0, 30, 0));
        s.mover.AddComponent<move>();
        return s;
    }

    /// <summary>
    /// Each level adds 0.1 and each horse 0.25: level 30, horse 7 gives 9 + 3 + 1.75 = 13.75.
    /// </summary>
    static float Speed(int level, int horse) => 9 + 0.1f * level + 0.25f * horse;

    /// <summary>
    /// The position is set before parenting, and SetParent keeps the world pose, so at is always a
    /// world position. With active false, scripts added later get no Awake until the object is
    /// shown.
    /// </summary>
    public static GameObject Make(string name, string tag = "Untagged", Vector3 at = default, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = at;
        g.transform.SetParent(parent?.transform);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Returns the collider so that calls can go on from it, as the waypoints' .gameObject does.
    /// </summary>
    public static BoxCollider Box(GameObject g, Vector3 center, Vector3 size, bool trigger = false)
    {
        var box = g.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }
}
