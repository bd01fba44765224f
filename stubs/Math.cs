// A plain stand-in for the Unity engine (UnityEngine): the values and math that the scripts call.
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
    public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
    public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a, b);
    public static implicit operator N.Vector3(Vector3 v) => new(v.x, v.y, v.z);
    public static implicit operator Vector3(N.Vector3 v) => new(v.X, v.Y, v.Z);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
}

public struct Quaternion
{
    internal N.Quaternion q;
    public static Quaternion identity => new() { q = N.Quaternion.Identity };
    public static Quaternion operator *(Quaternion a, Quaternion b) => new() { q = a.q * b.q };
    public static Vector3 operator *(Quaternion r, Vector3 v) => N.Vector3.Transform(v, r.q);
    public static Quaternion Inverse(Quaternion r) => new() { q = N.Quaternion.Inverse(r.q) };

    /// <summary>Turns +z toward forward (yaw about y, then pitch about x), with y kept up.</summary>
    public static Quaternion LookRotation(Vector3 forward)
    {
        // A zero forward gives NaN here, from Normalize, where Unity returns the identity rotation
        // and logs a message.
        var d = N.Vector3.Normalize(forward);
        return new() { q = N.Quaternion.CreateFromAxisAngle(N.Vector3.UnitY, MathF.Atan2(d.X, d.Z)) * N.Quaternion.CreateFromAxisAngle(N.Vector3.UnitX, -MathF.Asin(d.Y)) };
    }
}

public struct Matrix4x4
{
    internal N.Matrix4x4 m;
    /// <summary>
    /// This is internal here, where Unity's Matrix4x4.identity is public.
    /// </summary>
    internal static Matrix4x4 identity => new() { m = N.Matrix4x4.Identity };
    public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale) =>
        new() { m = N.Matrix4x4.CreateScale(scale) * N.Matrix4x4.CreateFromQuaternion(rotation.q) * N.Matrix4x4.CreateTranslation(position) };
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
}

public struct Rect
{
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) => (this.x, this.y, this.width, this.height) = (x, y, width, height);
    /// <summary>
    /// The point is taken as two floats, where Unity's Rect.Contains takes a Vector2 or a Vector3;
    /// the half-open bounds are the same.
    /// </summary>
    public bool Contains(float px, float py) => px >= x && px < x + width && py >= y && py < y + height;
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "(x:{0:F1}, y:{1:F1}, width:{2:F1}, height:{3:F1})", x, y, width, height);
}

public static class Mathf
{
    public static float Ceil(float f) => MathF.Ceiling(f);
}

public static class Random
{
    static readonly System.Random generator = new();
    /// <summary>0..1, both ends included.</summary>
    public static float value => generator.Next(16777217) / 16777216f;
    /// <summary>min..max with both ends included.</summary>
    public static float Range(float min, float max) => min + (max - min) * value;
}
