// Stand-in for the Unity engine: only the members that the scripts call, and the few that the
// start (Home.cs) needs to build the scene and run its frames. Not the real engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Only GameObjects are copied here: a clone enters the scene as "<name>(Clone)".
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)(Object)new GameObject(original.name + "(Clone)");
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        List<Component> Components = new List<Component>();

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            transform.SetParent(parent == null ? null : parent.transform, false);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            Components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.Behaviours.Add(behaviour);
                Engine.Call(behaviour, "Awake");
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in Components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        // Walks the scene by names from a root object, such as "UI/Bag/FoodA".
        public static GameObject Find(string path)
        {
            List<Transform> level = Engine.Roots;
            Transform found = null;
            foreach (string part in path.Split('/'))
            {
                found = level.Find(t => t.gameObject.name == part);
                if (found == null)
                {
                    return null;
                }
                level = found.Children;
            }
            return found.gameObject;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector2 localPosition;
        public Transform parent;
        public List<Transform> Children = new List<Transform>();

        // A null parent makes the object a root of the scene.
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            (parent == null ? Engine.Roots : parent.Children).Remove(this);
            parent = newParent;
            (parent == null ? Engine.Roots : parent.Children).Add(this);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool Started;
    }

    // The engine's part: the scene's roots and its frames.
    public static class Engine
    {
        public static List<Transform> Roots = new List<Transform>();
        internal static List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();

        public static void Clear()
        {
            Roots.Clear();
            Behaviours.Clear();
        }

        // Start once before a behaviour's first Update, then Update each frame.
        public static void Frame()
        {
            foreach (MonoBehaviour behaviour in Behaviours.ToArray())
            {
                if (!behaviour.Started)
                {
                    behaviour.Started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours.ToArray())
            {
                Call(behaviour, "Update");
            }
        }

        internal static void Call(MonoBehaviour behaviour, string method)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                info.Invoke(behaviour, null);
            }
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ")";
        }
    }

    public class Sprite : Object
    {
    }

    public static class Random
    {
        static System.Random Generator = new System.Random();

        // The maximum is excluded; min is returned when max <= min.
        public static int Range(int min, int max)
        {
            return max <= min ? min : Generator.Next(min, max);
        }
    }

    public static class Resources
    {
        // Loads Resources/<path>.prefab beside the program as a new blank object outside the scene.
        public static Object Load(string path)
        {
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab")))
            {
                return null;
            }
            GameObject prefab = new GameObject(Path.GetFileName(path));
            Engine.Roots.Remove(prefab.transform);
            return prefab;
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
        // Reachable while the machine has a network interface up; tests may set it.
        public static NetworkReachability internetReachability = NetworkInterface.GetIsNetworkAvailable()
            ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public Action onClick;
    }
}

// Named only in the scripts' using lines.
namespace UnityEngine.SceneManagement { }
namespace UnityEngine.Networking { }
namespace UnityEngine.Advertisements { }
namespace UnityEngine.Audio { }
namespace DG.Tweening { }
