using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ProBuilder2.Common;
using UnityEngine;
using static RaceScene;

/// <summary>
/// The bus stop scene: a passenger who boards along the route that the arriving bus lays.
/// </summary>
public class BusScene
{
    public GameObject passenger;
    public PassengerController controller;
    public List<Transform> route;

    public static BusScene Build()
    {
        var s = new BusScene();
        // Built inactive, so that the scene's values are set before OnEnable, as a loaded scene's are.
        s.passenger = Make("Passenger", active: false);
        var anim = s.passenger.AddComponent<Animator>();
        s.passenger.AddComponent<Rigidbody>();
        Box(s.passenger, new Vector3(0, 0.9f, 0), new Vector3(0.5f, 1.8f, 0.5f));
        s.controller = s.passenger.AddComponent<PassengerController>();
        Set(s.controller, "anim", anim);
        Set(s.controller, "speed", 0.5f);
        s.passenger.SetActive(true);
        return s;
    }

    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

    /// <summary>
    /// As the bus's own script would: lays the route's wayPoint triggers, the first on the passenger,
    /// then to the bus's side and along its aisle, 3 apart, and hands the route to the passenger.
    /// </summary>
    public void Arrive(int waypoints)
    {
        var start = passenger.transform.position;
        route = Enumerable.Range(0, waypoints).Select(k =>
            Box(Make("Waypoint " + k, "wayPoint", start + new Vector3(3 * System.Math.Min(k, 2), 0, 3 * System.Math.Max(k - 2, 0))), Vector3.up, new Vector3(1, 2, 1), true).transform).ToList();
        controller.MovementTowardbus(route);
    }
}

/// <summary>
/// The grid scene: the camera, and an object with HighlightNearestFace that makes its own grid.
/// </summary>
public class GridScene
{
    public GameObject mover;

    public static GridScene Build()
    {
        Make("Main Camera", "MainCamera").AddComponent<Camera>();
        var s = new GridScene { mover = Make("Highlighter") };
        s.mover.AddComponent<HighlightNearestFace>();
        return s;
    }

    public pb_Object grid => Object.FindObjectsOfType<pb_Object>().FirstOrDefault();

    /// <summary>The face's centre in the world.</summary>
    public Vector3 Centre(pb_Face face) =>
        grid.transform.position + face.distinctIndices.Select(i => grid.vertices[i]).Aggregate(Vector3.zero, (a, b) => a + b) / face.distinctIndices.Length;
}
