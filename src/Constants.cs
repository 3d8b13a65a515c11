/// <summary>
/// The values that the scripts share across scenes.
/// </summary>
public static class Constants
{
    // Levels count from 1.
    public static int currentlevel = 1;
    public static int currenthorse;
    public static int scenetoload;
    public static int counter;

    public static bool gamestart;
    public static bool gamepaused;
    public static bool next;
    public static bool upgrade;
    public static bool draging;
    public static bool drag;
    public static bool easy;
    public static bool push;
    public static bool camera;
    public static bool camerarotate;
    public static bool tutorial;
    public static bool posequal;
    public static bool collided;
    public static bool jumpraycast;
    public static bool jumped;
    public static bool playerwin;
    public static bool opponentwin;
    public static bool parkinglot;

    public static float jumpspeed;

    // The time limits in seconds of mode 4's ten levels, read by timer.
    public static float[] mode4level = { 60, 58, 56, 54, 52, 50, 48, 46, 44, 42 };
}
