// A stand-in for the Unity engine: the host's side of it. It keeps the build list of scenes and
// runs frames: it sends the scripts their messages, steps the physics and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine;

public static class Engine
{
    public const string prefsFile = "PlayerPrefs.txt";
    public static readonly List<(string name, Action build)> scenes = new();
    public static readonly HashSet<KeyCode> keys = new();
    public static bool quit;
    internal static readonly List<GameObject> objects = new();
    internal static int scene;
    static int frame;
    static int? pending;
    static float now;
    static double steps;
    static readonly List<(MonoBehaviour owner, IEnumerator routine, float due, int frame)> timers = new();
    static readonly List<(Object obj, float due)> destroys = new();
    static HashSet<(GameObject, GameObject)> contacts = new();
    static HashSet<(Collider2D, Collider2D)> inside = new();

    public static List<GameObject> Active() => objects.Where(g => g.activeInHierarchy).ToList();

    // Keeps a prefab out of the scene.
    public static GameObject Prefab(GameObject g)
    {
        objects.Remove(g);
        return g;
    }

    public static void Parent(GameObject child, GameObject parent)
    {
        child.transform.parent = parent.transform;
        parent.transform.children.Add(child.transform);
    }

    public static void Click(Button button)
    {
        if (button.interactable)
        {
            button.onClick.calls?.Invoke();
        }
    }

    // Unloads the scene that runs, builds the scene at index and wakes its objects.
    public static void Load(int index)
    {
        foreach (var g in objects.ToList())
        {
            // Objects are removed without any OnDestroy or OnDisable message, which Unity sends
            // when a scene unloads.
            Kill(g);
        }
        timers.Clear();
        destroys.Clear();
        contacts.Clear();
        inside.Clear();
        scene = index;
        scenes[index].build();
        foreach (var g in objects.ToList())
        {
            Wake(g);
        }
    }

