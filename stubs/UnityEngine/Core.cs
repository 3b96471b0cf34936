// Stand-in for the Unity engine's core services: Time, Debug, Application, PlayerPrefs (kept in
// a file), Input, Screen, audio and sprite assets as state holders, and SceneManagement.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using StandIn;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public enum LogType { Error, Warning, Log, Exception }

    public static class Debug
    {
        static void Add(LogType type, object message)
        {
            Engine.Log.Add(new Engine.LogEntry { type = type, message = message == null ? "Null" : message.ToString() });
        }

        public static void Log(object message) { Add(LogType.Log, message); }
        public static void LogWarning(object message) { Add(LogType.Warning, message); }
        public static void LogError(object message) { Add(LogType.Error, message); }
        public static void LogException(Exception e) { Add(LogType.Exception, e); }
        /// <summary>
        /// Draws nothing in this stub; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Application
    {
        /// <summary>From the PERSISTENT_DATA_PATH setting, else a folder in the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".tank-artillery");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit() { Engine.QuitRequested = true; }
    }

    /// <summary>Kept as JSON in PlayerPrefs.json under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string file;

        static Dictionary<string, string> Values
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (values == null || file != path)
                {
                    file = path;
                    values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        internal static void Reload() { values = null; }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // The whole file is rewritten on every Set here; Unity keeps changes in memory until
            // PlayerPrefs.Save or quit.
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        static string Get(string key, char type)
        {
            return Values.TryGetValue(key, out string v) && v[0] == type ? v.Substring(2) : null;
        }

        public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s:" + value); }
        public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
        public static float GetFloat(string key, float defaultValue = 0f) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
        /// <summary>
        /// Gives the host's value with no smoothing, and 0 for an unknown name; Unity smooths
        /// keyboard axes and throws for an axis not set up in its input settings.
        /// </summary>
        public static float GetAxis(string name) { return Engine.axes.TryGetValue(name, out float v) ? v : 0f; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    /// <summary>An art asset: a blank placeholder that only has its name.</summary>
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        /// <summary>Stand-in record: the clips played, in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play() { played.Add(clip); }
        public void PlayOneShot(AudioClip c) { played.Add(c); }
        /// <summary>
        /// Only records the clip: volumeScale is ignored and nothing sounds, unlike Unity.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale) { played.Add(c); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name { get { return Engine.SceneName(buildIndex); } }
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings { get { return Engine.SceneCountInBuild; } }
        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.ActiveScene }; }
        /// <summary>
        /// The index is ignored and the active scene is returned; Unity gives the loaded scene at
        /// that index.
        /// </summary>
        public static Scene GetSceneAt(int index) { return GetActiveScene(); }
        public static void LoadScene(int sceneBuildIndex) { Engine.LoadScene(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
    }
}
