// Stand-in for the Unity engine, which can't run here: what src/ calls, and the host's hooks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    public static T FindObjectOfType<T>() where T : Object =>
        SceneManager.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();

    /// <summary>
    /// Copies each component with MemberwiseClone and ignores rotation, so the copy's fields still
    /// point where the original's did; Unity's Instantiate applies the rotation and remaps
    /// references inside the clone to the copy.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
        copy.transform.position = position;
        foreach (var c in original.components) copy.Add((Component)c.MemberwiseClone());
        SceneManager.objects.Add(copy);
        return copy;
    }
}

public class GameObject : Object
{
    public string name, tag;
    public int layer;
    public bool activeSelf = true;
    public List<Component> components = new();
    public Transform transform;
    public GameObject(string name) { this.name = name; transform = new Transform { gameObject = this }; }
    public T Add<T>(T c) where T : Component { c.gameObject = this; components.Add(c); return c; }
    public void SetActive(bool value) => activeSelf = value;
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
}

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour
{
    internal bool started;
    public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
}

public class Transform : Component
{
    public Vector3 position, lookingAt;
    /// <summary>
    /// Only records the target's position, where Unity's LookAt rotates the transform to face the
    /// target.
    /// </summary>
    public void LookAt(Transform target) => lookingAt = target.position;
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    /// <summary>
    /// Does not clamp t, unlike Unity's Vector3.Lerp, which clamps it to 0..1.
    /// </summary>
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b + a * -1) * t;
    internal float this[int i]
    {
        get => i == 0 ? x : i == 1 ? y : z;
        set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
    }
    public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
}

public struct Quaternion { public static Quaternion identity; }

public enum ForceMode { Force, Impulse, VelocityChange }

public class Rigidbody : Component
{
    public bool useGravity = true;
    public float drag;
    public Vector3 velocity;
    internal List<Collider> touching = new();
    public Vector3 position => transform.position;
    public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
    /// <summary>
    /// There is no mass: Force and Impulse act as on a mass of 1, where Unity divides them by the
    /// body's mass.
    /// </summary>
    public void AddForce(Vector3 force, ForceMode mode) => velocity += force * (mode == ForceMode.Force ? Time.deltaTime : 1);
}

// An axis-aligned box of the given size, centred on its object.
public class Collider : Component
{
    public Vector3 size = new(1, 1, 1);
    public bool isTrigger;
    public Bounds bounds => new() { center = transform.position, extents = size * 0.5f };
}

public struct Bounds { public Vector3 center, extents; }

public class Collision { public Collider collider; }

public struct LayerMask
{
    public int value;
    public static implicit operator LayerMask(int value) => new() { value = value };
}

public static class Physics
{
    static List<Collider> Boxes() => SceneManager.objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Collider>()).ToList();

    static bool Overlaps(Bounds a, Bounds b) => Enumerable.Range(0, 3).All(i => Math.Abs(a.center[i] - b.center[i]) < a.extents[i] + b.extents[i]);

    /// <summary>
    /// Ignores orientation, which Unity uses to rotate the box.
    /// </summary>
    public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, LayerMask layerMask) =>
        Boxes().Any(c => (layerMask.value >> c.gameObject.layer & 1) == 1 && Overlaps(c.bounds, new() { center = center, extents = halfExtents }));

    // Moves each body an axis at a time, taking back a move into a solid box; sends the enter
    // messages for boxes it touches now and not the step before.
    internal static void Step()
    {
        var boxes = Boxes();
        foreach (var body in boxes.SelectMany(c => c.gameObject.components.OfType<Rigidbody>()))
        {
            var self = boxes.First(c => c.gameObject == body.gameObject);
            var v = body.velocity;
            if (body.useGravity) v.y -= 9.81f * Time.deltaTime;
            v *= 1 - body.drag * Time.deltaTime;
            var touching = new List<Collider>();
            for (int axis = 0; axis < 3; axis++)
            {
                var before = body.transform.position;
                body.transform.position[axis] += v[axis] * Time.deltaTime;
                var hit = boxes.Where(c => c != self && !c.isTrigger && Overlaps(c.bounds, self.bounds)).ToList();
                if (v[axis] == 0 || hit.Count == 0) continue;
                body.transform.position = before;
                v[axis] = 0;
                touching.AddRange(hit);
            }
            body.velocity = v;
            touching.AddRange(boxes.Where(c => c != self && c.isTrigger && Overlaps(c.bounds, self.bounds)));
            foreach (var c in touching.Distinct().Except(body.touching).ToList())
                foreach (var (to, other) in new[] { (self, c), (c, self) })
                    foreach (var s in Engine.Scripts(to.gameObject))
                        Engine.Send(s, c.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter", c.isTrigger ? other : new Collision { collider = other });
            body.touching = touching;
        }
    }
}

public class Animator : Behaviour
{
    public Dictionary<string, bool> bools = new();
    public string state;
    public void SetBool(string name, bool value) => bools[name] = value;
    public void Play(string stateName) => state = stateName;
}

public class AudioSource : Behaviour { }
public class Canvas : Behaviour { }

public static class Input
{
    public static HashSet<string> keys = new();
    internal static HashSet<string> last = new();
    public static bool GetKey(string name) => keys.Contains(name);
    public static bool GetKeyDown(string name) => keys.Contains(name) && !last.Contains(name);
}

/// <summary>
/// A fixed 0.02 on every call; Unity's deltaTime follows real frame time outside FixedUpdate.
/// </summary>
public static class Time { public static float deltaTime => 0.02f; }
public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }

public static class PlayerPrefs
{
    /// <summary>
    /// Held in memory for the process only, whereas Unity's PlayerPrefs persist between runs.
    /// </summary>
    static readonly Dictionary<string, int> ints = new();
    public static int GetInt(string key) => ints.GetValueOrDefault(key);
    public static void SetInt(string key, int value) => ints[key] = value;
}

/// <summary>
/// Quit only sets a flag that the host loop reads; Unity's ends the running player.
/// </summary>
public static class Application { public static bool quitting; public static void Quit() => quitting = true; }
public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public static class Engine
{
    internal static double time;
    internal static List<(MonoBehaviour script, string method, double due)> invokes = new();

    internal static IEnumerable<MonoBehaviour> Scripts(GameObject o) => o.components.OfType<MonoBehaviour>().Where(s => s.enabled && o.activeSelf);
    static List<MonoBehaviour> Scripts() => SceneManager.objects.SelectMany(Scripts).ToList();

    internal static void Send(MonoBehaviour script, string message, object argument = null)
    {
        var method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { argument });
    }

    // One frame: Start where not yet called, FixedUpdate, the physics step, Update, due Invokes.
    public static void Frame()
    {
        foreach (var s in Scripts().Where(s => !s.started)) { s.started = true; Send(s, "Start"); }
        foreach (var s in Scripts()) Send(s, "FixedUpdate");
        Physics.Step();
        foreach (var s in Scripts()) Send(s, "Update");
        time += Time.deltaTime;
        foreach (var i in invokes.Where(i => i.due <= time + 1e-6).ToList())
            if (invokes.Remove(i) && Scripts().Contains(i.script)) Send(i.script, i.method);
        Input.last = Input.keys;
    }
}
