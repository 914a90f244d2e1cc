// Stand-in for UnityEngine (Application, Screen, Debug, Resources, Shader) and UnityEngine.SceneManagement.SceneManager.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static void Quit() => StubEngine.Quit();
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    /// <summary>Writes to stderr only when the environment variable UNITY_STUB_LOG is 1.</summary>
    public static class Debug
    {
        static readonly bool on = Environment.GetEnvironmentVariable("UNITY_STUB_LOG") == "1";

        static void Write(string kind, object message)
        {
            if (on) Console.Error.WriteLine(kind + message);
        }

        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogException(Exception exception) => Write("Exception: ", exception);
    }

    public static class Resources
    {
        /// <summary>Art is not here: a blank asset named after the path's last part (null for prefabs and components).</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject) || typeof(Component).IsAssignableFrom(typeof(T)) || typeof(T).IsAbstract) return null;
            var o = (T)Activator.CreateInstance(typeof(T), true);
            o.name = path.Substring(path.LastIndexOf('/') + 1);
            return o;
        }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            lock (ids)
            {
                if (!ids.TryGetValue(name, out var id)) ids[name] = id = ids.Count + 1;
                return id;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Destroys every root but the DontDestroyOnLoad ones and builds the scene the host registered (at the end of the frame when called in one).</summary>
        public static void LoadScene(string sceneName) => StubEngine.LoadScene(sceneName);
    }
}
