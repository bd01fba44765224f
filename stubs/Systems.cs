// A plain stand-in for the Unity engine (UnityEngine): time, screen, input, GUI, application, physics and log.
using N = System.Numerics;

namespace UnityEngine;

public static class Time
{
    public static float deltaTime { get; internal set; }
}

/// <summary>The screen's size in pixels; the host sets it.</summary>
public static class Screen
{
    public static int width = 1280, height = 800;
}

public static class Input
{
    internal static bool released;
    internal static string key;
    public static Vector3 mousePosition { get; internal set; }
    public static bool GetKeyDown(string name) => name == key;
    public static bool GetMouseButtonUp(int button) => button == 0 && released;
}

/// <summary>GUI's origin is the top left; each rect is drawn through matrix.</summary>
public static class GUI
{
    public static Matrix4x4 matrix;
    public static Color backgroundColor;

    /// <summary>True in the frame a click is released inside the rect as drawn.</summary>
    public static bool Button(Rect position, Texture image)
    {
        var drawn = DrawTexture(position, image);
        return Input.released && drawn.Contains(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
    }

    public static Rect DrawTexture(Rect position, Texture image)
    {
        var a = N.Vector2.Transform(new(position.x, position.y), matrix.m);
        var b = N.Vector2.Transform(new(position.x + position.width, position.y + position.height), matrix.m);
        var drawn = new Rect(a.X, a.Y, b.X - a.X, b.Y - a.Y);
        Scene.drawn.Add((image, drawn));
        return drawn;
    }
}

public static class Application
{
    internal static int? next;
    public static int loadedLevel { get; internal set; }
    public static void OpenURL(string url) => Console.WriteLine("open URL " + url);
    /// <summary>Takes effect at the end of the frame.</summary>
    public static void LoadLevel(int index) => next = index;
}

public struct Ray
{
    public Vector3 origin, direction;
}

public struct RaycastHit
{
    public Transform transform;
}

public static class Physics
{
    /// <summary>The nearest box collider that the ray meets within maxDistance.</summary>
    public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
    {
        hit = default;
        var direction = N.Vector3.Normalize(ray.direction);
        foreach (var box in Scene.Boxes())
        {
            N.Vector3 from = ray.origin - box.transform.position, half = (N.Vector3)box.size / 2;
            var t1 = (-half - from) / direction;
            var t2 = (half - from) / direction;
            var (near, far) = (N.Vector3.Min(t1, t2), N.Vector3.Max(t1, t2));
            float enter = MathF.Max(0, MathF.Max(near.X, MathF.Max(near.Y, near.Z)));
            if (enter <= MathF.Min(maxDistance, MathF.Min(far.X, MathF.Min(far.Y, far.Z))))
                (maxDistance, hit.transform) = (enter, box.transform);
        }
        return hit.transform != null;
    }
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void Break() => Console.WriteLine("Debug.Break: the editor would pause here");
}
