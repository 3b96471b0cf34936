// The host's part in every test: a fresh engine and data folder, the main menu registered as
// scene 0, and no error or exception logged by the time the test ends.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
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
        Engine.RegisterScene(0, "MainMenu", Scenes.MainMenu);
    }

    public virtual void Dispose()
    {
        Assert.Empty(Engine.Errors.Select(e => e.message));
        Directory.Delete(dataPath, true);
    }

    /// <summary>Sets a script's unset inspector fields of UI and sprite types to scene objects named
    /// as the fields, made on first use, so scripts that name the same field share one object.</summary>
    protected static T Wire<T>(T script) where T : Component
    {
        foreach (FieldInfo f in typeof(T).GetFields().Where(f => f.GetValue(script) == null))
        {
            GameObject g = GameObject.Find(f.Name);
            if (f.FieldType == typeof(Sprite)) f.SetValue(script, new Sprite { name = f.Name });
            else if (f.FieldType == typeof(Text)) f.SetValue(script, g != null ? g.GetComponent<Text>() : Scenes.Label(f.Name));
            else if (f.FieldType == typeof(Image)) f.SetValue(script, g != null ? g.GetComponent<Image>() : Scenes.Make(f.Name).AddComponent<Image>());
            else if (f.FieldType == typeof(Button))
            {
                if (g == null)
                {
                    g = Scenes.ButtonTo(f.Name).gameObject;
                    Scenes.Label(f.Name + "Label", "", g.transform);
                }
                f.SetValue(script, g.GetComponent<Button>());
            }
        }
        return script;
    }

    protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    protected static string TextOf(string name) { return Find<Text>(name).text; }

    protected static bool Shown(string panel) { return Find<CanvasGroup>(panel).alpha > 0; }

    protected static void Click(string button)
    {
        Find<Button>(button).onClick.Invoke();
        Engine.Step();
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
