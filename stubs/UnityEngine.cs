// Заглушка: простая замена движка Unity
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// By default, Unity's SendMessage logs an error when no component has the method; this
        /// stub calls only the components that do and stays silent otherwise.
        /// </summary>
        public void SendMessage(string methodName, object value) => components.ToList().ForEach(component => Engine.Call(component, methodName, value));
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
    }

    public class Transform : Component { public Vector3 position; }
    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
    }

    public class WaitForSeconds
    {
        internal float until;
        public WaitForSeconds(float seconds) => until = Time.time + seconds;
    }

    public static class Engine
    {
        static readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        public static void RunFrame(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            var behaviours = GameObject.scene.SelectMany(gameObject => gameObject.components).OfType<MonoBehaviour>().Where(behaviour => behaviour.enabled).ToList();
            foreach (var behaviour in behaviours)
                if (!behaviour.started) { behaviour.started = true; Call(behaviour, "Start"); }
            foreach (var behaviour in behaviours)
                Call(behaviour, "Update");
            foreach (var routine in coroutines.ToArray())
                if (!(routine.Current is WaitForSeconds wait) || Time.time >= wait.until) { coroutines.Remove(routine); Resume(routine); }
            Input.click = false;
        }

        public static void Clear()
        {
            GameObject.scene.Clear();
            coroutines.Clear();
            Input.horizontal = Input.vertical = 0f;
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add(routine);
        }

        internal static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
        }
    }

    public static class Time { public static float time, deltaTime; }

    public static class Input
    {
        public static bool click;
        public static float horizontal, vertical;
        public static bool GetMouseButtonDown(int button) => button == 0 && click;
        public static float GetAxisRaw(string axisName) => axisName == "Horizontal" ? horizontal : vertical;
    }

    /// <summary>
    /// Debug.Log here writes to Console, so its output can be captured with Console.SetOut; Unity
    /// writes to its own log.
    /// </summary>
    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class AnimationClip : Object { }
    /// <summary>
    /// This Collider2D runs no physics, so trigger messages come only from explicit SendMessage
    /// calls, whereas Unity raises them from overlaps.
    /// </summary>
    public class Collider2D : Behaviour { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color { r = 1f, g = 1f, b = 1f, a = 1f };
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.GetValueOrDefault(name);
        /// <summary>
        /// A trigger here stays at 1 indefinitely, whereas Unity resets a trigger when a transition
        /// consumes it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = 1f;
        public bool GetBool(string name) => GetFloat(name) != 0f;
    }

    public struct Color { public float r, g, b, a; }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) => (this.x, this.y) = (x, y);
        public static Vector2 zero => default;
        public float magnitude => MathF.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude > 0f ? new Vector2(x / magnitude, y / magnitude) : zero;

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Vector2Int { public int x, y; }
    public struct LayerMask { }
    public class SerializeField : Attribute { }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; }
}
