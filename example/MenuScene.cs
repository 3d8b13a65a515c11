/*
 * Builds the menu scene's objects in code with RaceScene's Make helper and returns a MenuScene
 * whose fields give Program the parts it reads and presses. The main menu, the race menu buttons
 * and the horse selection menu are each a root object, with their parts as children.
 * HorseSelection is added to the selection root before any of its points, buttons, panels and
 * prices are set. Because the root is active, its Awake runs during AddComponent, so only its
 * Start, which waits for the first frame, sees those values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static RaceScene;

/// <summary>
/// The main menu scene (scene 0), built in code: the main menu, the horse selection menu with what
/// it looks up, and the race menus' buttons.
/// </summary>
public class MenuScene
{
    public GameObject mainmenu, selectionmenu, next, volume, pricebg;
    public HorseSelection selection;
    public GameObject[] buy;
    public Image stamina, speed;
    public Text score, price;

    public static MenuScene Build()
    {
        var s = new MenuScene();
        Make("Game start").AddComponent<startgame>();
        s.mainmenu = Make("MainMenu", "MainMenu");
        Make("Horses", parent: s.mainmenu).AddComponent<SubMenuScript>();
        s.volume = Make("Volume", parent: s.mainmenu);
        s.volume.AddComponent<Slider>();
        s.volume.AddComponent<SubMenuScript>();
        Make("Main Camera", "MainCamera").AddComponent<Camera>();

        // The race menus' buttons, each with its own SubMenuScript.
        var buttons = Make("Race menu buttons");
        foreach (var name in new[] { "Next", "Restart", "Menu", "UpGrade" })
        {
            Make(name, parent: buttons).AddComponent<SubMenuScript>();
        }
        // Find returns the first active object with this name. Here that is the race-menu button
        // made just above, the only object called Next in this scene.
        s.next = GameObject.Find("Next");

        s.selectionmenu = Make("Horse selection", "HorseSelection");
        GameObject Part(string name, string tag = "Untagged") => Make(name, tag, parent: s.selectionmenu);
        s.stamina = Part("Stamina bar", "stamina").AddComponent<Image>();
        s.speed = Part("Speed bar", "speed").AddComponent<Image>();
        Part("Horse nay", "horsenay").AddComponent<AudioSource>();
        s.buy = new[] { Part("Buy button", "buy"), Part("Buy label", "buy") };
        s.pricebg = Part("Price background", "pricebg");
        s.score = Part("Score", "score").AddComponent<Text>();
        s.price = Part("Price", "price").AddComponent<Text>();

        var h = s.selection = s.selectionmenu.AddComponent<HorseSelection>();
        // The horses stand 10 apart along x; the camera views each from behind and above.
        h.points = Enumerable.Range(0, 3).Select(i => Make("Point " + i, at: new Vector3(10 * i, 2, -5))).ToArray();
        // Each camera point sits 5 behind and 1 above its horse point: for i = 2 the point is (20,
        // 2, -5) and the horse is (20, 1, 0).
        h.lookAtPoints = Enumerable.Range(0, 3).Select(i => Make("Horse " + i, at: new Vector3(10 * i, 1, 0))).ToArray();
        h.yheight = 3;
        h.Rightbutton = Part("Right");
        h.LeftButton = Part("Left");
        h.staminabtn = Part("Stamina upgrade");
        h.speedbtn = Part("Speed upgrade");
        h.staminatext = Part("Stamina upgrade price");
        h.speedtext = Part("Speed upgrade price");
        h.upgradedstamina = Part("Stamina maxed");
        h.upgradedspeed = Part("Speed maxed");
        h.lessmoney = Part("Not enough coins");
        h.videopanel = Part("Video panel");
        h.inapppanel = Part("In-app panel");
        h.Horse1price = 500;
        h.Horse2price = 1000;
        return s;
    }
}
