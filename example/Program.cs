// Does Unity's part for the scripts in src/ and no more: builds each scene's objects in code, as its
// scene file would, runs the frames, and hands typed UI input to the scripts (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static int Main()
    {
        // Invariant culture makes float.Parse and Show use a point as the decimal mark on any
        // locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Must come before the first LoadScene, which calls Engine.buildScene to make the scene's
        // objects.
        Engine.buildScene = Scenes.Build;
        SceneManager.LoadScene("MenuScene");
        string line;
        // A command that throws only prints its message, and reading goes on to the end of input.
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            // Checked after every line, so input stops as soon as a script calls Application.Quit.
            if (Application.quitCode != null)
            {
                return Application.quitCode.Value;
            }
        }
        return 0;
    }

    // One line of input: "frames N", "show", or an object's name, a member of one of its scripts
    // and the value, index or object name to hand it.
    public static void Command(string line)
    {
        // Runs of spaces count as one and a blank line does nothing; "frames" without a count
        // throws IndexOutOfRangeException, which Main prints.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        if (words[0] == "frames")
        {
            // Each frame is 0.02 seconds, so "frames 50" moves the scripts on by one second; a
            // count of zero or less runs no frame.
            for (int i = int.Parse(words[1]); i > 0; i--)
            {
                Engine.Frame(0.02f);
            }
        }
        else if (words[0] == "show")
        {
            Show();
        }
        else
        {
            Call(Find(words[0]), words.Length > 1 ? words[1] : "", words.Length > 2 ? words[2] : null);
        }
    }

    /// <summary>
    /// Components are tried in the order they were added; the first with a public member of that
    /// name takes the command, even if a later script has one too.
    /// </summary>
    static void Call(GameObject target, string member, string arg)
    {
        foreach (Component script in target.components)
        {
            // A public field holding a Slider has its value changed in place, so the script keeps
            // its own Slider object; fields of other types fall through to the method lookup.
            if (script.GetType().GetField(member)?.GetValue(script) is Slider field)
            {
                field.value = float.Parse(arg);
                return;
            }
            MethodInfo method = script.GetType().GetMethod(member);
            if (method != null)
            {
                // The first parameter's type picks the conversion: a new Slider holding the
                // number, an int, or the object of that name; other types get null, and methods
                // without parameters get no arguments.
                Type type = method.GetParameters().FirstOrDefault()?.ParameterType;
                object value = type == typeof(Slider) ? new Slider { value = float.Parse(arg) }
                    : type == typeof(int) ? int.Parse(arg)
                    : type == typeof(GameObject) ? Find(arg) : null;
                // DoNotWrapExceptions lets a script's own exception reach Main with its own
                // message, not wrapped in a TargetInvocationException.
                method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, type == null ? null : new[] { value }, null);
                return;
            }
        }
        Console.WriteLine("no member " + member + " on " + target.name);
    }

    public static GameObject Find(string name)
    {
        // Takes the first object of that name in creation order, and throws ArgumentException when
        // the current scene has none.
        return Engine.objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);
    }

    static void Show()
    {
        // Initiate.fadeColor is static, so this shows the last fade asked for, even after the
        // scene has changed.
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", last fade colour " + Initiate.fadeColor);
        foreach (GameObject o in Engine.objects)
        {
            Transform t = o.transform;
            string s = o.name + (o.activeSelf ? " active" : " inactive") + ", position " + t.position + ", rotation " + t.rotation + ", scale " + t.localScale;
            foreach (Component c in o.components)
            {
                if (c is Renderer r)
                {
                    s += string.Concat(r.material.colors.Select(p => ", " + p.Key + " " + p.Value));
                    s += string.Concat(r.material.textures.Select(p => ", " + p.Key + " " + p.Value.name));
                }
                if (c is Light l)
                {
                    s += ", light " + l.color + " intensity " + l.intensity;
                }
                if (c is ParticleSystem ps)
                {
                    Gradient g = ps.colorOverLifetime.color;
                    s += ", start size " + ps.main.startSize + ", shape radius " + ps.shape.radius + ", donut radius " + ps.shape.donutRadius + ", colour over lifetime "
                        + (ps.colorOverLifetime.enabled ? string.Join(" ", g.colorKeys.Select(k => k.color + " at " + k.time).Concat(g.alphaKeys.Select(k => "alpha " + k.alpha + " at " + k.time))) : "off");
                }
                if (c is GenerateRings rings)
                {
                    s += ", ring type " + rings.ringType;
                }
            }
            Console.WriteLine(s);
        }
    }
}

