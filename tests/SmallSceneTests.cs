/*
 * Tests two small scenes. In the bus scene, a passenger walks a numbered route of waypoints,
 * counts trigger hits, changes animation speed per waypoint and leaves the bus at waypoint 7. In
 * the grid scene, a 26 × 26 face grid recolours the face nearest a drifting object. Each test
 * builds its scene, lets it settle for a second where needed, and then steps frames through
 * Seconds or PlayerLoop.Run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SmallSceneTests : Fresh
{
    [Fact]
    public void PassengerWalksSevenWaypointsIntoTheBus()
    {
        var bus = BusScene.Build();
        var p = bus.controller;
        var anim = bus.passenger.GetComponent<Animator>();
        Seconds(1);
        // Right after arrival the passenger is a kinematic trigger without gravity, headed for
        // waypoint 1.
        bus.Arrive(7);
        bus.route.Clear();
        Seconds(0.1f);
        var body = bus.passenger.GetComponent<Rigidbody>();
        var box = bus.passenger.GetComponent<BoxCollider>();
        Assert.Equal(1, p.currentWaypoint);
        Assert.True(body.isKinematic && box.isTrigger);
        Assert.False(body.useGravity);
        var speeds = new Dictionary<int, float>();
        // Each frame stores aniSpeed under the current waypoint, so the last value seen at each
        // waypoint is kept. The 1500-frame cap (30 s) ends the loop even if the passenger never
        // leaves.
        for (int frame = 0; frame < 1500 && p.inSideBus; frame++)
        {
            speeds[p.currentWaypoint] = anim.GetFloat("aniSpeed");
            PlayerLoop.Run(1, 0.02f);
        }
        // Waypoints 1 to 6 run at 0.6, 0.3, 0.6, 0.3, 0.3 and 0.3. At 7 the passenger is out of
        // the bus with its box disabled and aniSpeed 1.
        Assert.Equal(new[] { 0.6f, 0.3f, 0.6f, 0.3f, 0.3f, 0.3f }, Enumerable.Range(1, 6).Select(k => speeds[k]));
        Assert.Equal(7, p.currentWaypoint);
        Assert.False(p.inSideBus || box.enabled);
        Assert.Equal(1, anim.GetFloat("aniSpeed"));
    }

    [Fact]
    public void PassengerStandsStillPastTheLastOfAnotherCount()
    {
        var bus = BusScene.Build();
        Seconds(1);
        // With a route of 5, the passenger stops at waypoint 5, still inside, with aniSpeed 0, and
        // does not move during the extra second.
        bus.Arrive(5);
        Seconds(30);
        var at = bus.passenger.transform.position;
        Seconds(1);
        Assert.Equal(5, bus.controller.currentWaypoint);
        Assert.True(bus.controller.inSideBus);
        Assert.Equal(0, bus.passenger.GetComponent<Animator>().GetFloat("aniSpeed"));
        Assert.Equal(at, bus.passenger.transform.position);
    }

    [Fact]
    public void WaypointTriggersCountOnceInHalfASecondAndBackWhileOutside()
    {
        var bus = BusScene.Build();
        var p = bus.controller;
        Seconds(1);
        bus.Arrive(7);
        var point = bus.route[3].GetComponent<Collider>();
        Seconds(0.6f);
        // The same trigger twice in one frame counts once, taking the waypoint from 1 to 2. Once
        // the passenger is outside, a trigger counts back down to 1.
        bus.passenger.SendMessage("OnTriggerEnter", point);
        bus.passenger.SendMessage("OnTriggerEnter", point);
        Assert.Equal(2, p.currentWaypoint);
        p.inSideBus = false;
        p.outsideBus = true;
        bus.passenger.SendMessage("OnTriggerEnter", point);
        Assert.Equal(1, p.currentWaypoint);
    }

    [Fact]
    public void GridHighlightsTheFaceNearestTheDriftingObject()
    {
        // The 676 faces centre on (25, 0, 25). The main camera sits at (25, 40, 0), pitched 65°.
        var scene = GridScene.Build();
        Seconds(0.1f);
        var grid = scene.grid;
        Assert.Equal(26 * 26, grid.faces.Length);
        Assert.Equal(new Vector3(25, 0, 25), grid.transform.position);
        var cam = Camera.main.transform;
        Assert.Equal(new Vector3(25, 40, 0), cam.position);
        Assert.Equal(65, cam.eulerAngles.x, 3);
        var seen = new HashSet<int>();
        // Every 25 frames, over 20 samples, the mover stays inside the 0–50 square and exactly one
        // face is blue: the one whose Centre is nearest. More than 5 distinct faces must be hit.
        for (int i = 0; i < 20; i++)
        {
            Seconds(0.5f);
            var at = scene.mover.transform.position;
            Assert.InRange(at.x, 0, 50);
            Assert.InRange(at.z, 0, 50);
            var blue = grid.faces.Where(f => f.color == Color.blue).ToArray();
            Assert.Single(blue);
            float nearest = grid.faces.Min(f => Vector3.Distance(at, scene.Centre(f)));
            Assert.Equal(nearest, Vector3.Distance(at, scene.Centre(blue[0])), 3);
            seen.Add(System.Array.IndexOf(grid.faces, blue[0]));
        }
        Assert.True(seen.Count > 5);
    }
}
