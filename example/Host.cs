// Unity's and NGUI's part as a console: runs frames of 1/60 s and turns typed commands into
// NGUI's clicks, presses and slider moves.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// One frame's length; each click, press, release and slide is followed by one frame of this
    /// length, so its effects are visible before the next command is read.
    /// </summary>
    const float Step = 1 / 60f;

    // Loads scene 0 and runs its first frame, as the program's start.
    public static void Start()
    {
        Scenes.Register();
        Engine.Start(0);
        Engine.Frame(Step);
    }

    /// <summary>
    /// Splits the line on spaces, ignoring repeats, and picks the command by its first word; a
    /// blank line does nothing. A missing argument ("click" alone) throws IndexOutOfRangeException
    /// and a bad number ("wait x") FormatException, both caught below and reported as unreadable;
    /// any other exception is not caught here.
    /// </summary>
    public static void Execute(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            switch (words[0])
            {
                case "click": Touch(words[1], "OnClick", null); break;
                case "press": Touch(words[1], "OnPress", true); break;
                case "release": Touch(words[1], "OnPress", false); break;
                // Numbers are parsed with the invariant culture, so "0.5" reads the same whatever
                // the machine's locale; words after the needed arguments are ignored.
                case "slide": Slide(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)); break;
                case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                case "screen": Screen(); break;
                case "gizmos": Engine.DrawGizmos(); break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            Console.WriteLine("cannot read: " + line);
        }
    }

    // Runs frames for that long in real time, also while the game's time is paused.
    public static void Wait(float seconds)
    {
        // The frame count is the time divided by the step, rounded: wait 0.5 gives 30 frames, wait
        // 0.001 gives none. Each frame is given the unscaled step, and the engine scales game time
        // by Time.timeScale itself.
        for (int i = 0; i < Math.Round(seconds / Step); i++) Engine.Frame(Step);
    }

    /// <summary>
    /// Only objects active in the hierarchy count, so the buttons of a hidden menu are not found;
    /// with several of one name the first in the engine's list wins.
    /// </summary>
    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

    static void Touch(string name, string message, object argument)
    {
        var target = Find(name);
        if (target == null) Console.WriteLine("no active object named " + name);
        else
        {
            // DontRequireReceiver keeps a message that no script answers from being logged as an
            // error; the frame that follows lets the scripts' reactions take effect.
            target.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
            Engine.Frame(Step);
        }
    }

    static void Slide(string name, float value)
    {
        // The ?. covers a missing object, and GetComponent gives null for an object without a
        // UISlider, so both end in the same message.
        var slider = Find(name)?.GetComponent<UISlider>();
        if (slider == null) Console.WriteLine("no slider named " + name);
        else
        {
            slider.sliderValue = value;
            Engine.Frame(Step);
        }
    }

    // What the player sees: the menus and HUD, audio, and where the train and camera are.
    static void Screen()
    {
        // Only active root objects holding a sprite, label or slider somewhere below are printed,
        // which leaves out the track, train and sound objects.
        foreach (var root in Engine.Objects.Where(o => o.transform.parent == null && o.activeInHierarchy))
            if (root.GetComponentsInChildren<MonoBehaviour>().Any(IsWidget)) Show(root.transform, "");
        Console.WriteLine("audio " + (AudioListener.pause ? "paused" : "playing") + (AudioListener.volume == 0 ? ", muted" : ""));
        // Only the gameplay scenes have an object tagged Player, so in the menu no train or camera
        // line is printed.
        var train = GameObject.FindGameObjectWithTag("Player");
        if (train)
        {
            var parts = train.GetComponent<TrainController>().TrainParts;
            Console.WriteLine("train " + string.Join(", ", parts.Select(p => p.name + " at " + p.position)));
            Console.WriteLine("camera at " + GameObject.FindGameObjectWithTag("MainCamera").transform.position);
        }
    }

    static bool IsWidget(MonoBehaviour b) => b is UISprite || b is UILabel || b is UISlider;

    static void Show(Transform t, string indent)
    {
        // An inactive object is skipped together with its whole subtree.
        if (!t.gameObject.activeSelf) return;
        var go = t.gameObject;
        var line = indent + t.name + " at (" + F(t.position.x) + ", " + F(t.position.y) + ")";
        if (t.localScale.x != 1) line += " scale " + F(t.localScale.x);
        if (t.localEulerAngles.z != 0) line += " turned " + F(t.localEulerAngles.z);
        // The fill is shown only below 1, for example the loading bar, which starts at 0.
        if (go.GetComponent<UISprite>() is UISprite sprite) line += " sprite " + sprite.spriteName + (sprite.fillAmount < 1 ? " fill " + F(sprite.fillAmount) : "");
        if (go.GetComponent<UILabel>() is UILabel label) line += " \"" + label.text + "\"";
        if (go.GetComponent<UISlider>() is UISlider slider) line += " slider " + F(slider.sliderValue);
        // The is-string pattern leaves out a button whose normalSprite is null, and also an object
        // without the component.
        if (go.GetComponent<UIButton>()?.normalSprite is string normal) line += " button " + normal;
        if (go.GetComponent<UIImageButton>()?.normalSprite is string image) line += " button " + image;
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
    }

    /// <summary>
    /// Rounds to two places and drops trailing zeros: 1.50 prints as "1.5", 2 as "2". Adding 0f
    /// turns a negative zero, such as -0.004 rounded, into 0, so "-0" is never printed.
    /// </summary>
    static string F(float f) => (MathF.Round(f, 2) + 0f).ToString("0.##", CultureInfo.InvariantCulture);
}
