// A plain stand-in for the Unity engine (UnityEngine): objects, components and the assets that the scripts call.
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }

    /// <summary>
    /// Copies the GameObject with its components and children into the running scene. A copied field that points
    /// inside the original points at the copy; one that points outside (a prefab, a clip) stays.
    /// </summary>
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        var map = new Dictionary<Object, Object>();
        var go = Copy((GameObject)original, null, map);
        foreach (var c in map.Values.OfType<Component>())
            for (var type = c.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(c) is Object o && map.TryGetValue(o, out var copy)) f.SetValue(c, copy);
        go.name += "(Clone)";
        go.transform.position = position;
        go.transform.rotation = rotation;
        Scene.Add(go);
        return go;
    }

    static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
    {
        var go = new GameObject(source.name) { tag = source.tag };
        go.transform.parent = parent;
        (go.transform.localPosition, go.transform.localRotation) = (source.transform.localPosition, source.transform.localRotation);
        (map[source], map[source.transform]) = (go, go.transform);
        foreach (var c in source.components.Where(c => c is not Transform))
        {
            var copy = (Component)c.MemberwiseClone();
            copy.gameObject = go;
            go.components.Add(copy);
            map[c] = copy;
        }
        foreach (var child in source.transform.children) Copy(child.gameObject, go.transform, map);
        return go;
    }

    /// <summary>Removes the GameObject from the running scene t seconds of game time later.</summary>
    public static void Destroy(Object obj, float t) => Scene.destroys.Add(((GameObject)obj, Scene.time + t));
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    public string tag = "Untagged";
    public Transform transform { get; }
    public Animation animation => GetComponent<Animation>();

    public GameObject(string name) => (this.name, transform) = (name, AddComponent<Transform>());

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject FindGameObjectWithTag(string tag) => Scene.objects.FirstOrDefault(o => o.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public AudioSource audio => gameObject.GetComponent<AudioSource>();
}

public class MonoBehaviour : Component
{
    internal bool started;
}

/// <summary>A child keeps its place and turn relative to its parent.</summary>
public class Transform : Component
{
    internal Vector3 localPosition;
    internal Quaternion localRotation = Quaternion.identity;
    internal readonly List<Transform> children = new();
    Transform up;

    public Vector3 position
    {
        get => up == null ? localPosition : up.position + up.rotation * localPosition;
        set => localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
    }

    public Quaternion rotation
    {
        get => up == null ? localRotation : up.rotation * localRotation;
        set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
    }

    /// <summary>Setting it keeps the world place and turn.</summary>
    public Transform parent
    {
        get => up;
        set
        {
            var (p, r) = (position, rotation);
            up?.children.Remove(this);
            up = value;
            up?.children.Add(this);
            (position, rotation) = (p, r);
        }
    }

    public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    /// <summary>Moves along the object's own axes.</summary>
    public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
}

public class Collider : Component { }

/// <summary>A box of that size around its object, along the world's axes.</summary>
public class BoxCollider : Collider
{
    public Vector3 size = new(1, 1, 1);
}

public class Texture : Object
{
    public int width, height;
}

public class AudioClip : Object { }

public class AudioSource : Component
{
    public float volume = 1;
    public void PlayOneShot(AudioClip clip) => Console.WriteLine($"sound {clip.name} at volume {volume:F2}");
}

/// <summary>The clip that plays is the last one cross-faded.</summary>
public class Animation : Component
{
    public string playing { get; private set; }
    public bool IsPlaying(string name) => playing == name;
    public void CrossFade(string name, float fadeLength) => playing = name;
}

public class Camera : Component
{
    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

    /// <summary>A perspective ray (60 degrees high) from the camera through the pixel (origin at the bottom left).</summary>
    public Ray ScreenPointToRay(Vector3 pixel)
    {
        float t = MathF.Tan(MathF.PI / 6);
        var d = new Vector3((2 * pixel.x / Screen.width - 1) * t * Screen.width / Screen.height, (2 * pixel.y / Screen.height - 1) * t, 1);
        return new Ray { origin = transform.position, direction = transform.rotation * d };
    }
}
