// A stand-in for the Unity engine: the value types the scripts use.
using System;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 up => new Vector2(0, 1);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

    public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
    {
        float left = Distance(current, target);
        if (left <= maxDistanceDelta)
        {
            return target;
        }
        return current + new Vector2(target.x - current.x, target.y - current.y) * (maxDistanceDelta / left);
    }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    // Equal when closer than 1e-5, so rounding does not keep two positions apart.
    public static bool operator ==(Vector3 a, Vector3 b) => (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z) < 1e-10f;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

    /// <summary>
    /// Unlike Unity's SmoothDamp, which approximates the exponential, keeps smoothTime above a
    /// small minimum, caps speed and stops overshoot, this stub steps the spring exactly and has
    /// none of those limits.
    /// </summary>
    public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
    {
        float w = 2 / smoothTime;
        return new Vector3(Damp(current.x, target.x, ref currentVelocity.x, w), Damp(current.y, target.y, ref currentVelocity.y, w), Damp(current.z, target.z, ref currentVelocity.z, w));
    }

    // One axis of a critically damped spring, stepped exactly over this frame's time.
    static float Damp(float from, float to, ref float velocity, float w)
    {
        float t = Time.deltaTime, c = from - to, k = (velocity + w * c) * t, e = (float)Math.Exp(-w * t);
        velocity = (velocity - w * k) * e;
        return to + (c + k) * e;
    }
}

public struct Quaternion
{
    public static Quaternion identity => new Quaternion();
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static Color red => new Color(1, 0, 0, 1);
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
}
