// A plain stand-in for the Unity engine (UnityEngine): the host's side, the running scene and its frame, which the
// start and the tests drive. Messages are called by name, as the engine calls them.
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public static class Scene
{
    public static readonly List<GameObject> objects = new();
    /// <summary>What OnGUI drew in the last frame, each with its rect on the screen.</summary>
    public static readonly List<(Texture texture, Rect rect)> drawn = new();
    /// <summary>The host's part: fills the level that is loaded.</summary>
    public static Action<int> loader;
    internal static float time;
    internal static readonly List<(GameObject obj, float due)> destroys = new();
    static readonly HashSet<(BoxCollider, BoxCollider)> touching = new();

    /// <summary>Puts the object and its children into the running scene and calls their Awake.</summary>
    public static void Add(GameObject go)
    {
        objects.Add(go);
        foreach (var c in go.components.ToList()) Send(c, "Awake");
        foreach (var child in go.transform.children.ToList()) Add(child.gameObject);
    }

    static void Remove(GameObject go)
    {
        objects.Remove(go);
        foreach (var child in go.transform.children) Remove(child.gameObject);
    }

    /// <summary>Drops the running scene and has the host fill level n.</summary>
    public static void Load(int n)
    {
        objects.Clear();
        destroys.Clear();
        touching.Clear();
        drawn.Clear();
        Application.loadedLevel = n;
        Console.WriteLine("loaded level " + n);
        loader(n);
    }

    internal static IEnumerable<BoxCollider> Boxes() =>
        objects.SelectMany(o => o.components).OfType<BoxCollider>().Where(b => b.size.x * b.size.y * b.size.z > 0).ToList();

    /// <summary>
    /// One frame of deltaTime seconds, with the left button released at a pixel and a key down when given: Start
    /// before a behaviour's first Update, Update, OnTriggerEnter for boxes that begin to overlap, OnGUI, then the
    /// Destroys that fall due and a level that was asked for.
    /// </summary>
    public static void Frame(float deltaTime, Vector3? release = null, string key = null)
    {
        Time.deltaTime = deltaTime;
        time += deltaTime;
        (Input.released, Input.mousePosition, Input.key) = (release != null, release ?? Input.mousePosition, key);
        var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        foreach (var b in behaviours.Where(b => !b.started))
        {
            b.started = true;
            Send(b, "Start");
        }
        foreach (var b in behaviours.Where(b => objects.Contains(b.gameObject)).ToList()) Send(b, "Update");
        var boxes = Boxes();
        foreach (var a in boxes)
            foreach (var b in boxes)
                if (a == b || !Overlap(a, b)) touching.Remove((a, b));
                else if (touching.Add((a, b)))
                    foreach (var c in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(c, "OnTriggerEnter", b);
        drawn.Clear();
        foreach (var b in behaviours.Where(b => objects.Contains(b.gameObject)).ToList())
        {
            GUI.matrix = Matrix4x4.identity;
            Send(b, "OnGUI");
        }
        foreach (var d in destroys.Where(d => d.due <= time).ToList())
        {
            destroys.Remove(d);
            Remove(d.obj);
        }
        if (Application.next is int n)
        {
            Application.next = null;
            Load(n);
        }
    }

    static bool Overlap(BoxCollider a, BoxCollider b)
    {
        var gap = N.Vector3.Abs(a.transform.position - b.transform.position) * 2;
        var reach = (N.Vector3)a.size + (N.Vector3)b.size;
        return gap.X < reach.X && gap.Y < reach.Y && gap.Z < reach.Z;
    }

    static void Send(Component c, string message, params object[] args) =>
        c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
}