    // One frame of 1/60 s.
    public static void Frame()
    {
        frame++;
        float dt = Time.timeScale / 60;
        Time.deltaTime = dt;
        foreach (var b in Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
        {
            if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
            {
                b.started = true;
                Call(b, "Start");
            }
        }
        // Fixed steps of 0.02 s of scaled time; the margin absorbs rounding.
        for (steps += dt; steps > 0.02 - 1e-6; steps -= 0.02)
        {
            Time.deltaTime = Time.fixedDeltaTime;
            Broadcast("FixedUpdate");
            Step();
        }
        Time.deltaTime = dt;
        Broadcast("Update");
        now += dt;
        foreach (var t in timers.Where(t => Time.timeScale > 0 && t.due <= now + 1e-4f && t.frame < frame).ToList())
        {
            timers.Remove(t);
            if (!t.owner.destroyed)
            {
                Resume(t.owner, t.routine);
            }
        }
        var camera = Camera.main;
        foreach (var g in Active())
        {
            var r = g.GetComponent<Renderer>();
            // Visibility is judged from the object's position alone, where Unity uses the
            // renderer's bounds.
            if (camera && r && r.enabled && r.visible != camera.Sees(g.transform.position))
            {
                r.visible = !r.visible;
                Send(g, r.visible ? "OnBecameVisible" : "OnBecameInvisible");
            }
        }
        foreach (var d in destroys.Where(d => d.due <= now + 1e-4f).ToList())
        {
            destroys.Remove(d);
            Kill(d.obj);
        }
        if (pending is int next)
        {
            pending = null;
            Load(next);
        }
    }

    internal static void Ask(int index, object label)
    {
        if (index < 0 || index >= scenes.Count)
        {
            Debug.Log($"Error: scene '{label}' couldn't be loaded: it is not in the build list.");
        }
        else
        {
            pending = index;
        }
    }

    internal static void Destroy(Object obj, float t) => destroys.Add((obj, now + t));

    // Invoke and InvokeRepeating run as coroutines that call the method by name.
    internal static IEnumerator Later(MonoBehaviour owner, string method, float time, float repeat)
    {
        for (var wait = new WaitForSeconds(time); ; wait = new WaitForSeconds(repeat))
        {
            yield return wait;
            Call(owner, method);
            if (repeat <= 0)
            {
                yield break;
            }
        }
    }

    // Runs a coroutine to its next yield.
    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            timers.Add((owner, routine, now + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
        }
    }

    internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
    {
        var g = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
        g.transform.localScale = original.transform.localScale;
        g.transform.position = position;
        g.transform.rotation = rotation;
        // Only the object's own components are copied, field by field. Children are left out and
        // references to the original stay as they are, where Unity's Instantiate copies the
        // hierarchy and remaps them.
        g.components.AddRange(original.components.Select(c => c.Clone(g)));
        Wake(g);
        return g;
    }

    // Awake, once, for each behaviour of an object that is active in the scene, and its children.
    internal static void Wake(GameObject g)
    {
        if (!g.activeInHierarchy || !objects.Contains(g))
        {
            return;
        }
        foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
        {
            b.awoken = true;
            // Awake is the only waking message; OnEnable, which Unity sends right after it, is
            // never sent.
            Call(b, "Awake");
        }
        foreach (var child in g.transform.children.ToList())
        {
            Wake(child.gameObject);
        }
    }

    static void Kill(Object o)
    {
        o.destroyed = true;
        if (o is Component c)
        {
            c.gameObject.components.Remove(c);
        }
        else if (o is GameObject g)
        {
            foreach (var child in g.transform.children.ToList())
            {
                Kill(child.gameObject);
            }
            g.components.ForEach(k => k.destroyed = true);
            g.transform.parent?.children.Remove(g.transform);
            objects.Remove(g);
        }
    }

    static void Broadcast(string message)
    {
        foreach (var g in Active())
        {
            Send(g, message);
        }
    }

    static void Send(GameObject g, string message, object arg = null)
    {
        foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
        {
            if (b.enabled && !b.destroyed && g.activeInHierarchy)
            {
                Call(b, message, arg);
            }
        }
    }

    // Messages are found by name, private ones too.
    static void Call(MonoBehaviour b, string message, object arg = null)
    {
        var m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        try
        {
            m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
        }
        catch (TargetInvocationException e)
        {
            // A script's exception is logged and the frame goes on.
            Debug.Log(e.InnerException);
        }
    }

    internal static List<Collider2D> Colliders() => Active().SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

    // Gravity, then each body moves by its velocity, one axis at a time; then the messages.
    static void Step()
    {
        var colliders = Colliders();
        var touching = new HashSet<(GameObject, GameObject)>();
        foreach (var body in Active().Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r != null))
        {
            if (!body.isKinematic)
            {
                body.velocity += Physics2D.gravity * (body.gravityScale * Time.fixedDeltaTime);
            }
            if (Move(body, new Vector3(body.velocity.x * Time.fixedDeltaTime, 0, 0), colliders, touching))
            {
                body.velocity.x = 0;
            }
            if (Move(body, new Vector3(0, body.velocity.y * Time.fixedDeltaTime, 0), colliders, touching))
            {
                body.velocity.y = 0;
            }
        }
        // Only enter and stay messages exist here: OnCollisionStay2D and the exit messages Unity
        // sends when contact ends are never sent.
        foreach (var (a, b) in touching.Except(contacts).ToList())
        {
            Send(a, "OnCollisionEnter2D", new Collision2D { gameObject = b });
        }
        contacts = touching;
        var overlaps = new HashSet<(Collider2D, Collider2D)>();
        foreach (var a in colliders)
        {
            foreach (var b in colliders)
            {
                if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && (a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>()) && a.Overlaps(b.Center, b.Size))
                {
                    overlaps.Add((a, b));
                }
            }
        }
        foreach (var (a, b) in overlaps)
        {
            if (b.gameObject.activeInHierarchy)
            {
                Send(a.gameObject, inside.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D", b);
            }
        }
        inside = overlaps;
    }

    // A non-kinematic body that would enter another object's solid collider stays and touches it.
    static bool Move(Rigidbody2D body, Vector3 delta, List<Collider2D> colliders, HashSet<(GameObject, GameObject)> touching)
    {
        var from = body.transform.position;
        body.transform.position = from + delta;
        if (body.isKinematic)
        {
            return false;
        }
        var own = colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger).ToList();
        var hits = colliders.Where(c => c.gameObject != body.gameObject && !c.isTrigger && own.Any(o => o.Overlaps(c.Center, c.Size))).ToList();
        foreach (var c in hits)
        {
            touching.Add((body.gameObject, c.gameObject));
            touching.Add((c.gameObject, body.gameObject));
        }
        if (hits.Count > 0)
        {
            // The whole move along this axis is undone, so a body stops up to one step short of
            // what it hits instead of against it as in Unity.
            body.transform.position = from;
        }
        return hits.Count > 0;
    }
}
