// Stand-in of the Unity engine: game objects, components and the values they hold.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public class Transform
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        // No object here has a parent, so its local position is its position.
        public Vector3 localPosition { get => position; set => position = value; }
    }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform = new Transform();
        public List<Component> components = new List<Component>();

        // A new object belongs to the scene being built or played.
        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found) return found;
            }
            return default;
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity also sends OnDisable or OnEnable to the object's
            // enabled behaviours.
            activeSelf = value;
        }

        public static GameObject Find(string name) => Engine.objects.Find(o => o.activeSelf && o.name == name);
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component copy() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(string methodName)
        {
            Engine.step((System.Collections.IEnumerator)Engine.call(this, methodName));
        }

        public static GameObject Instantiate(GameObject original) => Engine.instantiate(original);
    }

    public class Animator : Component
    {
        Dictionary<string, bool> flags = new Dictionary<string, bool>();

        /// <summary>
        /// Any name is stored here, whereas Unity's Animator sets only the parameters its
        /// controller defines.
        /// </summary>
        public void SetBool(string name, bool value) => flags[name] = value;

        public bool GetBool(string name) => flags.TryGetValue(name, out bool value) && value;

        internal override Component copy()
        {
            Animator clone = (Animator)base.copy();
            clone.flags = new Dictionary<string, bool>(flags);
            return clone;
        }
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
    }

    // A box around the object's position plus offset; Unity keeps these two as Vector2.
    public class Collider2D : Component
    {
        public Vector3 offset;
        public Vector3 size;
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);

        // Includes max, as Unity's float Range does.
        public static float Range(float min, float max) => min + (max - min) * random.Next(0x1000001) / 0x1000000;
    }

    // Kept for the run only.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetString(string key, string value) => values[key] = value;

        public static string GetString(string key) => values.TryGetValue(key, out object value) && value is string text ? text : "";

        public static void SetInt(string key, int value) => values[key] = value;

        public static int GetInt(string key) => values.TryGetValue(key, out object value) && value is int number ? number : 0;

        public static void DeleteKey(string key) => values.Remove(key);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        /// <summary>
        /// The value is stored unclamped here; Unity's Slider clamps it to minValue and maxValue,
        /// which are 0 and 1 by default.
        /// </summary>
        public float value;
    }

    public class Button : Component
    {
        /// <summary>
        /// This is a plain delegate that each assignment replaces, while Unity's onClick is a
        /// UnityEvent whose listeners are added with AddListener.
        /// </summary>
        public System.Action onClick;
    }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.Component
    {
        public string text = "";
    }
}