// The two scenes, built as the editor's scene files would hold them.
public static class Scenes
{
    public static void Build(string scene)
    {
        if (scene == "MenuScene")
        {
            // Only this scene wires creditsPanel; the Menu built in MainScene leaves it null.
            Add<MenuScript>(new GameObject("Menu")).creditsPanel = Hidden("Credits");
        }
        else if (scene == "MainScene")
        {
            GameObject planet = new GameObject("Planet") { tag = "Planet" };
            planet.AddComponent<Renderer>();
            BaseAdjust planetAdjust = Add<BaseAdjust>(planet);
            planetAdjust.glow = new GameObject("Glow").AddComponent<Light>();
            planetAdjust.terrain = Pair("Terrain", o => { o.AddComponent<Renderer>(); Add<TerrainAdjust>(o); });
            planetAdjust.surface = new[] { new Texture { name = "Surface1" }, new Texture { name = "Surface2" } };
            planetAdjust.surfNorm = new[] { new Texture { name = "Normal1" }, new Texture { name = "Normal2" } };

            AtmoAdjust atmoAdjust = Add<AtmoAdjust>(new GameObject("Atmosphere"));
            atmoAdjust.atmo = Pair("Atmo", o => { });
            atmoAdjust.atmoMesh = Pair("AtmoMesh", o => o.AddComponent<Renderer>());

            GameObject moon = new GameObject("Moon");
            moon.transform.position = new Vector3(4, 0, 0);
            moon.AddComponent<Renderer>();
            // The left side of the assignment is evaluated first, so the moon's components run
            // Renderer, MoonAdjust, ParticleSystem, Orbit, which is the order Call and
            // Engine.Frame visit them.
            Add<MoonAdjust>(moon).ps = moon.AddComponent<ParticleSystem>();
            Add<Orbit>(moon);

            // Hidden before any frame, so Engine.Frame gives its scripts no Start or Update until
            // a command shows it.
            GameObject rings = Hidden("Rings");
            rings.AddComponent<ParticleSystem>();
            Add<RingsAdjust>(rings);
            Add<GenerateRings>(rings).ringTotal = 2;
            new GameObject("Aura");

            GameObject trail = new GameObject("Trail");
            trail.AddComponent<ParticleSystem>();
            Add<TrailAdjust>(trail);

            UIManager ui = Add<UIManager>(new GameObject("UI"));
            ui.rootMenu = new GameObject("RootMenu");
            ui.currentMenu = Hidden("PlanetMenu");
            Hidden("AtmoMenu");
            Hidden("MoonMenu");
            // This Menu has no credits panel; it is the one that scene-change and quit commands
            // reach while MainScene is loaded.
            Add<MenuScript>(new GameObject("Menu"));
        }
    }

    // Adds the script with each Slider and Dropdown field wired to one of the scene's, as the
    // inspector would.
    static T Add<T>(GameObject o) where T : Component, new()
    {
        T script = o.AddComponent<T>();
        foreach (FieldInfo f in typeof(T).GetFields())
        {
            if (f.FieldType == typeof(Slider))
            {
                // Every public Slider starts at 1, so a colour channel that no command touched
                // reads 1. Each field gets its own Slider, so one command moves one value.
                f.SetValue(script, new Slider { value = 1 });
            }
            else if (f.FieldType == typeof(Dropdown))
            {
                f.SetValue(script, new Dropdown());
            }
        }
        return script;
    }

    static GameObject Hidden(string name)
    {
        GameObject o = new GameObject(name);
        o.SetActive(false);
        return o;
    }

    // Two objects, name1 active and name2 hidden, each made by make.
    static GameObject[] Pair(string name, Action<GameObject> make)
    {
        GameObject[] pair = { new GameObject(name + "1"), Hidden(name + "2") };
        Array.ForEach(pair, make);
        return pair;
    }
}
