// A plain stand-in for the Unity engine: what the scripts call, and a frame loop (Engine). What would
// be seen or heard is written to the console.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public static List<GameObject> objects = new();
    public static List<Action> scenes = new();
    public const float frameSeconds = 0.02f;

    public static void Frame(bool tap = false)
    {
        Input.tap = tap;
        Time.deltaTime = frameSeconds * Time.timeScale;
        Time.time += Time.deltaTime;
        foreach (var g in objects.ToArray())
            foreach (var c in g.components.ToArray())
                if (objects.Contains(g) && g.activeInHierarchy && c is Behaviour { enabled: true } b)
                    b.Frame();
        Input.tap = false;
    }
}

public class Object
{
    public string name;

    /// <summary>
    /// Removal happens at once, unlike Unity, which destroys the object at the end of the frame.
    /// </summary>
    public static void Destroy(Object o)
    {
        if (o is Component c) c.gameObject.components.Remove(c);
        else if (o is GameObject g && Engine.objects.Remove(g))
            foreach (var child in g.transform.children) Destroy(child.gameObject);
    }

    public static void DontDestroyOnLoad(Object o) => ((GameObject)o).kept = true;

    // The copy runs; fields that pointed into the original point into the copy.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var map = new Dictionary<Object, Object>();
        var copy = Copy(original, map);
        foreach (var c in map.Values.OfType<MonoBehaviour>())
            foreach (var f in c.GetType().GetFields())
                if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
        copy.transform.position = position;
        copy.transform.eulerAngles = rotation.eulerAngles;
        return copy;
    }

    static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
    {
        var g = new GameObject(original.name);
        g.transform.position = original.transform.position;
        map[original] = g;
        map[original.transform] = g.transform;
        foreach (var c in original.components)
        {
            var copy = (Component)c.MemberwiseClone();
            copy.gameObject = g;
            g.components.Add(copy);
            map[c] = copy;
        }
        foreach (var child in original.transform.children) Copy(child.gameObject, map).transform.SetParent(g.transform);
        return g;
    }
}

public class GameObject : Object
{
    public Transform transform;
    public readonly List<Component> components = new();
    public bool activeSelf = true;
    internal bool kept;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        Engine.objects.Add(this);
    }

    public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        if (c is Transform t) transform = t; else components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public static GameObject Find(string name) => Engine.objects.Find(o => o.activeInHierarchy && o.name == name);

    public void SendMessage(string method) => components.OfType<MonoBehaviour>().ToList().ForEach(c => c.Call(method));
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    // Null stands for the collision or collider that the method may take.
    internal void Call(string method)
    {
        var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        m?.Invoke(this, new object[m.GetParameters().Length]);
    }
}

public class Transform : Component
{
    public Vector3 position, eulerAngles;
    internal readonly List<Transform> children = new();

    public Transform parent { get; private set; }

    public void SetParent(Transform p) => (parent = p).children.Add(this);

    public Transform GetChild(int index) => children[index];

    public void Translate(Vector3 translation) => position += translation;
}

public class RectTransform : Transform { }

public class Behaviour : Component
{
    public bool enabled = true;

    internal virtual void Frame() { }
}

public class MonoBehaviour : Behaviour
{
    bool started;
    List<(string method, float at, float rate)> invokes; // made at the first Invoke: copies don't share it

    internal override void Frame()
    {
        if (!started) Call("Start");
        started = true;
        Call("Update");
        foreach (var invoke in invokes?.ToArray() ?? [])
            if (invoke.at <= Time.time && invokes.Remove(invoke))
            {
                if (invoke.rate > 0) invokes.Add((invoke.method, invoke.at + invoke.rate, invoke.rate));
                Call(invoke.method);
            }
    }

    public void Invoke(string method, float delay) => InvokeRepeating(method, delay, 0);

    public void InvokeRepeating(string method, float delay, float rate) => (invokes ??= new()).Add((method, Time.time + delay, rate));

    public void CancelInvoke(string method) => invokes?.RemoveAll(invoke => invoke.method == method);
}

public class Camera : Behaviour
{
    /// <summary>
    /// The first active object with a Camera is taken, and First throws when there is none, unlike
    /// Unity, which looks for the MainCamera tag and gives null.
    /// </summary>
    public static Camera main => Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).First(c => c != null);
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool isKinematic;
}

public class Collider : Component { }

public class Collision { }

public class AudioClip : Object
{
    public float length;
}

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public float time;
    float playingUntil;

    public bool isPlaying => Time.time < playingUntil;

    public void PlayOneShot(AudioClip sound, float volume = 1)
    {
        playingUntil = Time.time + sound.length;
        Console.WriteLine($"{gameObject.name} plays {sound.name} at {volume}");
    }

    /// <summary>
    /// Stop only prints the clip's name and leaves isPlaying as it was, unlike Unity, where
    /// playback ends.
    /// </summary>
    public void Stop() => Console.WriteLine($"{gameObject.name} stops {clip.name}");
}

public record struct AnimatorStateInfo(float normalizedTime);

public class Animator : Behaviour
{
    public float speed = 1;
    public string speedParameter; // the float that the controller names as speed multiplier
    float normalizedTime, multiplier;

    public void Play(string state, int layer = 0, float normalizedTime = 0)
    {
        this.normalizedTime = normalizedTime;
        Console.WriteLine($"{gameObject.name} plays {state} from {normalizedTime}");
    }

    public void SetFloat(string parameter, float value)
    {
        if (parameter == speedParameter) multiplier = value;
    }

    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new(normalizedTime);

    internal override void Frame() => normalizedTime = Math.Clamp(normalizedTime + Time.deltaTime * speed * (speedParameter == null ? 1 : multiplier), 0, 1);
}

public static class Time
{
    public static float deltaTime, time, timeScale = 1;
}

public static class Input
{
    internal static bool tap;

    /// <summary>
    /// Only button 0 can ever report a press, and only in a tap frame, unlike Unity, which reads
    /// every mouse button.
    /// </summary>
    public static bool GetMouseButtonDown(int button) => tap && button == 0;
}

public static class Physics
{
    public static Vector3 gravity;
}

public static class PlayerPrefs
{
    /// <summary>
    /// Values live in memory for one run only, unlike Unity's PlayerPrefs, which are saved between
    /// sessions.
    /// </summary>
    static readonly Dictionary<string, int> ints = new();

    public static int GetInt(string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);

    public static void SetInt(string key, int value) => ints[key] = value;
}

public static class Random
{
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);

    public static Vector2 insideUnitCircle
    {
        get
        {
            var (sin, cos) = MathF.SinCos(Range(0, 2 * MathF.PI));
            return new Vector2(cos, sin) * MathF.Sqrt(Range(0, 1));
        }
    }
}

public static class Mathf
{
    public static float InverseLerp(float a, float b, float value) => Math.Clamp((value - a) / (b - a), 0, 1);
}

public record struct Vector2(float x, float y)
{
    public static Vector2 right => new(1, 0);
    public static Vector2 up => new(0, 1);
    public static Vector2 operator *(Vector2 v, float f) => new(v.x * f, v.y * f);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 right => new(1, 0, 0);
    public static Vector3 down => new(0, -1, 0);
    public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
}

// Held as Euler angles: the scripts turn about one axis at a time.
public record struct Quaternion(Vector3 eulerAngles)
{
    public static Quaternion identity => default;
    public static Quaternion AngleAxis(float angle, Vector3 axis) => new(axis * angle);
}
