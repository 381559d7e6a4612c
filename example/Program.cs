// The host's part, where the Unity player and the game's scene files would be: it builds each
// scene's objects in code, runs frames, and hands the scripts the clicks, keys and checkpoint
// triggers typed on standard input, one command a line. After each command it prints the scene's
// name, its texts and the panels shown.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>The build list, by index. 0 is a start-up scene that the scripts do not hold.</summary>
    static readonly string[] levels =
        { "", "mainmenu", "mapselection", "my first", "my Second", "my Third", "my first 1", "my Second 1", "my Third 1" };

    /// <summary>The seconds that a race's timer starts at.</summary>
    const float raceTime = 120;

    static MonoBehaviour script;
    static GameObject car;
    static Collider checkpoint;
    static readonly Dictionary<string, Collider> checkpoints = new Dictionary<string, Collider>();

    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Command(line);
    }

    /// <summary>A fresh run, in the main menu.</summary>
    public static void Start()
    {
        Engine.Begin(levels, Build);
        Application.LoadLevel("mainmenu");
        Engine.Frame();
        Show();
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        MethodInfo button = words.Length == 2 && words[0] == "click"
            ? script.GetType().GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) : null;
        if (button != null)
            button.Invoke(script, null);
        else if (words.Length == 2 && words[0] == "key" && Enum.TryParse(words[1], out KeyCode key))
            Engine.KeyUp(key);
        else if (words.Length == 3 && words[0] == "enter" && checkpoints.ContainsKey(words[1]) && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float z))
        {
            checkpoint = checkpoints[words[1]];
            car.transform.position = new Vector3(0, 0, z);
            Engine.Trigger(car, "OnTriggerEnter", checkpoint);
        }
        else if (words.Length == 1 && words[0] == "exit" && checkpoint != null)
            Engine.Trigger(car, "OnTriggerExit", checkpoint);
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            frames = Math.Max(1, (int)Math.Ceiling(seconds / Engine.step));
        else
            Console.WriteLine("commands here: click NAME, key Escape" + (car != null ? ", enter A|B|C|D Z, exit" : "") + ", wait SECONDS");
        for (int frame = 0; frame < frames; frame++)
            Engine.Frame();
        Show();
    }

    static void Build(string scene)
    {
        car = null;
        checkpoint = null;
        checkpoints.Clear();
        if (scene == "mainmenu")
        {
            script = Make<MainMenuScript>("menu");
            new GameObject("music").AddComponent<bgmusicrepeat>();
        }
        else if (scene == "mapselection")
            script = Make<LevelSelectionScript>("selection");
        else
        {
            script = scene.StartsWith("my first") ? Make<LapForMapOne>("car")
                : scene.StartsWith("my Second") ? Make<LapForMapTwo>("car") : Make<LapForMapThree>("car");
            script.GetType().GetField("timer").SetValue(script, raceTime);
            car = script.gameObject;
            foreach (string tag in new[] { "A", "B", "C", "D" })
                checkpoints[tag] = new GameObject(tag) { tag = tag }.AddComponent<Collider>();
        }
    }

    /// <summary>The scene's script on an object of its own, each public Text and GameObject field wired to an object; panels start hidden.</summary>
    static T Make<T>(string name) where T : MonoBehaviour, new()
    {
        T made = new GameObject(name).AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields())
        {
            if (field.FieldType == typeof(Text))
                field.SetValue(made, new GameObject(field.Name).AddComponent<Text>());
            else if (field.FieldType == typeof(GameObject))
            {
                GameObject panel = new GameObject(field.Name);
                panel.SetActive(false);
                field.SetValue(made, panel);
            }
        }
        return made;
    }

    static void Show()
    {
        FieldInfo[] fields = script.GetType().GetFields();
        IEnumerable<string> texts = fields.Where(f => f.FieldType == typeof(Text)).Select(f => f.Name + "=" + ((Text)f.GetValue(script)).text);
        IEnumerable<string> shown = fields.Where(f => f.FieldType == typeof(GameObject) && ((GameObject)f.GetValue(script)).activeSelf).Select(f => f.Name);
        Console.WriteLine("[" + levels[Application.loadedLevel] + "] " + string.Join(" ", texts) + " | shown: " + string.Join(" ", shown));
    }
}
