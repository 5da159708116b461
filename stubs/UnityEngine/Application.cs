// Stand-in for Unity's application services: Application, Debug (to standard output), PlayerPrefs
// (in memory), SceneManager (scenes are laid out by the host on sceneLoaded), NavMeshAgent,
// Analytics and the script attributes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum LogType { Error, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>The URLs opened so far (not a Unity member: the browser is the host's).</summary>
        public static readonly List<string> openedURLs = new List<string>();

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
            openedURLs.Add(url);
        }

        public static void Quit()
        {
            // Only sends OnApplicationQuit to live behaviours and returns, so the program keeps
            // running, unlike Unity, where the player then quits.
            foreach (var mb in Engine.behaviours.Where(mb => mb.live).ToList()) mb.Call("OnApplicationQuit");
        }

        public static void LoadLevel(int index) => SceneManager.LoadScene(index);

        internal static void Log(string message, LogType type)
        {
            Console.WriteLine(type == LogType.Log ? message : type + ": " + message);
            logMessageReceived?.Invoke(message, "", type);
        }

        internal static void Reset()
        {
            logMessageReceived = null;
            openedURLs.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Application.Log(message?.ToString(), LogType.Log);
        public static void LogError(object message) => Application.Log(message?.ToString(), LogType.Error);
        public static void LogException(Exception exception) => Application.Log(exception.ToString(), LogType.Exception);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
        /// <summary>
        /// Does nothing: values live only in memory and are lost when the process ends, whereas
        /// Unity writes them to disk.
        /// </summary>
        public static void Save() { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static Scene active;
        static Scene? pending;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        // Scenes have no build list here: a scene loaded by name has build index -1, one loaded by
        // index has no name.
        public static void LoadScene(string sceneName) => pending = new Scene { name = sceneName, buildIndex = -1 };

        public static void LoadScene(int sceneBuildIndex) => pending = new Scene { name = "", buildIndex = sceneBuildIndex };

        // At the end of the frame: every object not kept by DontDestroyOnLoad goes, then the host
        // lays the new scene out on sceneLoaded.
        internal static void LoadPending()
        {
            if (pending == null) return;
            active = pending.Value;
            pending = null;
            Engine.DestroyScene();
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = default;
            pending = null;
            sceneLoaded = null;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination;
        bool hasDestination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
            // Always reports success, whereas Unity returns false when the destination request
            // fails.
            return true;
        }

        // Goes straight to the destination: there is no navigation mesh.
        internal override void Tick()
        {
            if (enabled && hasDestination) transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void FlushEvents() => Debug.Log("Analytics: events flushed (no analytics service here)");
    }
}
