// Stand-in for the Unity engine (not Unity's code): Vector3, Time on the frames' own clock, Random, Debug,
// Resources, SceneManager, PlayerPrefs saved to a file, Application.internetReachability.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        /// <summary>
        /// The factor t is not clamped, so values outside 0 to 1 extrapolate. Unity's Vector3.Lerp
        /// clamps t to that range.
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        internal static double now, realNow;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get { return (float)now; } }
        public static float realtimeSinceStartup { get { return (float)realNow; } }

        internal static void Advance(float frame)
        {
            unscaledDeltaTime = frame;
            deltaTime = frame * timeScale;
            now += deltaTime;
            realNow += frame;
        }
    }

    public static class Random
    {
        /// <summary>
        /// The fixed seed gives the same sequence on every run. Unity seeds its generator
        /// differently at each start.
        /// </summary>
        static readonly System.Random random = new System.Random(1);

        // The upper bound is excluded, as in Unity's int Range.
        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogException(Exception e)
        {
            // Only the type and message are printed, with no stack trace, whereas Unity logs the
            // trace.
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        // host/ registers its prefabs; they leave the scene, as assets do.
        public static void Register(string path, GameObject prefab)
        {
            Engine.roots.Remove(prefab);
            prefab.inScene = false;
            prefabs[path] = prefab;
        }

        // A registered prefab, or a text file under Resources/ as a TextAsset (the path has no extension).
        public static Object Load(string path)
        {
            Object prefab;
            if (prefabs.TryGetValue(path, out prefab)) return prefab;
            string dir = Path.GetDirectoryName(Path.Combine(folder, path));
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir))
                if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(path))
                    return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        // The machine's state; settable so that a run can go offline.
        public static NetworkReachability internetReachability = NetworkInterface.GetIsNetworkAvailable()
            ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
    }

    public static class PlayerPrefs
    {
        // The file that keeps the saved data from run to run; the PLAYERPREFS setting names it.
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
        static Dictionary<string, string> data;

        static Dictionary<string, string> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, string>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) data[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                return data;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value;
            return Data.TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Data.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Data[key] = value.ToString();
        }

        public static void SetString(string key, string value)
        {
            Data[key] = value;
        }

        public static void DeleteAll()
        {
            Data.Clear();
            Save();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Data) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(path, lines);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();

        // host/ registers the scenes in build order: the first is build index 0.
        public static void Register(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        // As in Unity, the scene is loaded at the end of the frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.sceneToLoad = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            // An unknown name gives index -1, which leaves sceneToLoad unset, so nothing loads and
            // nothing is logged. Unity logs an error in that case.
            LoadScene(scenes.FindIndex(s => s.Key == sceneName));
        }
    }
}
