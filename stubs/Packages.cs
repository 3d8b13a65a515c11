// Stand-ins for the outside packages and services that the scripts call: the spline mover (SWS),
// which moves straight from point to point of its path (no curves or loop modes),
// the standard assets' follow camera and motion blur, and the ad service (AdsScript), which is not
// rebuilt and shows no ad.
using UnityEngine;

namespace SWS
{
    /// <summary>
    /// Moves its object along a path: once StartMove is called, straight toward each point in turn at
    /// its speed (game time), facing it, and stops at the last.
    /// </summary>
    public class splineMove : MonoBehaviour
    {
        public bool onStart;
        public Transform[] path = new Transform[0];
        public float speed;
        bool moving;
        int next;

        public void StartMove() => moving = true;

        void Update()
        {
            if (!moving || next >= path.Length) return;
            Vector3 to = path[next].position - transform.position;
            float step = speed * Time.deltaTime;
            transform.LookAt(path[next].position);
            if (step >= to.magnitude) transform.position = path[next++].position;
            else transform.position += to.normalized * step;
        }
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
