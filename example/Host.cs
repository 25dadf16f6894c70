// The host's part, which the engine plays in Unity: builds the `puerta` or the `ritual` scene in code,
// sets the scripts' fields as the Inspector would, and runs frames from typed commands (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Main and the tests share three entry points: Load rebuilds a scene from nothing, Run applies one
/// text command, and Get finds an object by name for commands and assertions alike.
/// </summary>
public static class Host
{
    public static void Main(string[] args)
    {
        // With no argument FirstOrDefault gives null, which Load rejects like any name other than
        // puerta or ritual, so the usage line is printed and the process ends with code 1.
        if (!Load(args.FirstOrDefault()))
        {
            Console.WriteLine("usage: dotnet run --project example -- puerta|ritual");
            Environment.Exit(1);
        }
        // Commands are read until standard input ends and ReadLine returns null; Run reports a bad
        // command itself, so the loop keeps going.
        for (string line; (line = Console.ReadLine()) != null;) Run(line);
    }

    public static bool Load(string scene)
    {
        if (scene != "puerta" && scene != "ritual") return false;
        // Reset empties the object list, pending invokes, coroutines, touches and keys and sets
        // the frame count to zero, so a second Load, as in each test, starts from an empty scene
        // at time zero.
        Engine.Reset();
        var fuente = Make("Fuente", 0, 3, 0);
        fuente.AddComponent<AudioManagement>();
        // Sources 6 and 9 are the music; the others are blank clips.
        for (int i = 0; i < 10; i++) fuente.AddComponent<AudioSource>().loop = i == 6 || i == 9;
        var altar = Make("Altar", 0, 1, 5).transform;
        var caldero = Make("Caldero", 0, 0, 3);
        caldero.AddComponent<Collider>();

        var pj = Make("pj", 0, 1, 0);
        pj.AddComponent<Camera>();
        pj.AddComponent<Collider>();
        var hands = pj.AddComponent<HandController>();
        // Set reaches these fields by reflection, so they may be private [SerializeField] fields;
        // a misspelt field name throws ArgumentException while the scene is being built.
        Set(hands, "leftHand", Hand(pj, "LeftHand", -0.5f));
        Set(hands, "rightHand", Hand(pj, "RightHand", 0.5f));
        pj.AddComponent<OpenDoor>();
        pj.AddComponent<MostrarCarta>().Carta = Make("Carta", 0, 1.5f, 0.5f);
        var ropero = Make("Ropero", 5, 0, 0);
        ropero.AddComponent<Collider>();
        ropero.AddComponent<Animator>();
        var rotate = Make("Molino", -5, 1, 0).AddComponent<RotateObject>();
        rotate.roty = true;
        // A float goes in unchanged; the tests expect Molino's y angle to grow by about 90 degrees
        // for each second of waiting.
        Set(rotate, "RotateFactor", 90f);

        if (scene == "puerta")
        {
            var choices = caldero.AddComponent<Choices>();
            choices.Altar = altar;
            choices.Fuente = fuente;
            choices.Hand = Make("Hand", 0, 1, 5);
            choices.Hand.SetActive(false);
            Make("puerta", 0, 0, 10);
            // The results 11 to 16 wait active off-stage, so that ID.Start registers them.
            foreach (var id in new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 11, 12, 13, 14, 15, 16, 20 })
                Item(id.ToString(), id, id > 10 && id < 20 ? -10 : 0).AddComponent<ID>().id = id;
        }
        else
        {
            caldero.AddComponent<SendData>().Altar = altar;
            var lonely = caldero.AddComponent<LonelyObjects>();
            // AgujaQuemada and Mano are prefabs and stay out of Engine.Objects, so Get and Find
            // can't see them; a copy made by Instantiate gets the name plus "(Clone)".
            lonely.AgujaQuemada = Item("AgujaQuemada", 0, 0, "Combinable", true);
            lonely.Mano = Item("Mano", 0, 0, prefab: true);
            GameObject Ingredient(string name, float x, string with, GameObject result, bool prefab = false)
            {
                var item = Item(name, x, 0, "Combinable", prefab);
                var poly = item.AddComponent<PolyMorphItems>();
                poly.NumberCombination = with;
                poly.Result = result;
                poly.Fuente = fuente;
                return item;
            }
            GameObject Offering(string name, float x = 0, bool prefab = true) => Item(name, x, 0, "FinalObject", prefab);
            // The inner call runs first, so the prefab OsoCruz exists before Oso and becomes its
            // Result; the chain is wired Oso with Cruz to OsoCruz, then OsoCruz with AgujaQuemada
            // to the offering OsoCruzAguja.
            Ingredient("Oso", 1, "Cruz", Ingredient("OsoCruz", 0, "AgujaQuemada", Offering("OsoCruzAguja"), true));
            Ingredient("Pony", 2, "Cruz", Ingredient("PonyCruz", 0, "AgujaQuemada", Offering("PonyCruzAguja"), true));
            Ingredient("Copa", 3, "Sangre", Offering("CopaSangre"));
            Ingredient("Taza", 4, "Sangre", Offering("TazaSangre"));
            Item("Cruz", 5, 0, "Combinable");
            Item("Sangre", 6, 0, "Combinable");
            Item("Aguja", 7, 0);
            Item("Curita", 8, 0);
            Offering("Cera", 9, false);
            Offering("Crayon", 10, false);
            Offering("Ketchup", 11, false);

            var cameraFinish = Make("cameraFinish", 0, 5, -5);
            cameraFinish.SetActive(false);
            var ritual = Make("Ritual", 0, 0, 8);
            ritual.AddComponent<Collider>();
            var finish = ritual.AddComponent<FinishRitual>();
            finish.pj = pj;
            finish.cameraFinish = cameraFinish;
            var endings = pj.AddComponent<AnimationHell>();
            endings.Fuente = fuente;
            endings.Hell = Make("Infierno", 20, 0, 0);
            endings.Ricky = Make("Ricky", -20, 0, 0);
            endings.Witch = Make("Bruja", 0, 0, 30);
            endings.Pony = Make("PonyFinal", 0, 0, -30);
            endings.camara = cameraFinish.AddComponent<Camera>();
        }
        // Only sources 6 and 9 have loop set, so only the music starts, and it starts before the
        // first Frame gives the scripts Awake and Start.
        foreach (var music in fuente.GetComponents<AudioSource>().Where(s => s.loop)) music.Play();
        Engine.Frame();
        return true;
    }

    static GameObject Make(string name, float x, float y, float z, bool prefab = false)
    {
        var made = new GameObject(name, prefab);
        made.transform.position = new Vector3(x, y, z);
        return made;
    }

    static Transform Hand(GameObject pj, string name, float x)
    {
        // The hand is placed in world space first, and the parent setter keeps that point: for x
        // -0.5 it stays at (-0.5, 1.5, 0.5), which is local (-0.5, 0.5, 0.5) under pj at (0, 1,
        // 0).
        var hand = Make(name, x, 1.5f, 0.5f).transform;
        hand.parent = pj.transform;
        return hand;
    }

    // A pickable item: layer 8, with a Rigidbody and a collider.
    static GameObject Item(string name, float x, float y, string tag = "Untagged", bool prefab = false)
    {
        var item = Make(name, x, y, 2, prefab);
        item.tag = tag;
        item.layer = 8;
        item.AddComponent<Rigidbody>();
        item.AddComponent<Collider>();
        return item;
    }

    // What the Inspector does: any field of the script, [SerializeField] ones too; a name stands for
    // the scene object, or its component of the field's type.
    static void Set(object script, string field, object value)
    {
        var f = script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?? throw new ArgumentException("unknown field: " + field);
        // Only a string meant for a non-string field is converted: a GameObject field takes the
        // object of that name, a component field the first component of the field's type on it,
        // and anything else goes through Convert, so "true" fills a bool and "4" an int.
        if (value is string name && f.FieldType != typeof(string))
            value = f.FieldType == typeof(GameObject) ? Get(name)
                : typeof(Component).IsAssignableFrom(f.FieldType) ? Get(name).GetComponents<Component>().First(f.FieldType.IsInstanceOfType)
                : Convert.ChangeType(name, f.FieldType, CultureInfo.InvariantCulture);
        f.SetValue(script, value);
    }

    // A living object of that name before a destroyed one.
    public static GameObject Get(string name) =>
        Engine.Objects.Where(o => o.name == name).OrderBy(o => !o).FirstOrDefault() ?? throw new ArgumentException("unknown object: " + name);

    public static void Run(string line)
    {
        // Runs of spaces count as one, so "  wait   1 " gives the words wait and 1, and a blank
        // line gives no words and falls to the null case.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w.FirstOrDefault())
            {
                case null:
                    break;
                case "touch" or "leave" when w.Length == 3:
                    // The touch is only queued; scripts hear it in the next Frame, so a wait has
                    // to follow before any effect shows.
                    Engine.Touch(Get(w[1]), Get(w[2]), w[0] == "touch");
                    break;
                case "key" when w.Length == 2:
                    // The key name must match a KeyCode member exactly, case included; the press
                    // counts in the next frame only.
                    Engine.Press(Enum.Parse<KeyCode>(w[1]));
                    break;
                case "wait" when w.Length == 2:
                    // Seconds become frames at 60 a second, rounded: wait 0.1 runs 6 frames, wait
                    // 1.1 runs 66, and zero or less runs none.
                    for (var n = Math.Round(double.Parse(w[1], CultureInfo.InvariantCulture) * 60); n > 0; n--) Engine.Frame();
                    break;
                case "set" when w.Length == 5:
                    // The component is picked by its exact class name, the first one if several
                    // match, and the value string goes through Set's conversion.
                    Set(Get(w[1]).GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == w[2])
                        ?? throw new ArgumentException($"no {w[2]} on {w[1]}"), w[3], w[4]);
                    break;
                case "show" when w.Length == 2:
                    Console.WriteLine(Show(Get(w[1])));
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
        catch (Exception e) when (e is ArgumentException or FormatException or InvalidCastException or OverflowException)
        {
            // Only these exceptions, such as an unknown object name or a number that won't parse,
            // are printed so the session goes on; any other exception leaves Run.
            Console.WriteLine(e.Message);
        }
    }

    static string Show(GameObject o)
    {
        // Get can return a destroyed object, which keeps its name, so that case is reported before
        // any transform is read.
        if (!o) return o.name + ": destroyed";
        var t = o.transform;
        var shown = $"{o.name}: {(o.activeSelf ? "active" : "inactive")} at {t.position} rotation {t.eulerAngles} parent {(t.parent ? t.parent.name : "none")} layer {o.layer}";
        if (o.GetComponent<Camera>() is Camera camera) shown += " camera " + (camera.enabled ? "on" : "off");
        if (o.GetComponent<Animator>() is Animator animator) shown += " animator" + string.Concat(animator.bools.Select(b => $" {b.Key}={b.Value}"));
        var sources = o.GetComponents<AudioSource>();
        if (sources.Length > 0) shown += " audio" + string.Concat(sources.Select((s, i) => $" {i}:{s}"));
        return shown;
    }
}
