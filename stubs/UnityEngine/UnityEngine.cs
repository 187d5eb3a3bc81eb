// A plain stand-in for the Unity engine, not Unity itself: only what src/Assets calls,
// and in Engine the little engine work that example/ needs to start and play the game.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static void LoadScene()
        {
            scene.Clear();
            started.Clear();
        }

        public static void KeyDown(KeyCode key)
        {
            keysDown.Add(key);
        }

        public static void Frame()
        {
            MonoBehaviour[] toStart;
            while ((toStart = Behaviours().Where(b => !started.Contains(b)).ToArray()).Length > 0)
            {
                foreach (MonoBehaviour behaviour in toStart)
                {
                    started.Add(behaviour);
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours().ToArray())
                Call(behaviour, "Update");
            keysDown.Clear();
        }

        internal static bool IsDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return scene.SelectMany(o => o.components).OfType<MonoBehaviour>();
        }

        static void Call(MonoBehaviour behaviour, string method)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
        }
    }

    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject copy = new GameObject(original.name);
            copy.tag = original.tag;
            foreach (Component component in original.components)
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in original.transform.children)
                Instantiate(child.gameObject, position, rotation, copy.transform);
            copy.transform.SetParent(parent);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            return found;
        }

        /// <summary>
        /// A tag that matches no object gives null here as in Unity, but a tag that was never
        /// defined also gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.scene.Find(o => o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parent;

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent)
        {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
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

        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public override bool Equals(object other) => other is Vector2 v && v == this;
        public override int GetHashCode() => HashCode.Combine(x, y);
    }

    public struct Vector3
    {
        /// <summary>
        /// The arguments are dropped in this stub, unlike Unity, which stores them in x, y and z.
        /// </summary>
        public Vector3(float x, float y, float z)
        {
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;

        /// <summary>
        /// There is no alpha in this stub, unlike Unity, whose three-argument constructor sets
        /// alpha to 1.
        /// </summary>
        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1080 in this stub, unlike Unity, which gives the current screen height in
        /// pixels.
        /// </summary>
        public static int height => 1080;
    }

    public enum KeyCode
    {
        C,
        M,
        N
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.IsDown(key);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; } = "";
    }

    public class Image : Component
    {
        public Color color { get; set; }
    }
}
