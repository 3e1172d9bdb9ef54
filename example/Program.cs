// The host's part: builds SampleScene and the "Prefabs/next" prefab as Unity's files would hold them, loads
// the scene, then plays one command a line from standard input (see README).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Run(Console.In);
    }

    /// <summary>
    /// Registration comes first because LoadScene only records the name; the next Frame(0) tears
    /// down the roots, calls BuildScene, then sends Awake and Start. Each input line gets a
    /// zero-length frame and a listing, and reading stops at end of input or once exit sets
    /// finished.
    /// </summary>
    public static void Run(TextReader input)
    {
        Host.scenes["SampleScene"] = BuildScene;
        // Register takes the prefab out of the root list, so the scene load doesn't mark it
        // destroyed and it never shows in listings or Find.
        Resources.Register("Prefabs/next", BuildPrefab());
        SceneManager.LoadScene("SampleScene");
        Host.Frame(0);
        Show();
        string line;
        while (!AndroidActivity.current.finished && (line = input.ReadLine()) != null)
        {
            try
            {
                // At most three parts, so the argument keeps its spaces: "Forest Next The wolf
                // waits." gives Forest, Next and "The wolf waits.".
                Command(line.Trim().Split(' ', 3));
            }
            catch (Exception e)
            {
                // Reflection wraps thrown exceptions, so the inner message is printed; the failed
                // command still gets its frame and listing.
                Console.WriteLine((e.InnerException ?? e).Message);
            }
            Host.Frame(0);
            Show();
        }
    }

    static void Command(string[] words)
    {
        if (words[0] == "wait")
        {
            decimal seconds = decimal.Parse(words[1], CultureInfo.InvariantCulture);
            // Steps of at most 0.1 s: "wait 0.25" gives Ceiling(2.5) = 3 frames of about 0.083 s,
            // and decimal keeps 0.3 × 10 at exactly 3. A zero or negative wait runs no frame.
            int frames = (int)Math.Ceiling(seconds * 10);
            for (int i = 0; i < frames; i++)
            {
                Host.Frame((float)(seconds / frames));
            }
            return;
        }
        // Only objects active in the hierarchy are found, so a button on a hidden panel is
        // reported rather than clicked.
        GameObject target = GameObject.Find(words[0]);
        if (!target)
        {
            Console.WriteLine("no shown object " + words[0]);
            return;
        }
        MonoBehaviour script = target.GetComponent<MonoBehaviour>();
        // The first MonoBehaviour is used, with a public method found by name; a missing script or
        // method ends in a null-reference exception that Run prints.
        MethodInfo method = script.GetType().GetMethod(words[1]);
        string argument = words.ElementAtOrDefault(2) ?? "";
        // Every parameter gets the same argument: an int parses it, a GameObject looks the name up
        // among all scene objects, hidden ones included, and any other type takes the string
        // itself.
        object[] args = method.GetParameters().Select(p => p.ParameterType == typeof(int) ? int.Parse(argument)
            : p.ParameterType == typeof(GameObject) ? Host.All().FirstOrDefault(g => g.name == argument) : (object)argument).ToArray();
        object result = method.Invoke(script, args);
        // Void methods return null and print nothing.
        if (result != null)
        {
            Console.WriteLine("-> " + result);
        }
    }

    // The shown objects, indented, with each Text's text.
    static void Show()
    {
        Console.WriteLine("[shown]");
        Host.roots.ForEach(g => Show(g, ""));
    }

    /// <summary>
    /// An inactive object is skipped together with its whole subtree.
    /// </summary>
    static void Show(GameObject g, string indent)
    {
        if (g.activeSelf)
        {
            Text text = g.GetComponent<Text>();
            Console.WriteLine(indent + g.name + (text ? " \"" + text.text + "\"" : ""));
            foreach (Transform child in g.transform)
            {
                Show(child.gameObject, indent + "  ");
            }
        }
    }

    static GameObject Make(string name, GameObject parent, bool shown = true)
    {
        var g = new GameObject(name);
        g.SetActive(shown);
        if (parent)
        {
            g.transform.parent = parent.transform;
        }
        return g;
    }

    static void Button(GameObject g, GameObject parentGO, GameObject nextGO)
    {
        ButtonOnClick button = g.AddComponent<ButtonOnClick>();
        button.parentGO = parentGO;
        button.nextGO = nextGO;
    }

    /// <summary>
    /// Host.Frame calls this on every load of SampleScene, so a restart rebuilds everything. Panels
    /// made inactive get no Awake or Start until shown.
    /// </summary>
    static void BuildScene()
    {
        var canvas = Make("SORFCanvas", null);
        var menu = Make("Menu", null);
        var intro = Make("Intro", null, false);
        var story = Make("Story", null, false);
        var story2 = Make("Story2", null, false);
        var end = Make("End", null, false);
        Make("Health", null, false).AddComponent<Health>();
        Make("Constant", null).AddComponent<Constant>();

        canvas.AddComponent<Animator>();
        Button(Make("failedTryAgain", canvas, false), null, null);
        Button(Make("successTryAgain", canvas, false), null, null);

        MusicManager music = menu.AddComponent<MusicManager>();
        music.kf = Make("kf", menu);
        music.ys = Make("ys", menu);
        music.moreBtn = Make("moreBtn", menu);
        music.music_on = Make("music_on", menu);
        music.music_off = Make("music_off", menu);
        Button(Make("Start", menu), menu, intro);

        var introText = Make("IntroText", intro);
        TextShow show = introText.AddComponent<TextShow>();
        show.uiText = introText.AddComponent<Text>();
        show.parentGO = intro;
        show.nextGO = story;
        show.words = "Night falls. Two paths lie ahead.";

        Button(Make("Forest", story), story, story2);
        Button(Make("River", story), story, end);
        Button(Make("Castle", story2), story2, end);
        Button(Make("Door", story2), story2, end);
        Button(Make("Potion", story2), null, null);
    }

    /// <summary>
    /// Instantiate remaps a copy's fields, so a clone's uiText and title point at the clone's own
    /// Text and Title children.
    /// </summary>
    static GameObject BuildPrefab()
    {
        var next = Make("next", null);
        TextShow show = next.AddComponent<TextShow>();
        show.uiText = Make("Text", next).AddComponent<Text>();
        show.title = Make("Title", next).AddComponent<Text>();
        return next;
    }
}
