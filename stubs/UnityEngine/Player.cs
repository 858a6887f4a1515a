// A stand-in for the Unity player: the registered scenes, the loaded scene's objects and the frame loop.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        private static readonly Dictionary<string, Func<List<GameObject>>> scenes = new Dictionary<string, Func<List<GameObject>>>();
        // The root objects of the loaded scene.
        public static List<GameObject> objects = new List<GameObject>();
        internal static string next;

        // For the host: the scene's objects are built anew each time it loads.
        public static void Register(string sceneName, Func<List<GameObject>> build)
        {
            scenes[sceneName] = build;
        }

        public static void Load(string sceneName)
        {
            objects = scenes[sceneName]();
        }

        // One frame as Unity runs it: Start once for each new behaviour, then one FixedUpdate step while time
        // runs, then Update, then OnGUI.
        public static void Frame()
        {
            GUI.BeginFrame();
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in objects)
            {
                Collect(gameObject.transform, behaviours);
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            if (Time.timeScale > 0)
            {
                behaviours.ForEach(behaviour => Call(behaviour, "FixedUpdate"));
            }
            behaviours.ForEach(behaviour => Call(behaviour, "Update"));
            behaviours.ForEach(behaviour => Call(behaviour, "OnGUI"));
            GUI.EndFrame();
            if (next != null)
            {
                Load(next);
                next = null;
            }
        }

        private static void Collect(Transform transform, List<MonoBehaviour> behaviours)
        {
            foreach (Component component in transform.gameObject.components)
            {
                if (component is MonoBehaviour behaviour)
                {
                    behaviours.Add(behaviour);
                }
            }
            foreach (Transform child in transform.children)
            {
                Collect(child, behaviours);
            }
        }

        // The scripts declare these methods private, so they are found by name.
        private static void Call(MonoBehaviour behaviour, string method)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                info?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }
    }
}
