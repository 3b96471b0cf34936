// The host's part in every test: a fresh engine and data folder, every scene registered as the
// example registers it, and no error or exception logged by the time the test ends.
using System;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "tank-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
        Engine.Reset();
        Scenes.RegisterAll();
    }

    public virtual void Dispose()
    {
        string[] errors = Engine.Errors.Select(e => e.message).ToArray();
        Assert.True(errors.Length == 0, string.Join("\n", errors.Take(1)));
        Directory.Delete(dataPath, true);
    }

    protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    protected static string TextOf(string name) { return Find<Text>(name).text; }

    protected static bool Shown(string panel) { return Program.Visible(Find<CanvasGroup>(panel)); }

    protected static void Click(string button)
    {
        Engine.Active<Button>().First(b => b.name == button && b.IsInteractable()).onClick.Invoke();
        Engine.Step();
    }

    /// <summary>Steps a frame at a time, at most the given number, until a shell is in flight, and
    /// gives the shells then flying.</summary>
    protected static Rigidbody2D[] StepUntilShells(int frames)
    {
        Rigidbody2D[] shells = { };
        for (int frame = 0; frame < frames && shells.Length == 0; frame++)
        {
            Engine.Step();
            shells = Engine.Active<Rigidbody2D>().Where(b => b.CompareTag("Projectile")).ToArray();
        }
        return shells;
    }

    /// <summary>Loads a scene and runs its first frame, as the engine does at start.</summary>
    protected static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    /// <summary>Quits and starts the game again on the same device: statics of the engine go,
    /// files stay.</summary>
    protected static void Restart()
    {
        Engine.Reset();
        Load(0);
    }
}
