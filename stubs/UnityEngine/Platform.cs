// Stand-in for the Unity engine's platform classes: Time, Debug, PlayerPrefs (in memory), Input, Screen,
// Application and the Android bridge, which prints the Java calls that nothing here can answer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// PlayerPrefs values are kept only in this dictionary for the run, unlike Unity, which
        /// saves them to disk between sessions.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string ? (string)v : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public enum KeyCode { None, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9 }

    public static class Input
    {
        /// <summary>True while the host holds the key.</summary>
        public static bool GetKey(KeyCode key) { return Engine.Held.Contains(key); }
    }

    public enum ScreenOrientation { Portrait, LandscapeLeft, LandscapeRight }

    public static class Screen
    {
        public static ScreenOrientation orientation;
        public static bool lockCursor;
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        /// <summary>
        /// Always reports LinuxPlayer in this stub, unlike Unity, which reports the platform it is
        /// running on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public static class AndroidJNIHelper
    {
        public static bool debug;
    }

    public class AndroidJavaClass : IDisposable
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }

        public void CallStatic(string methodName, params object[] args) { Print(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args)
        {
            Print(methodName, args);
            // No Java code runs here, so every typed call returns default(T), where Unity returns
            // the Java method's result.
            return default(T);
        }
        void Print(string methodName, object[] args)
        {
            Debug.Log("Java call " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
        public void Dispose() { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}
