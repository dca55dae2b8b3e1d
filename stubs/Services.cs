// Stand-in for Unity's Input (set by the host for one frame), Debug, Application (no browser here:
// an opened address is printed), JsonUtility and the serialization attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new();
        private static bool mouseDown;

        public static Vector3 mousePosition; // in world units

        public static bool anyKeyDown => keysDown.Count > 0 || mouseDown;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        /// <summary>
        /// Only button 0 can read as pressed here, while Unity reports each mouse button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        public static void PressKey(KeyCode key) => keysDown.Add(key);
        public static void PressMouseButton() => mouseDown = true;

        internal static void EndFrame()
        {
            keysDown.Clear();
            mouseDown = false;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("log: " + message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }

    public static class Application
    {
        /// <summary>
        /// Taken from PERSISTENT_DATA_PATH or the working folder here, while Unity gives a fixed
        /// folder per application.
        /// </summary>
        public static string persistentDataPath => Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Directory.GetCurrentDirectory();

        public static void OpenURL(string url) => Console.WriteLine("browser opens " + url);
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public class FormerlySerializedAs : Attribute
    {
        public FormerlySerializedAs(string oldName)
        {
        }
    }
}
