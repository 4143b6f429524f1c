using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one shared world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the scenes that the start builds, as its commands do.</summary>
static class Play
{
    /// <summary>Loads a scene, runs its first frame and returns what the game prints from then on.</summary>
    public static StringWriter Start(string scene)
    {
        var output = new StringWriter();
        Host.Output = output;
        Scenes.Register();
        Host.Load(scene);
        Host.Frame();
        return output;
    }

    /// <summary>Runs frames until done, failing after the given seconds.</summary>
    public static void Until(Func<bool> done, float seconds = 5)
    {
        float end = Time.time + seconds;
        while (!done())
        {
            Assert.True(Time.time < end, "timed out");
            Host.Wait(0.05f);
        }
    }

    public static T Find<T>(string name) => UnityEngine.Object.FindObjectsOfType<T>(true).First(c => (c as Component).name == name);
}
