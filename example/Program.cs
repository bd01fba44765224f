// The start: plays the Unity host's part on the engine stand-in's frame. Optional arguments: screen width and
// height (1280 800). Commands on standard input, one a line: wait SECONDS, click X Y, key NAME, show.
using System.Globalization;
using UnityEngine;

const float step = 0.02f;
var number = CultureInfo.InvariantCulture;
if (args.Length == 2) (Screen.width, Screen.height) = (int.Parse(args[0]), int.Parse(args[1]));
Scene.loader = Levels.Fill;
Scene.Load(0);
Scene.Frame(step);
for (string line; (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words is ["wait", var s] && float.TryParse(s, number, out var seconds))
        for (int i = 0; i < MathF.Round(seconds / step); i++) Scene.Frame(step);
    else if (words is ["click", var x, var y] && float.TryParse(x, number, out var px) && float.TryParse(y, number, out var py))
        Scene.Frame(step, new Vector3(px, py, 0));
    else if (words is ["key", var key]) Scene.Frame(step, key: key);
    else if (words is ["show"])
    {
        foreach (var o in Scene.objects)
            Console.WriteLine($"{o.name} at {o.transform.position}" + (o.animation == null ? "" : " playing " + o.animation.playing));
        foreach (var (texture, rect) in Scene.drawn) Console.WriteLine($"drawn {texture.name} at {rect}");
    }
    else if (words.Length > 0) Console.WriteLine("can't read: " + line);
}
