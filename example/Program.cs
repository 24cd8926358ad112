// The host's part of the game, which Unity's editor, scenes and screen would do: it registers the
// scenes (Scenes.cs), loads the menu and runs the frames. Each typed line is one action:
//   <object name>.<Method> [number]   a tap: calls that public method on the active object of that name
//   <object name>.<field> <number>    a drag or a tick: sets a slider's value or a toggle's isOn (0/1)
//   wait <seconds>                    runs that many 0.02 s frames
//   axis Horizontal|Vertical <value>  a keyboard axis
// After each line the frame is printed as text. The end of input or Application.Quit ends the game.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        Start();
        Console.WriteLine(Render());
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Do(line);
            Console.WriteLine(Render());
        }
        PlayerPrefs.Save();
    }

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    public static void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float number = 0;
        bool hasNumber = words.Length > 1 && float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        if (words.Length == 0) return;
        if (words[0] == "wait" && hasNumber)
            for (int i = 0; i < Math.Round(number / Engine.FrameTime); i++) Engine.Frame();
        else if (words[0] == "axis" && words.Length == 3 && hasNumber)
            Input.SetAxis(words[1], number);
        else
        {
            Tap(words[0], hasNumber ? number : (float?)null);
            if (Scenes.AlsoOnClick.TryGetValue(words[0], out string also)) Tap(also, null);
            Engine.Frame();
        }
    }

    static void Tap(string action, float? number)
    {
        int dot = action.LastIndexOf('.');
        string name = dot > 0 ? action[..dot] : action, member = action[(dot + 1)..];
        GameObject target = GameObject.Find(name);
        if (target == null)
        {
            Console.WriteLine($"no active object named \"{name}\"");
            return;
        }
        foreach (Component c in target.GetComponents<Component>())
        {
            MethodInfo method = c.GetType().GetMethods().FirstOrDefault(m => m.Name == member && m.GetParameters().Length == (number == null ? 0 : 1));
            FieldInfo field = c.GetType().GetField(member);
            try
            {
                if (method != null) method.Invoke(c, number == null ? null : new[] { Convert(number.Value, method.GetParameters()[0].ParameterType) });
                else if (field != null && number != null) field.SetValue(c, Convert(number.Value, field.FieldType));
                else continue;
            }
            catch (TargetInvocationException e)
            {
                Engine.Errors++;
                Console.WriteLine($"error: {e.InnerException.GetType().Name} in {c.GetType().Name}.{member}: {e.InnerException.Message}");
            }
            return;
        }
        Console.WriteLine($"\"{name}\" has no {member}{(number == null ? "" : " that takes a number")}");
    }

    static object Convert(float number, Type type) => type == typeof(bool) ? number != 0 : System.Convert.ChangeType(number, type);

    /// <summary>The stand-in's screen: what a canvas and the main camera would show, as text.</summary>
    public static string Render()
    {
        var s = new StringBuilder($"[{SceneManager.GetActiveScene().name}] time {Time.time:0.00}");
        Camera cam = Camera.main;
        foreach (GameObject g in Engine.Live())
        {
            if (OnCanvas(g))
                foreach (Behaviour b in g.GetComponents<Behaviour>().Where(b => b.enabled))
                    s.Append(b switch
                    {
                        Text t => $"\n  text {Path(g)}: {t.text}{(t.color.Equals(Color.red) ? " (red)" : "")}",
                        Image i when i.sprite != null => $"\n  image {Path(g)}: {i.sprite.name}",
                        Toggle t => $"\n  toggle {Path(g)}: {(t.isOn ? "on" : "off")}",
                        Slider l => $"\n  slider {Path(g)}: {l.value:0.##}",
                        _ => "",
                    });
            Vector3 p = g.transform.position, d = cam == null ? default : p - cam.transform.position;
            if (g.GetComponent<SpriteRenderer>() is SpriteRenderer r && r.enabled && cam != null
                && Math.Abs(d.x) <= cam.orthographicSize * cam.aspect && Math.Abs(d.y) <= cam.orthographicSize)
                s.Append($"\n  sprite {g.name}{(r.sprite != null && r.sprite.name != g.name ? " [" + r.sprite.name + "]" : "")} at {(Vector2)p}");
        }
        return s.ToString();
    }

    static string Path(GameObject g) => g.transform.parent == null ? g.name : g.transform.parent.gameObject.name + "/" + g.name;

    static bool OnCanvas(GameObject g)
    {
        for (Transform t = g.transform; t != null; t = t.parent)
            if (t.GetComponent<Canvas>() is Canvas c) return c.enabled;
        return false;
    }
}
