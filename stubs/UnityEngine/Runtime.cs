// Stand-in for the Unity engine (UnityEngine): Time, Application, Debug, Screen, Input, Random, their enums and the inspector attributes.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time, s_Unscaled;
        public static float deltaTime => EngineHost.FrameTime * timeScale;
        public static float unscaledDeltaTime => EngineHost.FrameTime;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
        // Whether the clock "now" has reached "at", allowing for rounding in summed frame times.
        internal static bool Due(double now, double at) => now >= at - 1e-5;
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Chinese, English, Japanese, Korean, ChineseSimplified, ChineseTraditional }

    public static class Application
    {
        static string s_PersistentDataPath = Path.GetFullPath("save");
        // Made on first use, as Unity's always exists.
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(s_PersistentDataPath); return s_PersistentDataPath; }
            set => s_PersistentDataPath = value;
        }
        public static string streamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Always English, whatever the machine's language.
        /// </summary>
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; }
        /// <summary>
        /// Only prints the link; nothing is opened.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("[Error] " + message?.ToString().Replace("\n", "\n[Error] "));
        public static void LogException(Exception exception) => LogError(exception.GetType() + ": " + exception.Message + "\n" + exception.StackTrace);
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait screen of 1080 by 1920 pixels at 440 dpi, whatever the real display.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
        public static float dpi => 440f;
    }

    // Set by EngineHost.Click and Drag; the button-up flag lasts one frame.
    public static class Input
    {
        internal static bool s_ButtonUp;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 is ever reported, and only until the end of the next Step after a Click or
        /// Drag.
        /// </summary>
        public static bool GetMouseButtonUp(int button) => button == 0 && s_ButtonUp;
    }

    public static class Random
    {
        static readonly System.Random s_Random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => s_Random.Next(minInclusive, maxExclusive);
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)s_Random.NextDouble() * (maxInclusive - minInclusive);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
}
