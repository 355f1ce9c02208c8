// Stand-in for UnityEngine's LayerMask, Random, Screen, KeyCode, RuntimePlatform, Application, Time, PlayerPrefs and Debug,
// plus the stand-in-only AssetPaths (where Assets/AssetRaw is).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public static class Random
    {
        private static System.Random sRandom = new System.Random();

        public static void InitState(int seed) => sRandom = new System.Random(seed);
        /// <summary>
        /// NextDouble stays below 1, so this never returns 1, whereas Unity's Random.value can
        /// return both 0 and 1.
        /// </summary>
        public static float value => (float)sRandom.NextDouble();
        public static int Range(int min, int max) => max == min ? min : max > min ? sRandom.Next(min, max) : sRandom.Next(max + 1, min + 1);
        /// <summary>
        /// This never returns max exactly, because NextDouble is below 1; Unity's float Range
        /// includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (max - min) * (float)sRandom.NextDouble();
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is a pair of fixed, writable fields here; Unity reads it from the
        /// display and does not let code assign it.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        RightControl = 305, LeftControl,
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
    }

    public static class Application
    {
        internal static string sData;

        /// <summary>
        /// This is read from an environment variable, or else a UserData folder under the working
        /// directory, and the folder is created on first use; Unity uses a fixed folder for each
        /// platform instead.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (sData == null)
                {
                    string env = Environment.GetEnvironmentVariable("MELLENEX_DATA");
                    sData = Path.GetFullPath(string.IsNullOrEmpty(env) ? "UserData" : env);
                    Directory.CreateDirectory(sData);
                }
                return sData;
            }
        }

        /// <summary>
        /// This is the same folder as persistentDataPath, unlike Unity, where dataPath points at
        /// the game's own data folder.
        /// </summary>
        public static string dataPath => persistentDataPath;
        /// <summary>
        /// This always reports LinuxPlayer, whatever the host machine is.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate { get; set; } = -1;
    }

    public static class Time
    {
        internal static bool sInFixed;
        private static float sDelta;

        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 1f / 60f;
        public static float deltaTime
        {
            get => sInFixed ? fixedDeltaTime : sDelta;
            internal set => sDelta = value;
        }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }

        internal static void Reset()
        {
            timeScale = 1f;
            fixedDeltaTime = 1f / 60f;
            sDelta = unscaledDeltaTime = time = unscaledTime = 0f;
            frameCount = 0;
        }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> sValues;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        private static Dictionary<string, string> Values
        {
            get
            {
                if (sValues == null)
                {
                    sValues = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int i = line.IndexOf('=');
                            if (i > 0)
                            {
                                sValues[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
                            }
                        }
                    }
                }
                return sValues;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out string s) && int.TryParse(s, out int v) ? v : defaultValue;

        /// <summary>
        /// Every SetInt rewrites the whole file at once; Unity keeps the change in memory until
        /// Save is called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
            Save();
        }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var kv in Values)
            {
                lines.Add(Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value));
            }
            File.WriteAllLines(FilePath, lines);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("[Warning] " + message);
        public static void LogError(object message) => Console.WriteLine("[Error] " + message);

        // Like Unity, the arguments are optional: a format without them is printed as is.
        public static void LogErrorFormat(string format, params object[] args) =>
            LogError(args == null || args.Length == 0 ? format : string.Format(format, args));

        public static void LogException(Exception e) => Console.WriteLine("[Exception] " + e);
    }

    public static class AssetPaths
    {
        private static string sRoot;

        public static string Root => sRoot ??= Locate();

        private static string Locate()
        {
            string env = Environment.GetEnvironmentVariable("MELLENEX_ASSETS");
            if (!string.IsNullOrEmpty(env))
            {
                return Path.GetFullPath(env);
            }
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    string p = Path.Combine(dir.FullName, "Assets", "AssetRaw");
                    if (Directory.Exists(p))
                    {
                        return p;
                    }
                }
            }
            return Path.GetFullPath(Path.Combine("Assets", "AssetRaw"));
        }
    }
}
