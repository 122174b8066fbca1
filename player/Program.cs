// The console player: does the engine's part for the game's scripts (builds each scene, runs frames, passes on typed input).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Reads console commands one line at a time and turns each into engine calls: frames advanced with
/// a fixed step, a key press, a button or dropdown handler run directly, collision or trigger
/// messages, an orientation change, or a printout of the scene.
/// </summary>
static class Program
{
    /// <summary>
    /// The fixed step of every frame the player runs, 1/60 s; wait converts seconds into a count of
    /// these, so wait 2 runs 120 frames.
    /// </summary>
    const float frame_time = 1f / 60;

    /// <summary>
    /// The culture is fixed first so every later parse and print of a number uses one format; the
    /// engine hooks are set before Engine.start receives the data folder and the start scene; then
    /// commands run until the engine quits or input ends.
    /// </summary>
    static void Main(string[] args)
    {
        // Invariant culture makes float.Parse read wait 0.5 with a dot, and makes printed vectors
        // and volumes use a dot, whatever the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The first argument overrides the data folder; without one it is CarStunts under the
        // user's local application data folder.
        string data_dir = args.Length > 0 ? args[0]
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CarStunts");
        Engine.build_list = Scenes.build_list;
        Engine.build_scene = Scenes.build;
        // The second argument names the start scene; without it the first entry of build_list,
        // Loading, is used.
        Engine.start(data_dir, args.Length > 1 ? args[1] : Scenes.build_list[0]);
        Console.WriteLine("commands: wait SECONDS, key Escape, click NAME, pick NAME N, touch A B, orient NAME, show");
        string line;
        // ReadLine returns null at end of input, which ends the loop as quitting does; each line
        // is trimmed and split on spaces with empty pieces dropped, so "click   Play" gives two
        // words.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
        // Preferences are saved once, after the loop, however it ended.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// An empty line does nothing and an unknown first word prints a message; a PlayerError prints
    /// its own message, and any other exception, such as a missing second word or an unparsable
    /// number or enum name, prints the usage line instead.
    /// </summary>
    static void run(string[] words)
    {
        if (words.Length == 0)
            return;
        // No input reaches a scene before its scripts have started.
        Engine.start_scripts();
        try
        {
            switch (words[0])
            {
                case "wait":
                    // Seconds are rounded to whole frames: wait 1.5 gives 1.5 / (1/60) = 90
                    // frames, wait 0.01 gives 0.6, rounded to 1, and wait 0.005 gives 0.3, rounded
                    // to 0, so no frame runs.
                    int frames = (int)Math.Round(float.Parse(words[1]) / frame_time);
                    // Stops early once a frame sets Engine.quit, so no frame runs after quitting.
                    for (int i = 0; i < frames && !Engine.quit; i++)
                        Engine.frame(frame_time);
                    break;
                case "key":
                    // The key name must match a KeyCode member exactly, such as Escape; one frame
                    // follows the press so per-frame code can react before the next command.
                    Engine.press(Enum.Parse<KeyCode>(words[1]));
                    Engine.frame(frame_time);
                    break;
                case "click":
                    // A click runs the button's onClick at once, without advancing a frame; a
                    // button with no action wired makes script log a NullReferenceException.
                    var button = find(words[1]).GetComponent<Button>();
                    if (button == null)
                        Console.WriteLine(words[1] + " is not a button");
                    else
                        script(button.onClick);
                    break;
                case "pick":
                    var dropdown = find(words[1]);
                    // The value is set before onValueChanged runs, so the handler sees the new
                    // value: pick Quality 2 sets 2 and then runs the handler wired in Scenes. An
                    // object lacking either component ends in an exception and the usage line.
                    dropdown.GetComponent<Dropdown>().value = int.Parse(words[2]);
                    script(dropdown.GetComponent<DropdownEvent>().onValueChanged);
                    break;
                case "touch":
                    touch(find(words[1]), find(words[2]));
                    break;
                case "orient":
                    // The name must match a ScreenOrientation member.
                    Screen.orientation = Enum.Parse<ScreenOrientation>(words[1]);
                    // ToList takes a snapshot, so handlers that create or remove objects don't
                    // change the sequence being walked; only objects active in the hierarchy get
                    // the message.
                    foreach (var go in Engine.objects.ToList())
                        if (go.activeInHierarchy)
                            Engine.send(go, "OnRectTransformDimensionsChange");
                    break;
                case "show":
                    show();
                    break;
                default:
                    Console.WriteLine("unknown command " + words[0]);
                    break;
            }
        }
        catch (PlayerError e)
        {
            // Input errors raised by find and touch print their message alone.
            Console.WriteLine(e.Message);
        }
        catch (Exception)
        {
            // Reached by a missing argument or an unparsable number, key or orientation name.
            Console.WriteLine("usage: wait SECONDS, key Escape, click NAME, pick NAME N, touch A B, orient NAME, show");
        }
    }

    // What a wired button runs is the game's code: an exception there is printed, as the engine does.
    static void script(Action action)
    {
        // Caught here so an exception from game code is logged rather than reaching run, where it
        // would print the usage line as if the command were wrong.
        try { action(); }
        catch (Exception e) { Debug.LogException(e); }
    }

    /// <summary>
    /// Marks errors in the typed command, as against failures in game code, so run prints the
    /// message itself.
    /// </summary>
    class PlayerError : Exception
    {
        public PlayerError(string message) : base(message) { }
    }

    static GameObject find(string name)
    {
        // Names repeat in a scene (each level has Menu and Restart buttons in three dialogs), so
        // which object a name reaches is whatever GameObject.Find returns.
        var go = GameObject.Find(name);
        if (go == null)
            throw new PlayerError("no active object " + name);
        return go;
    }

    // A trigger on either side makes it OnTriggerEnter; else OnCollisionEnter and OnCollisionStay, on both.
    static void touch(GameObject a, GameObject b)
    {
        var collider_a = a.GetComponent<Collider>();
        var collider_b = b.GetComponent<Collider>();
        // Checked before sending, so no message goes out unless both colliders exist.
        if (collider_a == null || collider_b == null)
            throw new PlayerError("both objects need a collider");
        if (collider_a.isTrigger || collider_b.isTrigger)
        {
            // Each side is told about the other's collider, a first and then b.
            Engine.send(a, "OnTriggerEnter", collider_b);
            Engine.send(b, "OnTriggerEnter", collider_a);
            return;
        }
        // Both messages go out at once, Enter before Stay, each to a and then b.
        foreach (var message in new[] { "OnCollisionEnter", "OnCollisionStay" })
        {
            // The Collision holds the other side's collider, with that object's position as its
            // single contact point.
            Engine.send(a, message, new Collision(collider_b, b.transform.position));
            Engine.send(b, message, new Collision(collider_a, a.transform.position));
        }
    }

    /// <summary>
    /// Prints the active scene's name, time scale and master volume, then one line per active
    /// object in Engine.objects order, indented two spaces per ancestor and listing only values
    /// that differ from a default: a child of HUD named Pause with a Button and no transform change
    /// prints as "  Pause [button]".
    /// </summary>
    static void show()
    {
        Console.WriteLine("== scene " + SceneManager.GetActiveScene().name + ", time scale " + Time.timeScale + ", volume " + AudioListener.volume);
        foreach (var go in Engine.objects.Where(o => o.activeInHierarchy))
        {
            var line = go.name;
            for (var t = go.transform.parent; t != null; t = t.parent)
                line = "  " + line;
            var position = go.transform.position;
            var angles = go.transform.eulerAngles;
            var scale = go.transform.localScale;
            // Position and rotation appear only when some axis is non-zero, scale only when some
            // axis differs from 1.
            if (position.x != 0 || position.y != 0 || position.z != 0)
                line += " at " + position;
            if (angles.x != 0 || angles.y != 0 || angles.z != 0)
                line += " rot " + angles;
            if (scale.x != 1 || scale.y != 1 || scale.z != 1)
                line += " scale " + scale;
            if (go.GetComponent<Button>() != null)
                line += " [button]";
            var text = go.GetComponent<Text>();
            if (text != null)
                line += " \"" + text.text + "\"";
            var slider = go.GetComponent<Slider>();
            // 0.## keeps up to two decimals: 0.5 prints 0.5, 0.333 prints 0.33 and 1 prints 1.
            if (slider != null)
                line += " value " + slider.value.ToString("0.##");
            var dropdown = go.GetComponent<Dropdown>();
            if (dropdown != null)
                line += " value " + dropdown.value;
            var image = go.GetComponent<Image>();
            if (image != null && image.sprite != null)
                line += " sprite " + image.sprite.name;
            // Fill shows only below 1, with up to three decimals, so 0.25 prints fill 0.25.
            if (image != null && image.fillAmount < 1)
                line += " fill " + image.fillAmount.ToString("0.###");
            var audio = go.GetComponent<AudioSource>();
            if (audio != null)
                line += " audio " + (audio.isPlaying ? "playing" : "stopped") + " volume " + audio.volume + " pitch " + audio.pitch;
            Console.WriteLine(line);
        }
    }
}

// A UI button's wiring, as a Unity scene's onClick holds it.
class Button : Component
{
    /// <summary>
    /// One delegate per button, set by Scenes.button; the click command finds it by type and runs
    /// it through Program.script.
    /// </summary>
    public Action onClick;
}

// A dropdown's wiring, as a Unity scene's onValueChanged holds it.
class DropdownEvent : Component
{
    /// <summary>
    /// Kept apart from Dropdown; the pick command sets Dropdown.value first and then runs this.
    /// </summary>
    public Action onValueChanged;
}
