using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The tests share the engine's scene, the prefs and the scripts' statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a new game: an empty scene, no prefs, the statics as at launch.</summary>
public abstract class Fresh
{
    protected Fresh()
    {
        PlayerLoop.Clear();
        PlayerPrefs.DeleteAll();
        foreach (var type in new[] { typeof(Constants), typeof(UnityStandardAssets.Utility.SmoothFollow) }.Concat(typeof(Constants).Assembly.GetTypes()))
        {
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
            {
                field.SetValue(null, null);
            }
            type.TypeInitializer?.Invoke(null, null);
        }
    }

    protected static void Seconds(float seconds) => PlayerLoop.Run((int)System.Math.Round(seconds * 50), 0.02f);
}
