/*
 * Runs one game from the command line. The single argument picks a setup action from Games.All,
 * which is invoked on a cleared Host scene. Commands read from standard input then drive simulated
 * frames until input ends or a message beginning with die( is logged. Run parses each command, and
 * FindObject, Descendants and Show walk the active part of the transform tree.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: builds one game's objects and plays it from commands typed one a line,
/// until the game has logged die(N).
/// </summary>
public static class Program
{
    const string Usage = "commands: click NAME | tap X Y | move X Y | wait S | show | # comment";

    public static int Main(string[] args)
    {
        if (args.Length != 1 || !Games.All.ContainsKey(args[0]))
        {
            Console.WriteLine("unknown game '" + string.Join(" ", args) + "'; games: " + string.Join(", ", Games.All.Keys));
            return 1;
        }
        Host.Clear();
        Games.All[args[0]]();
        Console.WriteLine("started " + args[0] + "; " + Usage);
        bool over = false;
        // The handler is attached after the setup call, so a die( logged during setup is not seen.
        // One logged during a command stops the loop before the next line is read.
        Application.logMessageReceived += (message, stackTrace, type) => over |= message.StartsWith("die(");
        // One frame runs before any command, so the scene is already awake when the first command
        // arrives.
        Host.Step();
        string line;
        while (!over && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            Run(line);
        }
        return 0;
    }

    static void Run(string line)
    {
        // Example: 'tap 1.5 -2' gives the word tap and numbers [1.5, -2], so point is true. 'tap 1
        // x' gives [1, NaN], fails the when guard and falls to default.
        string[] words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        float[] numbers = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries)
            .Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
        bool point = numbers.Length == 2 && !numbers.Any(float.IsNaN);
        switch (words[0])
        {
            case "click":
                GameObject target = FindObject(rest);
                if (target == null) Console.WriteLine("no active object '" + rest + "'");
                else Host.Tap(target.transform.position);
                break;
            case "tap" when point:
                Host.Tap(new Vector3(numbers[0], numbers[1], 0));
                break;
            case "move" when point:
                Host.Move(new Vector3(numbers[0], numbers[1], 0));
                // Host.Move only sets the pointer position, so this extra frame lets the scene
                // react to the move.
                Host.Step();
                break;
            case "wait" when numbers.Length == 1 && !float.IsNaN(numbers[0]):
                Host.Wait(numbers[0]);
                break;
            case "show":
                foreach (GameObject root in Host.Roots) Show(root.transform, "");
                break;
            default:
                Console.WriteLine("unknown command '" + line + "'; " + Usage);
                break;
        }
    }

    /// <summary>The first active object of that name, or the one at that path ("a/b/c").</summary>
    public static GameObject FindObject(string path)
    {
        // A bare name matches any active object under an active root, searched depth first. A path
        // such as 'a/b/c' must start at an active root named a and go down through active children
        // b, then c.
        string[] parts = path.Split('/');
        IEnumerable<Transform> roots = Host.Roots.Where(g => g.activeSelf).Select(g => g.transform);
        IEnumerable<Transform> matches = (parts.Length == 1 ? roots.SelectMany(Descendants) : roots).Where(t => t.name == parts[0]);
        foreach (string part in parts.Skip(1))
            matches = matches.SelectMany(t => t.Cast<Transform>()).Where(t => t.gameObject.activeSelf && t.name == part);
        Transform hit = matches.FirstOrDefault();
        return hit == null ? null : hit.gameObject;
    }

    /// <summary>
    /// Pre-order: the transform itself, then the subtree of each active child. An inactive child
    /// hides its whole subtree.
    /// </summary>
    static IEnumerable<Transform> Descendants(Transform t)
    {
        yield return t;
        foreach (Transform child in t)
            if (child.gameObject.activeSelf)
                foreach (Transform d in Descendants(child)) yield return d;
    }

    static void Show(Transform t, string indent)
    {
        if (!t.gameObject.activeSelf) return;
        Vector3 p = t.position;
        Console.WriteLine(indent + t.name + string.Format(CultureInfo.InvariantCulture, " ({0:0.##}, {1:0.##})", p.x, p.y));
        foreach (Transform child in t) Show(child, indent + "  ");
    }
}
