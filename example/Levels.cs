// The host's part for level 0 (the menu) and level 1 (the game): the objects that the engine's scenes would hold.
// Prefabs (the zombie, its models, blood) stay out of the running scene; art and sounds are blank placeholders.
using UnityEngine;

public static class Levels
{
    /// <summary>
    /// Level 0 fills the menu; every other number, not only 1, fills the game.
    /// </summary>
    public static void Fill(int level)
    {
        if (level == 0) Menu();
        else Game();
    }

    static void Menu()
    {
        // Camera() only builds the camera, so it joins the scene here, while Box puts its object
        // in the scene itself.
        Scene.Add(Camera(new Vector3(0, 1, -10)));
        var menu = new GameObject("Main menu").AddComponent<MAINMENU>();
        // Each texture carries only a name and a size; the menu's layout scales these sizes, and
        // the tests read the textures back by name.
        menu.btnNaslov = new Texture { name = "title", width = 600, height = 200 };
        menu.btnPlay = new Texture { name = "play", width = 281, height = 128 };
        menu.moregames = new Texture { name = "more games", width = 444, height = 121 };
        menu.loading = new Texture { name = "loading", width = 400, height = 100 };
        Scene.Add(menu.gameObject);
        // Here the dressed zombie goes into the running scene as a backdrop, unlike in Game, where
        // the same dressing makes a prefab.
        Scene.Add(Zombie(new GameObject("Backdrop zombie").AddComponent<zombimainmenu>()));
    }

    static void Game()
    {
        // The player stands at the origin with no collider, so rays and triggers pass through it;
        // the spawner at z 15 is 15 units away from it.
        Scene.Add(new GameObject("Player") { tag = "Player" });
        var camera = Camera(new Vector3(0, 1, -1));
        // The touch component is added before Scene.Add so that Add calls its Awake; its object is
        // the sign, which Box has already put in the scene.
        camera.AddComponent<touch>().@object = Box("Sign", new Vector3(0, 4, 10), new Vector3(2, 1, 1));
        Scene.Add(camera);
        // A size is the box's full extent along the world's axes, so the barrier spans x -7..7, y
        // -1..1 and z 4.5..5.5.
        Box("Barrier", new Vector3(0, 0, 5), new Vector3(14, 2, 1)).tag = "barrier";
        var spawner = new GameObject("Zombie spawner");
        spawner.transform.position = new Vector3(0, 0, 15);
        // The template zombie is never added to the scene; the spawner copies it with Instantiate,
        // which puts each copy in the scene.
        spawner.AddComponent<ZombieCreator>().createThis = new[] { Zombie(new GameObject("Zombie").AddComponent<ZombieBasicBehavior>()) };
        Scene.Add(spawner);
    }

    static GameObject Camera(Vector3 at)
    {
        var camera = new GameObject("Main camera") { tag = "MainCamera" };
        camera.transform.position = at;
        camera.AddComponent<Camera>();
        return camera;
    }

    static GameObject Box(string name, Vector3 at, Vector3 size)
    {
        var box = new GameObject(name);
        box.transform.position = at;
        box.AddComponent<BoxCollider>().size = size;
        Scene.Add(box);
        return box;
    }

    /// <summary>Dresses either zombie class: its models, blood, ten groans, its own box as myBoxCollider, a sound source.</summary>
    static GameObject Zombie(MonoBehaviour zombie)
    {
        // Fields are set by reflection so that one method serves both zombie classes; each class
        // needs public fields myBoxCollider, blood, createThis and zombiFX1 to zombiFX10, or
        // GetField gives null and SetValue throws.
        var fields = zombie.GetType();
        var box = zombie.gameObject.AddComponent<BoxCollider>();
        box.size = new Vector3(1, 2, 1);
        zombie.gameObject.AddComponent<AudioSource>();
        fields.GetField("myBoxCollider").SetValue(zombie, box);
        fields.GetField("blood").SetValue(zombie, new GameObject("Blood"));
        fields.GetField("createThis").SetValue(zombie, new[] { Model("Zombie model A"), Model("Zombie model B") });
        for (int i = 1; i <= 10; i++) fields.GetField("zombiFX" + i).SetValue(zombie, new AudioClip { name = "zombiFX" + i });
        return zombie.gameObject;
    }

    static GameObject Model(string name)
    {
        var model = new GameObject(name);
        // The Animation records the clip last cross-faded, which the tests read through playing.
        model.AddComponent<Animation>();
        return model;
    }
}
