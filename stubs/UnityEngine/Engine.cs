// A stand-in for the Unity engine: stored preferences, input, time, the data folder, the log and scene loading.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Kept in memory for the life of the program; a key that was never set reads as 0.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public static void SetFloat(string key, float value)
        {
            floats[key] = value;
        }

        public static float GetFloat(string key)
        {
            float value;
            return floats.TryGetValue(key, out value) ? value : 0;
        }
    }

    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        // For the host: the axis keeps this value, as a held key does, until it is set again.
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0;
        }
    }

    public static class Time
    {
        public static float timeScale = 1.0f;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Application
    {
        // Set by the host to the folder that stands for the project's Assets folder.
        public static string dataPath;
    }

    public static class Debug
    {
        // Unity's log goes to standard error.
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene the host registered under this name replaces the current one at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            Player.next = sceneName;
        }
    }
}

namespace UnityEngine.UI
{
    // Calculator.cs says `using UnityEngine.UI;` but uses nothing from it; this empty type only lets
    // the namespace exist.
    public static class Placeholder
    {
    }
}
