/*
 * Tests the menu scene: stepping between the three horses, buying and upgrading with coins, the
 * in-app and video panels, the Next and Back routes, the level unlocks, and the fail-menu buttons
 * that load scenes. Menu seeds the "score" coins, builds the scene and runs five frames. Press
 * fires several buttons back to back with no frames between them, then runs five frames. Exists
 * checks the results by object name. Coin arithmetic is traced through the "score" pref: buying
 * horse 1 costs 500, and two upgrades together cost 300.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Fresh
{
    /// <summary>
    /// Holds the most recently built menu. h reads through it, so h is only valid after Menu has
    /// run.
    /// </summary>
    MenuScene m;
    HorseSelection h => m.selection;

    /// <summary>
    /// The coins are written before Build, so the scene is built with that balance in place.
    /// </summary>
    MenuScene Menu(int coins = 0)
    {
        PlayerPrefs.SetInt("score", coins);
        m = MenuScene.Build();
        Seconds(0.1f);
        return m;
    }

    /// <summary>
    /// All the given buttons fire in the same frame gap. A sequence such as Buy followed by
    /// UpGradeStamina gets no frames in between.
    /// </summary>
    static void Press(params string[] buttons)
    {
        foreach (var button in buttons) Program.Press(button);
        Seconds(0.1f);
    }

    /// <summary>
    /// GameObject.Find only returns active objects, so a hidden screen counts as absent.
    /// </summary>
    static bool Exists(string name) => GameObject.Find(name) != null;

    [Fact]
    public void HorseSelectionStepsBetweenTheThreeHorses()
    {
        Menu();
        // Default stats: horse 0 shows 0.3 on both bars. The first horse is owned and has no left
        // neighbour, so the left button, the buy button and the price are all hidden.
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("staminahorse1"));
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("speedhorse2"));
        Assert.Equal((0.3f, 0.3f), (m.stamina.fillAmount, m.speed.fillAmount));
        Assert.False(h.LeftButton.activeSelf || m.buy[0].activeSelf || m.price.gameObject.activeSelf);
        // Moving to horse 1 shows bars at 0.5, a $500 price and the left button.
        Press("Right");
        Assert.Equal(1, Constants.currenthorse);
        Assert.Equal((0.5f, 0.5f), (m.stamina.fillAmount, m.speed.fillAmount));
        Assert.True(h.LeftButton.activeSelf && m.buy[1].activeSelf && m.pricebg.activeSelf);
        Assert.Equal("$500", m.price.text);
        // Horse 2 costs $1000 and hides the right button. Stepping back saves currenthorse as 1.
        Press("Right");
        Assert.False(h.Rightbutton.activeSelf);
        Assert.Equal("$1000", m.price.text);
        Press("Left");
        Assert.True(h.Rightbutton.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("currenthorse"));
    }

    [Fact]
    public void UpgradesCostCoinsUpToTheCap()
    {
        Menu(400);
        // Starting from 400 coins, two speed upgrades take speedhorse0 from 0.3 to 0.5 and cost
        // 300, leaving 100. At 0.5 the upgrade button and text give way to upgradedspeed.
        Press("UpGradeSpeed", "UpGradeSpeed");
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("speedhorse0"));
        Assert.Equal(100, PlayerPrefs.GetInt("score"));
        Assert.True(h.upgradedspeed.activeSelf);
        Assert.False(h.speedbtn.activeSelf || h.speedtext.activeSelf);
        // With only 100 coins left, a stamina upgrade fails. The bar and the balance are
        // unchanged, and the lessmoney warning clears within 50 frames.
        Press("UpGradeStamina");
        Assert.True(h.lessmoney.activeSelf);
        Assert.Equal(0.3f, m.stamina.fillAmount);
        Assert.Equal(100, PlayerPrefs.GetInt("score"));
        Seconds(1);
        Assert.False(h.lessmoney.activeSelf);
    }

    [Fact]
    public void LockedHorsesTakeNoUpgradeUntilBought()
    {
        Menu(2000);
        // Horse 1 is not owned yet, so the upgrade leaves its stamina bar at 0.5.
        Press("Right", "UpGradeStamina");
        Assert.Equal(0.5f, m.stamina.fillAmount);
        // 2000 − 500 for the purchase − 300 for two stamina upgrades = 1200. Then horse 2 at 1000
        // leaves 200 and writes unlockhorse2 as 2.
        Press("Buy", "UpGradeStamina", "UpGradeStamina");
        Assert.Equal(1, PlayerPrefs.GetInt("unlockhorse1"));
        Assert.False(m.buy[0].activeSelf || m.pricebg.activeSelf);
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("staminahorse2"), 3);
        Assert.True(h.upgradedstamina.activeSelf);
        Assert.Equal(1200, PlayerPrefs.GetInt("score"));
        Press("Right", "Buy");
        Assert.Equal(2, PlayerPrefs.GetInt("unlockhorse2"));
        Assert.Equal(200, PlayerPrefs.GetInt("score"));
    }

    [Fact]
    public void BuyingWithTooFewCoinsOpensTheInAppPanel()
    {
        // 600 coins is short of the $1000 price, so the purchase is refused and unlockhorse2 stays
        // 0.
        Menu(600);
        Press("Right", "Right", "Buy");
        Assert.True(h.lessmoney.activeSelf && h.inapppanel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("unlockhorse2"));
        Press("DisableBuywithinappmoney", "EnableVideoPanel");
        Assert.False(h.inapppanel.activeSelf);
        Assert.True(h.videopanel.activeSelf);
        Press("DisableVideoPanel");
        Assert.False(h.videopanel.activeSelf);
    }

    [Fact]
    public void NextGoesOnOnlyForAnOwnedHorseAndBackReturnsToTheMainMenu()
    {
        Menu();
        // Next on the unowned horse 1 keeps the selection open. Back on horse 0, Next replaces it
        // with the game-mode screen.
        Press("Right", "Next");
        Assert.True(Exists("Horse selection"));
        Press("Left", "Next");
        Assert.False(Exists("Horse selection"));
        Assert.True(Exists("GameMode(Clone)"));
        Menu();
        Press("Back");
        Assert.True(Exists("MainMenu(Clone)"));
    }

    [Theory]
    [InlineData(2, "LevelSelection(Clone)")]
    [InlineData(3, "LevelSelection1(Clone)")]
    public void MainSceneReopensTheLevelListAfterNext(int mode, string list)
    {
        // With Constants.next set, building the menu opens the level list for mode 2 or 3 at once
        // and clears the flag, so this only happens on the first build.
        PlayerPrefs.SetInt("Mode", mode);
        Constants.next = true;
        Menu();
        Assert.True(Exists(list));
        Assert.False(Constants.next);
    }

    [Theory]
    [InlineData(2, 30, false)]
    [InlineData(2, 29, true)]
    [InlineData(3, 6, false)]
    [InlineData(4, 10, false)]
    public void NextHidesItselfOnTheLastLevel(int mode, int level, bool shown)
    {
        // The last levels are 30 in mode 2, 6 in mode 3 and 10 in mode 4. Level 29 in mode 2 keeps
        // Next visible.
        PlayerPrefs.SetInt("Mode", mode);
        Constants.currentlevel = level;
        Menu();
        Assert.Equal(shown, m.next.activeSelf);
    }

    [Theory]
    [InlineData(4, 5)]
    [InlineData(7, 7)]
    public void NextUnlocksTheNextLevelOnlyFromTheLevelBefore(int saved, int after)
    {
        // With current level 5, a saved unlock of 4 becomes 5, while a saved 7 stays 7.
        PlayerPrefs.SetInt("Mode", 2);
        PlayerPrefs.SetInt("unlocklevels", saved);
        Constants.currentlevel = 5;
        Menu();
        Assert.Equal(after, PlayerPrefs.GetInt("unlocklevels"));
    }

    [Fact]
    public void MenuAsksForTheMainSceneBehindTheLoadingScreen()
    {
        Menu();
        // Menu asks for scene 0 and shows Loading over the main menu. The loading screen is gone
        // within 200 frames.
        Press("Menu");
        Assert.Equal(0, SceneManager.requested);
        Assert.True(Exists("MainMenu(Clone)") && Exists("Loading(Clone)"));
        Seconds(4);
        Assert.False(Exists("Loading(Clone)"));
    }

    [Fact]
    public void FailMenuButtonsLoadTheirScenes()
    {
        // Eighteen seconds without input ends mode 2 level 1 in failure. Restart reloads build
        // index 2 at level 1 with time running and the player near the start.
        var race = Program.StartRace(false, 2, 1);
        Seconds(18);
        Assert.True(race.failmenu.activeSelf);
        race = (RaceScene)Program.Press("Restart", false);
        Seconds(1);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.False(race.failmenu.activeSelf);
        Assert.Equal((1, 1), (Time.timeScale, Constants.currentlevel));
        Assert.InRange(race.player.transform.position.z, 1, 3);
        Seconds(17);
        // Next moves to level 2. Rival 0's speed matches levelspeed[1], so the table index is the
        // level minus one.
        race = (RaceScene)Program.Press("Next", false);
        Seconds(0.1f);
        Assert.Equal(2, Constants.currentlevel);
        Assert.Equal(GameManager.Instance.levelspeed[1].horsespeed1, race.rivals[0].GetComponent<AIManager>().speed);
        Seconds(18);
        // UpGrade returns to build index 0 and opens the horse selection rather than the main
        // menu.
        Assert.IsType<MenuScene>(Program.Press("UpGrade", false));
        Seconds(0.1f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.False(Exists("MainMenu"));
        Assert.True(Exists("HorseSelection(Clone)"));
    }

    [Fact]
    public void SliderSavesItsValueAndTheMainMenuOpensTheHorseSelection()
    {
        Menu();
        // SendMessage calls sliderChange directly, so the value set just before it is what gets
        // saved under "slider".
        m.volume.GetComponent<Slider>().value = 0.7f;
        m.volume.SendMessage("sliderChange");
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("slider"));
        Press("InvokeHorseSelection");
        Assert.False(Exists("MainMenu"));
        Assert.True(Exists("HorseSelection(Clone)"));
    }
}
