// Stand-in for the Unity engine, which can't be had outside Unity: only the members that src/ calls.
// Application plays the Unity editor by default; a caller may set it to play a phone or a player build.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsEditor,
        OSXEditor,
        WindowsPlayer,
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        /// <summary>
        /// Settable here, unlike Unity, where platform is read-only.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;
        public static string dataPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "Assets");
        public static string persistentDataPath { get; set; } = Directory.GetCurrentDirectory();
    }

    public static class Debug
    {
        public static void Log(string msg)
        {
            Console.Out.WriteLine(msg);
        }

        public static void LogWarning(string msg)
        {
            Console.Error.WriteLine(msg);
        }

        public static void LogError(string msg)
        {
            Console.Error.WriteLine(msg);
        }
    }
}
