/*
 * Tests the horse, rival and course behaviour during a race, for both the CharacterController
 * horse (mycontroller) and the Rigidbody horse (movement). A race walks the horse to a marker,
 * starts it, and then exercises steering, jumps, collisions, easy and boost, the hurdle, pushable
 * props and the touch controls, while rivals follow waypoints or a spline at per-level speeds. Put
 * teleports the player to reach a course feature without running there. Checks read the Constants
 * statics, component state and transforms. Reflection reads AIManager's private currentpoint.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.Utility;
using Xunit;

public class RaceTests : Fresh
{
    /// <summary>
    /// These re-read s.player on each use, so they follow whichever race s currently holds.
    /// </summary>
    mycontroller horse => s.player.GetComponent<mycontroller>();
    Animator anim => s.player.GetComponent<Animator>();
    Vector3 at => s.player.transform.position;

    /// <summary>
    /// Teleports the player to lane x 0 at the given z.
    /// </summary>
    void Put(float z) => s.player.transform.position = new Vector3(0, 0, z);

    [Theory]
    [InlineData(0, 10)]
    [InlineData(1, 11)]
    [InlineData(2, 12)]
    public void HorseWalksToTheMarkerThenRunsAndTurns(int horseIndex, float speed)
    {
        // Before the start the horse walks at speed 2 and is at z ≈ 4 after 100 frames.
        // Twenty-seven more frames reach the marker, where it idles at speed 0. Within 50 frames
        // after that the race starts at 10, 11 or 12, depending on horseIndex.
        Race(2, 1, horseIndex);
        Seconds(2);
        Assert.Equal(2, horse.speed);
        Assert.False(Constants.gamestart);
        Assert.Equal(4, at.z, 1);
        PlayerLoop.Run(27, 0.02f);
        Assert.True(anim.GetBool("horseidle"));
        Assert.Equal(0, horse.speed);
        Seconds(1);
        Assert.True(Constants.gamestart);
        Assert.Equal(speed, horse.speed);
        // One second of full right input turns the horse to 50° and takes x past 3. Once
        // opponentwin is set, rotateSpeed drops to 0 and the yaw stops near 51°.
        Input.SetAxis("Horizontal", 1);
        Seconds(1);
        Assert.Equal(50, s.player.transform.eulerAngles.y, 1);
        Assert.True(at.x > 3);
        Constants.opponentwin = true;
        Seconds(1);
        Assert.Equal(0, horse.rotateSpeed);
        Assert.Equal(51, s.player.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void DragAwayFromRailingsIsAFreeJump()
    {
        Race();
        Seconds(3);
        // On open track, Drag swaps the controller for a jump: the jump component, a box collider
        // and a kinematic Rigidbody. During the jump z advances 8 per second, so 3.2 over 0.4 s.
        Program.Press("Drag");
        Seconds(0.1f);
        var controller = s.player.GetComponent<CharacterController>();
        var box = s.player.GetComponent<BoxCollider>();
        Assert.False(controller.enabled);
        Assert.True(s.player.GetComponent<jump>().enabled && box.enabled && mycontroller.once);
        Assert.True(s.player.GetComponent<Rigidbody>().isKinematic);
        Assert.True(anim.GetBool("horsejump"));
        float z = at.z;
        Seconds(0.4f);
        Assert.Equal(z + 8 * 0.4f, at.z, 1);
        // The box centre rises from (0, 0.6, −0.29) to (0, 1.68, 0). The controller is still off
        // at 1.6 s and back by 1.8 s, with the Rigidbody removed and the jump flags cleared.
        Assert.Equal(new Vector3(0, 0.6f, -0.29f), box.center);
        Seconds(0.4f);
        Assert.Equal(new Vector3(0, 1.68f, 0), box.center);
        Seconds(0.8f);
        Assert.False(controller.enabled);
        Seconds(0.2f);
        Assert.True(controller.enabled);
        Assert.False(box.enabled || mycontroller.once || Constants.jumped);
        Assert.Null(s.player.GetComponent<Rigidbody>());
    }

    [Fact]
    public void DragBesideARailingOnlyPlaysTheJump()
    {
        Race();
        Seconds(3);
        // At z 88 a railing is beside the player. Drag then only sets jumpraycast and plays the
        // jump sound and animation, and the controller stays on. jumpraycast clears within 0.44 s.
        Put(88);
        Seconds(0.1f);
        Program.Press("Drag");
        Seconds(0.04f);
        Assert.True(Constants.jumpraycast);
        Assert.True(GameObject.FindGameObjectWithTag("jump").GetComponent<AudioSource>().isPlaying);
        Assert.True(anim.GetBool("horsejump"));
        Assert.True(s.player.GetComponent<CharacterController>().enabled);
        Seconds(0.4f);
        Assert.False(Constants.jumpraycast);
    }

    [Fact]
    public void RivalHitSlowsTheHorseForTwoSeconds()
    {
        Race();
        Seconds(3);
        var rival = s.rivals[1].transform;
        var lane = rival.position;
        // Rival 1 sits just ahead of the player for a single frame and is then put back in its
        // lane. That contact halves the speed from 10 to 5, and it recovers between 1.92 s and
        // 2.12 s.
        rival.position = at + new Vector3(0, 0, 1);
        Seconds(0.02f);
        rival.position = lane;
        Assert.True(Constants.collided);
        Seconds(1.9f);
        Assert.Equal(5, horse.speed);
        Seconds(0.2f);
        Assert.Equal(10, horse.speed);
    }

    [Fact]
    public void HurdleOpensTheFailMenuAndFreezesTime()
    {
        Race();
        Seconds(3);
        // From z 147 the fail menu is not open at 0.4 s but is open by 0.7 s. It replaces the HUD
        // and freezes time.
        Put(147);
        Seconds(0.4f);
        Assert.False(s.failmenu.activeSelf);
        Seconds(0.3f);
        Assert.True(s.failmenu.activeSelf);
        Assert.False(s.hud.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void BannersLoseTheirClothAndBodiesButNotRailingsArePushed()
    {
        Race();
        Seconds(3);
        // At z 38 the banner loses its Cloth and moves forward. At z 118 the crate turns dynamic
        // at (0, 0, 5). At x −1.5, z 70, the railing stays still.
        Put(38);
        Seconds(0.2f);
        Assert.Null(s.banner.GetComponent<Cloth>());
        Assert.True(s.banner.GetComponent<Rigidbody>().velocity.z > 0);
        Put(118);
        Seconds(0.1f);
        var crate = s.crate.GetComponent<Rigidbody>();
        Assert.False(crate.isKinematic);
        Assert.Equal(new Vector3(0, 0, 5), crate.velocity);
        s.player.transform.position = new Vector3(-1.5f, 0, 70);
        Seconds(0.1f);
        Assert.Equal(Vector3.zero, s.railing.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void EasyAndBoost()
    {
        PlayerPrefs.SetFloat("speedhorse0", 0.4f);
        Race();
        Seconds(3);
        // Easy halves the speed from 10 to 5 and sets jumpspeed to 5. Boost gives 12 with motion
        // blur and the warp effect, and releasing it returns to 10 with both effects off.
        Program.Press("EasyPressed");
        Seconds(0.1f);
        Assert.Equal(5, horse.speed);
        Assert.Equal(5, Constants.jumpspeed);
        Assert.True(anim.GetBool("horseeasy"));
        Program.Press("EasyUnpressed");
        Program.Press("PushPressed");
        Seconds(0.1f);
        var blur = s.camera.transform.GetChild(0).GetComponent<MotionBlur>();
        Assert.Equal(12, horse.speed);
        Assert.True(blur.enabled && s.warp.activeSelf);
        Program.Press("PushReleased");
        Seconds(0.1f);
        Assert.Equal(10, horse.speed);
        Assert.False(blur.enabled || s.warp.activeSelf);
    }

    [Fact]
    public void RigidbodyHorseSkipsToTheMarkerSlowsOnContactAndJumps()
    {
        // The Rigidbody horse walks at 8. Skip starts the race at 7 with z between 5 and 5.5.
        s = Program.StartRace(true, 2, 1);
        var horse = s.player.GetComponent<movement>();
        Seconds(0.3f);
        Assert.Equal(8, horse.speed);
        Program.Press("Skip");
        Seconds(0.1f);
        Assert.True(Constants.gamestart);
        Assert.Equal(7, horse.speed);
        Assert.InRange(at.z, 5, 5.5f);
        // Contact at z 39.5 drops the speed to 3. After moving to z 45, the speed still reads 3 at
        // 0.9 s and is back to 7 by 1.1 s.
        Put(39.5f);
        Seconds(0.1f);
        Assert.Equal(3, horse.speed);
        Put(45);
        Seconds(0.9f);
        Assert.Equal(3, horse.speed);
        Seconds(0.2f);
        Assert.Equal(7, horse.speed);
        // The jump box centre's y is 0.54 after 3 frames, 1.68 after 8, and back to 0.54 after 53.
        Program.Press("Drag");
        Seconds(0.06f);
        var box = s.player.GetComponent<BoxCollider>();
        Assert.True(anim.GetBool("horsejump"));
        Assert.Equal(0.54f, box.center.y);
        Seconds(0.1f);
        Assert.Equal(1.68f, box.center.y);
        Seconds(0.9f);
        Assert.Equal(0.54f, box.center.y);
    }

    [Fact]
    public void RigidbodyHorseStartsAtOnceInModeOneAndTurns()
    {
        // In mode 1 there is no marker and the race starts at once. One second of steering gives
        // 25°, half of what the controller horse turns.
        s = Program.StartRace(true, 1, 1);
        Input.SetAxis("Horizontal", 1);
        Seconds(1);
        Assert.True(Constants.gamestart);
        Assert.Equal(25, s.player.transform.eulerAngles.y, 1);
        Assert.Null(s.marker);
    }

    [Fact]
    public void RivalsRunTheirLevelSpeedThroughTheirWaypointsAndStopAfterTheLast()
    {
        // In level 1, rivals 0 and 2 run at 9.35 and 9. After 22 s, rival 3 is stopped between z
        // 145 and 150, with sprint still set.
        Race(2, 1);
        Seconds(1);
        var ai = s.rivals.Select(r => r.GetComponent<AIManager>()).ToArray();
        Assert.Equal(9.35f, ai[0].speed, 2);
        Assert.Equal(9, ai[2].speed);
        Seconds(21);
        float z = s.rivals[3].transform.position.z;
        Assert.InRange(z, 145, 150);
        Seconds(1);
        Assert.Equal(z, s.rivals[3].transform.position.z);
        Assert.True(s.rivals[3].GetComponent<Animator>().GetBool("sprint"));
    }

    [Fact]
    public void RivalCountsOneWaypointInTwoSecondsAndJumpsOnTheJumpTrigger()
    {
        // Level 11 gives rival 2 a speed of 10.85.
        Race(2, 11);
        Seconds(3);
        var rival = s.rivals[2];
        Assert.Equal(10.85f, rival.GetComponent<AIManager>().speed, 2);
        var ai = rival.GetComponent<AIManager>();
        var point = ai.points[0].GetComponent<Collider>();
        var current = typeof(AIManager).GetField("currentpoint", BindingFlags.NonPublic | BindingFlags.Instance);
        // Two triggers on the same waypoint in one frame advance currentpoint only once. After 105
        // frames, another trigger counts again.
        rival.SendMessage("OnTriggerEnter", point);
        rival.SendMessage("OnTriggerEnter", point);
        Assert.Equal(1, current.GetValue(ai));
        Seconds(2.1f);
        rival.SendMessage("OnTriggerEnter", point);
        Assert.Equal(2, current.GetValue(ai));
        // At x 6, z 98.5 the rival meets the jump trigger: jump on, sprint off, and the box centre
        // raised to 1.8. After 40 frames it is back at 0.81.
        rival.transform.position = new Vector3(6, 0, 98.5f);
        Seconds(0.04f);
        var anim = rival.GetComponent<Animator>();
        Assert.True(anim.GetBool("jump") && !anim.GetBool("sprint"));
        Assert.Equal(1.8f, rival.GetComponent<BoxCollider>().center.y);
        Seconds(0.8f);
        Assert.False(anim.GetBool("jump"));
        Assert.Equal(0.81f, rival.GetComponent<BoxCollider>().center.y);
    }

    [Theory]
    [InlineData(2, 13)]
    [InlineData(3, 1)]
    public void SplineLevelsRunTheRivalsAlongTheSplinePath(int mode, int level)
    {
        Race(mode, level);
        var rival = s.rivals[0].transform;
        // Fast enough to reach its last point before the player's race ends.
        rival.GetComponent<SWS.splineMove>().speed = 40;
        // Spline rivals wait at z 0 before the race starts. By 4 s they are moving, and by 9 s
        // they rest at (3, 0, 150).
        Seconds(2);
        Assert.False(Constants.gamestart);
        Assert.Equal(0, rival.position.z);
        Seconds(2);
        Assert.True(rival.GetComponent<SWS.splineMove>().onStart);
        Assert.InRange(rival.position.z, 10, 149);
        Seconds(5);
        Assert.Equal(new Vector3(3, 0, 150), rival.position);
    }

    [Fact]
    public void TouchControls()
    {
        Race();
        Seconds(3);
        // A swipe lasts under 0.6 s. A second Drag right after it is ignored, but one 1.1 s after
        // the first is accepted.
        Program.Press("Drag");
        Assert.True(Constants.drag);
        Seconds(0.6f);
        Assert.False(Constants.drag);
        Program.Press("Drag");
        Assert.False(Constants.drag);
        Seconds(0.5f);
        Program.Press("Drag");
        Assert.True(Constants.drag);
        var before = s.camera.transform.position;
        // The camera button sets myrotation to 45. It moves the camera sideways while
        // Constants.camera is set, and the flag clears by 0.6 s.
        Program.Press("Camera");
        Assert.Equal(45, SmoothFollow.myrotation);
        Seconds(0.3f);
        Assert.True(Constants.camera);
        Assert.NotEqual(before.x, s.camera.transform.position.x);
        Seconds(0.3f);
        Assert.False(Constants.camera);
    }

    [Fact]
    public void SkipStartsTheRace()
    {
        Race();
        Seconds(0.1f);
        // Skip sets posequal and gamestart together and places the horse at z 5–6.
        Program.Press("Skip");
        Seconds(0.1f);
        Assert.True(Constants.posequal && Constants.gamestart);
        Assert.InRange(at.z, 5, 6);
    }
}
