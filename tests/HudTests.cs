/*
 * Tests the in-race HUD: the mode-one tutorial panels, course-bar markers, pause and resume, the
 * clock, the fail countdown and the following camera. Each test builds a race through Fresh.Race,
 * advances it with Seconds, which runs round(seconds × 50) frames of 0.02 s, and presses named
 * buttons through Program.Press. Assertions then read panel activity, Time.timeScale, PlayerPrefs
 * and the Constants statics. Steps inside a test depend on each other, so moving a press or a wait
 * changes what the next assertion sees.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests : Fresh
{
    /// <summary>
    /// Each entry is the activeSelf of one of s.panels, in panel order. The tutorial test compares
    /// it with four-entry arrays, one per tutorial step.
    /// </summary>
    bool[] Shown() => s.panels.Select(p => p.activeSelf).ToArray();

    [Fact]
    public void TutorialStepsInTurn()
    {
        Race(1);
        Seconds(0.1f);
        Assert.Equal(new[] { true, false, false, false }, Shown());
        // The first panel ignores EasyPressed. Only Tilt moves it on, so "easy" is still unset
        // here and is written by the later EasyPressed.
        Program.Press("EasyPressed");
        Assert.Equal(0, PlayerPrefs.GetInt("easy"));
        Program.Press("Tilt");
        Seconds(0.1f);
        Assert.Equal(new[] { false, true, false, false }, Shown());
        // The second panel freezes time. PushPressed both resumes it and records the "push" pref.
        Assert.Equal(0, Time.timeScale);
        Program.Press("PushPressed");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("push"));
        // From the second panel, EasyPressed jumps straight to the fourth and leaves the third
        // hidden.
        Program.Press("EasyPressed");
        Assert.Equal(new[] { false, false, false, true }, Shown());
        Assert.True(Constants.tutorial);
        Assert.Equal(0, Time.timeScale);
        // Drag on the last panel ends the tutorial. Time resumes, the drag flag is set, "easy",
        // "swipe" and "tutorial" all read 1, and every panel hides.
        Program.Press("Drag");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Constants.drag);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "easy", "swipe", "tutorial" }.Select(PlayerPrefs.GetInt));
        Assert.DoesNotContain(true, Shown());
    }

    [Fact]
    public void ModeOneTakesNoSwipeBeforeTheTutorialAllowsIt()
    {
        Race(1);
        Seconds(0.1f);
        // While the tutorial is on screen, a swipe leaves Constants.drag unset.
        Program.Press("Drag");
        Assert.False(Constants.drag);
    }

    [Fact]
    public void ModeOneBoostShowsTheEffectUnderTheCamerasFirstChild()
    {
        // With "tutorial" already 1, the race opens without the panels, so PushPressed acts as a
        // boost here.
        PlayerPrefs.SetInt("tutorial", 1);
        Race(1);
        Seconds(3);
        // The boost effect is the second child of the camera's first child, and it is hidden until
        // the press.
        var effect = s.camera.transform.GetChild(0).GetChild(1).gameObject;
        Assert.False(effect.activeSelf);
        Program.Press("PushPressed");
        Seconds(0.1f);
        Assert.True(effect.activeSelf);
    }

    [Theory]
    [InlineData(2, 1, "-----++")]
    [InlineData(2, 5, "-++--++")]
    [InlineData(2, 15, "-+++-++")]
    [InlineData(3, 4, "-+++---")]
    [InlineData(3, 6, "-+-----")]
    [InlineData(4, 1, "-++++++")]
    public void CourseMarkersHiddenByModeAndLevel(int mode, int level, string shown)
    {
        Race(mode, level);
        Seconds(0.1f);
        // The first character of shown and bars[0] are both skipped, so only the other bars are
        // compared. '+' marks an active bar. For example, mode 3 level 6 expects "-+-----": only
        // bars[1] stays visible.
        Assert.Equal(shown.Substring(1), string.Concat(s.bars.Skip(1).Select(b => b.gameObject.activeSelf ? '+' : '-')));
    }

    [Fact]
    public void PauseAndResume()
    {
        Race();
        Seconds(3);
        Program.Press("Pause");
        Assert.False(s.hud.activeSelf);
        Assert.True(s.pausemenu.activeSelf && Constants.gamepaused);
        // Pausing also stops the AudioSource on the "run"-tagged object.
        Assert.False(GameObject.FindGameObjectWithTag("run").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0, Time.timeScale);
        // With timeScale at 0, the next 50 frames must leave the player's z unchanged.
        float z = s.player.transform.position.z;
        Seconds(1);
        Assert.Equal(z, s.player.transform.position.z);
        Program.Press("Resume");
        Assert.True(s.hud.activeSelf);
        Assert.False(s.pausemenu.activeSelf || Constants.gamepaused);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PauseInTheModeOneTutorialHidesItAndResumeReopensItFrozen()
    {
        Race(1);
        Seconds(0.1f);
        Program.Press("Pause");
        // Pause hides the tutorial. Resume brings it back with time still at 0, so the tutorial's
        // own freeze outlasts the pause.
        Assert.False(s.tutorial.activeSelf);
        Program.Press("Resume");
        Assert.True(s.tutorial.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ClockShowsTheElapsedTimeOnceStarted()
    {
        Race();
        Seconds(2);
        // After 100 frames the clock is still blank. After 250 frames it shows minutes, a colon,
        // then seconds with two decimals and no zero padding.
        Assert.Equal("", s.clock.text);
        Seconds(3);
        Assert.Equal("0:4.98", s.clock.text);
    }

    [Fact]
    public void ModeFourCountsDownAndFailsAtZero()
    {
        Race(4, 10);
        Seconds(2);
        // Mode 4 counts down instead of up. After 41 more seconds the count has passed zero, so
        // the fail menu replaces the HUD and time stops.
        Assert.Equal("0:40.02", s.clock.text);
        Seconds(41);
        Assert.Equal(0, Time.timeScale);
        Assert.True(s.failmenu.activeSelf);
        Assert.False(s.hud.activeSelf);
    }

    [Fact]
    public void CourseBarFollowsEachHorseAndHidesARivalAtTheFinish()
    {
        Race(3, 1);
        Seconds(5);
        // Each bar's value is its horse's z divided by 155, compared to two decimal places.
        Assert.Equal(s.player.transform.position.z / 155, s.bars[0].value, 2);
        Assert.Equal(s.rivals[0].transform.position.z / 155, s.bars[1].value, 2);
        // Placing the first rival at z 150 hides its bar within three frames, while the next
        // rival's bar stays up.
        s.rivals[0].transform.position = new Vector3(3, 0, 150);
        Seconds(0.06f);
        Assert.False(s.bars[1].gameObject.activeSelf);
        Assert.True(s.bars[2].gameObject.activeSelf);
    }

    [Fact]
    public void MoversMoveAndTheCameraFollows()
    {
        Race();
        Seconds(0.2f);
        // After 10 frames the mover is at z ≈ 30.
        Assert.Equal(30, s.mover.transform.position.z, 1);
        Seconds(5);
        var cam = s.camera.transform;
        // The camera must stay between z 0 and 6 units behind the player, level with it on x, and
        // aimed at it along z.
        Assert.InRange(cam.position.z, 0, s.player.transform.position.z - 6);
        Assert.Equal(s.player.transform.position.x, cam.position.x, 1);
        var look = (s.player.transform.position - cam.position).normalized;
        Assert.Equal(look.z, cam.TransformDirection(Vector3.forward).z, 2);
    }
}
