// A stand-in for the Unity engine: plain 2D physics with box-shaped colliders.
using System;
using System.Linq;

namespace UnityEngine;

public enum ForceMode2D
{
    Impulse
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1, mass = 1;
    public bool isKinematic;
    public Vector2 position => transform.position;

    /// <summary>
    /// The mode is ignored and velocity changes at once, as with an Impulse in Unity.
    /// </summary>
    public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force * (1 / mass);
}

public abstract class Collider2D : Behaviour
{
    public Vector2 offset;
    public bool isTrigger;
    internal abstract Vector2 Size { get; }
    internal Vector2 Center => (Vector2)transform.position + offset;

    // Boxes overlap when they cross by more than a hair; touching is not overlapping.
    internal bool Overlaps(Vector2 center, Vector2 size) => Math.Abs(Center.x - center.x) * 2 < Size.x + size.x - 1e-4f && Math.Abs(Center.y - center.y) * 2 < Size.y + size.y - 1e-4f;
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new Vector2(1, 1);
    internal override Vector2 Size => size;
}

public class CircleCollider2D : Collider2D
{
    public float radius = 0.5f;
    /// <summary>
    /// A circle collides as its bounding square.
    /// </summary>
    internal override Vector2 Size => new Vector2(2 * radius, 2 * radius);
}

public class Collision2D
{
    public GameObject gameObject { get; internal set; }
}

public static class Physics2D
{
    public static Vector2 gravity = new Vector2(0, -9.81f);

    /// <summary>
    /// The angle is ignored.
    /// </summary>
    public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask) => Engine.Colliders().FirstOrDefault(c => (layerMask >> c.gameObject.layer & 1) == 1 && c.Overlaps(point, size));
}

public struct LayerMask
{
    // Unity's built-in layers, then this project's own.
    static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", "Ground", "Traps" };
    int mask;

    public static implicit operator int(LayerMask m) => m.mask;
    public static implicit operator LayerMask(int mask) => new LayerMask { mask = mask };
    public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
}
