// A stand-in for the Unity engine: objects, components and transforms.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    // A destroyed object compares equal to null and converts to false.
    public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => o != null;

    // The delay counts scaled time; a GameObject goes with its children.
    public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Engine.Copy(original, position, rotation);
    public static T FindObjectOfType<T>() where T : Object => Engine.Active().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    public string tag = "Untagged";
    public int layer;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        Engine.objects.Add(this);
    }

    public Transform transform { get; private set; }
    public bool activeSelf { get; private set; } = true;
    internal bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    // A RectTransform takes the place of the plain transform.
    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        if (c is Transform t)
        {
            transform = t;
        }
        else
        {
            components.Add(c);
        }
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public bool CompareTag(string tag) => this.tag == tag;

    /// <summary>
    /// Turning on sends only Awake to behaviours not yet awoken, and turning off sends nothing,
    /// where Unity also sends OnEnable and OnDisable.
    /// </summary>
    public void SetActive(bool value)
    {
        activeSelf = value;
        if (value)
        {
            Engine.Wake(this);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.CompareTag(tag);

    internal Component Clone(GameObject owner)
    {
        var c = (Component)MemberwiseClone();
        c.gameObject = owner;
        return c;
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;

    public void Invoke(string methodName, float time) => StartCoroutine(Engine.Later(this, methodName, time, 0));
    public void InvokeRepeating(string methodName, float time, float repeatRate) => StartCoroutine(Engine.Later(this, methodName, time, repeatRate));
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
}

public class Transform : Component
{
    internal Transform parent;
    internal readonly List<Transform> children = new();
    Vector3 local;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Quaternion rotation;

    // The world position follows the parent's position and scale.
    public Vector3 position
    {
        get
        {
            if (parent == null)
            {
                return local;
            }
            // Parent rotation plays no part here, unlike in Unity.
            Vector3 p = parent.position, s = parent.localScale;
            return new Vector3(p.x + s.x * local.x, p.y + s.y * local.y, p.z + s.z * local.z);
        }
        set
        {
            if (parent == null)
            {
                local = value;
                return;
            }
            Vector3 p = parent.position, s = parent.localScale;
            local = new Vector3((value.x - p.x) / s.x, (value.y - p.y) / s.y, (value.z - p.z) / s.z);
        }
    }

    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
    /// <summary>
    /// Matches a direct child's name only; Unity's Find also takes a slash-separated path.
    /// </summary>
    public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
}

public class RectTransform : Transform
{
}
