/*
 * Runs the game without the engine's own player. Start resets the Engine with a seed and a prefs
 * file, registers the levels built in code and opens MainMenu. Each typed line is matched on its
 * verb and word count. It becomes a simulated mouse press, the Escape key, a SendMessage call,
 * simulated seconds, a text dump of the scene, a sign-in or the start of a multiplayer match. Most
 * commands end by stepping two frames, so their effect, including any level they loaded, shows up
 * in the next show.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Does the engine's part: starts the game at MainMenu and turns typed commands into mouse presses,
/// keys, messages and frames of simulated time.
/// </summary>
public static class Host
{
    public const string usage = "commands: click NAME | drag NAME X1 Y1 X2 Y2 | key escape | send NAME METHOD | wait SECONDS | show | signin NAME | mp | quit";

    public static void Start(string prefsFile, int seed)
    {
        Engine.Reset(seed, prefsFile);
        Levels.Register();
        Application.LoadLevel("MainMenu");
        Frames();
    }

    /// <summary>
    /// Runs one command; false once the game quits.
    /// </summary>
    public static bool Execute(string line)
    {
        // Runs of spaces count as one separator, so "wait  2" still has two words.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        // The verb and word count form the key: "drag Puck 0 0 0 5" becomes "drag/6". A known verb
        // with the wrong number of words falls to default and prints the usage.
        switch (words[0] + "/" + words.Length)
        {
            case "click/2":
                Press(words[1], null, null);
                break;
            case "drag/6":
                Press(words[1], Position(words, 2), Position(words, 4));
                break;
            // Escape is the only key accepted. Any other key word falls to the usage.
            case "key/2" when words[1] == "escape":
                Engine.PressKey(KeyCode.Escape);
                Frames();
                break;
            case "send/3":
                // If the object is missing, Object reports it and no message is sent, but the
                // frames still run.
                Object(words[1])?.SendMessage(words[2]);
                Frames();
                break;
            case "wait/2":
                // The number is parsed with the invariant culture, so a decimal point is written
                // as a dot, as in "wait 1.5".
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "show/1":
                Console.Write(Show());
                break;
            case "signin/2":
                // The name serves as both id and user name, so it is also the pid that MPHandler
                // stores for this player.
                Social.localUser.id = words[1];
                Social.localUser.userName = words[1];
                break;
            // This case must stay above the plain mp/1 case: the first matching case wins, and
            // StartMatch reads the signed-in id.
            case "mp/1" when Social.localUser.id == null:
                Console.WriteLine("signin first: a match is played by a signed-in user");
                break;
            case "mp/1":
                MPHandler.Instance().StartMatch();
                Frames();
                break;
            case "quit/1":
                return false;
            default:
                Console.WriteLine(usage);
                break;
        }
        // A command may have asked the engine to quit, and that ends the command loop just as
        // "quit" does.
        return !Engine.quitRequested;
    }

    /// <summary>
    /// The frame of the command, and one more so that a level it loaded has started.
    /// </summary>
    private static void Frames()
    {
        Engine.Step();
        Engine.Step();
    }

    private static Vector3 Position(string[] words, int first)
    {
        return new Vector3(float.Parse(words[first], CultureInfo.InvariantCulture), float.Parse(words[first + 1], CultureInfo.InvariantCulture), 0);
    }

    private static GameObject Object(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            Console.WriteLine("no active object " + name);
        }
        return go;
    }

    /// <summary>
    /// A press on the object (at its position, or at a given point), and a release where given.
    /// </summary>
    private static void Press(string name, Vector3? at, Vector3? release)
    {
        GameObject go = Object(name);
        if (go == null)
        {
            return;
        }
        // Without a given point, the press lands on the object's own position.
        Input.mousePosition = at ?? go.transform.position;
        go.SendMessage("OnMouseDown");
        // Only drag gives a release point, so click sends OnMouseDown alone.
        if (release != null)
        {
            Input.mousePosition = release.Value;
            go.SendMessage("OnMouseUp");
        }
        Frames();
    }

    /// <summary>
    /// The level's name and its active objects with position, sprite, colour, text, animator
    /// values and particles played.
    /// </summary>
    public static string Show()
    {
        var text = new StringBuilder("level " + Application.loadedLevelName + "\n");
        foreach (GameObject go in Engine.ActiveObjects())
        {
            string path = go.name;
            // Parent names are added in front up to the root, so a face's eye shows as Blink/Eye.
            for (Transform p = go.transform.parent; p != null; p = p.parent)
            {
                path = p.gameObject.name + "/" + path;
            }
            var parts = new List<string> { path, go.transform.position.ToString() };
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            if (sprite != null)
            {
                parts.Add(sprite.enabled ? "sprite=" + (sprite.sprite == null ? "-" : sprite.sprite.name) : "hidden");
                // White, with r, g and b each 1, sums to 3 and is left out, so only tinted sprites
                // list a colour.
                if (sprite.color.r + sprite.color.g + sprite.color.b < 3)
                {
                    parts.Add("color=" + sprite.color);
                }
            }
            if (go.GetComponent<TextMesh>() != null)
            {
                parts.Add("text=\"" + go.GetComponent<TextMesh>().text + "\"");
            }
            if (go.GetComponent<Animator>() != null)
            {
                // Every bool the animator holds is listed as name=value.
                foreach (KeyValuePair<string, bool> value in go.GetComponent<Animator>().bools)
                {
                    parts.Add(value.Key + "=" + value.Value);
                }
            }
            if (go.GetComponent<ParticleSystem>() != null && go.GetComponent<ParticleSystem>().isPlaying)
            {
                parts.Add("particles played");
            }
            text.AppendLine("  " + string.Join(" ", parts));
        }
        return text.ToString();
    }
}
