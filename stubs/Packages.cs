// Stand-ins for the outside packages and services that the scripts call: the spline mover (SWS),
// the standard assets' follow camera and motion blur, and the ad service (AdsScript), which is not
// rebuilt and shows no ad.
using UnityEngine;

namespace SWS
{
    /// <summary>Moves its object along a path; this stand-in records that the move has begun.</summary>
    public class splineMove : MonoBehaviour
    {
        public bool onStart;
        public bool moving { get; private set; }
        public void StartMove() => moving = true;
    }
}

namespace UnityStandardAssets.Utility
{
    /// <summary>The follow camera; its angle around the target is shared.</summary>
    public class SmoothFollow : MonoBehaviour
    {
        public static float myrotation;
    }
}

namespace UnityStandardAssets.ImageEffects
{
    /// <summary>A camera effect, turned on and off; it renders nothing.</summary>
    public class MotionBlur : MonoBehaviour { }
}

/// <summary>The ad service: shows no ad.</summary>
public static class AdsScript
{
    public static void RemoveTopLeftBanner() { }
    public static void onlystartapp() { }
    public static void unitywithstartapp() { }
    public static void ShowAdOnLevelCompleteOrPause() { }
}
