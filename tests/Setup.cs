using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The tests share the engine's scene, the prefs and the scripts' statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a new game: an empty scene, no prefs, the statics as at launch.</summary>
public abstract class Fresh
{
    static readonly (FieldInfo field, object value)[] launch = new[] { typeof(UnityStandardAssets.Utility.SmoothFollow) }.Concat(typeof(Constants).Assembly.GetTypes())
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, f.GetValue(null))).ToArray();

    protected Fresh()
    {
        PlayerLoop.Clear();
        PlayerPrefs.DeleteAll();
        foreach (var (field, value) in launch) field.SetValue(null, value);
    }

    protected RaceScene s;

    protected RaceScene Race(int mode = 2, int level = 1, int horseIndex = 0) => s = Program.StartRace(false, mode, level, horseIndex);

    protected static void Seconds(float seconds) => PlayerLoop.Run((int)System.Math.Round(seconds * 50), 0.02f);
}
