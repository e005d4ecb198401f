// Stand-in for Unity's services (UnityEngine): time, resources, the application, saved
// preferences, audio, rendering and the log, as far as src/ calls them. Not Unity's code.
// There is no store, speaker or screen here: OpenURL, Play and Stop print what they would do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();

        // Prefabs are engine assets, built in code by whoever registers them.
        public static void Register(string path, Func<GameObject> build) => prefabs[path] = build;

        // An unregistered path gives a blank placeholder named after its last part.
        public static Object Load(string path) =>
            new Prefab(path.Substring(path.LastIndexOf('/') + 1), prefabs.TryGetValue(path, out var build) ? build : null);

        /// <summary>
        /// Does nothing here and returns nothing, whereas Unity's frees unreferenced assets and
        /// returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    class Prefab : Object
    {
        readonly Func<GameObject> build;

        internal Prefab(string name, Func<GameObject> build)
        {
            this.name = name;
            this.build = build;
        }

        internal GameObject Copy() => Engine.Build(() =>
        {
            var copy = build != null ? build() : new GameObject();
            copy.name = name + "(Clone)";
            return copy;
        });
    }

    public class AsyncOperation
    {
        internal int scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        public static bool isPlaying { get; internal set; } = true;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static AsyncOperation LoadLevelAsync(int index) => Engine.loading = new AsyncOperation { scene = index };
    }

    // Kept in a file in the folder that the program runs from.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            // Every set rewrites the file at once, unlike Unity, which writes saved preferences on
            // PlayerPrefs.Save or when the application quits.
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
    }

    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public bool playOnAwake;
        public bool isPlaying { get; private set; }

        void Awake()
        {
            if (playOnAwake) Play();
        }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("Play " + name);
        }

        public void Stop()
        {
            if (isPlaying) Console.WriteLine("Stop " + name);
            isPlaying = false;
        }
    }

    public class Material
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public class Camera : Behaviour { }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
        /// <summary>
        /// Prints the line rather than drawing it in the Scene view as Unity does.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) => Console.WriteLine("line " + start + " -> " + end + " " + color);
    }
}
