/*
 * Drives the loaded scene from text commands and prints what changed after each one. The
 * constructor steps the engine once and takes a first report, so every later report prints only
 * differences from the one before. Do splits a line into words and hands them to Command. When
 * parsing or a reflective call throws one of the listed exceptions, Do prints the command list; it
 * runs Report either way. Report compares each screen's open state and Animator trigger count with
 * the snapshot kept in seen, and the current set of Rigidbody objects with the set kept in bodies.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: plays the loaded scene from typed commands, one a line, and reports the
/// screens that open and close, the animations that they are given, and the bodies that arrive on
/// the board or leave it.
/// </summary>
public class Host
{
    /// <summary>
    /// Printed when a line cannot be understood, so it has to stay in step with the cases that
    /// Command handles.
    /// </summary>
    public const string Commands = "commands: wait S | tap X Y | key NAME | click Class.Method [N] | front TAG | side TAG | hit TAG | state";

    public Scene scene = Scene.Load();
    /// <summary>
    /// The state of each screen at the last report: whether it counted as open, and how many
    /// Animator triggers it had. A screen not yet recorded reads as the default (false, 0).
    /// </summary>
    Dictionary<GameObject, (bool open, int triggers)> seen = new Dictionary<GameObject, (bool, int)>();
    /// <summary>
    /// The Rigidbodies found at the last report. They are compared with the current set to print
    /// arrivals and removals.
    /// </summary>
    HashSet<Rigidbody> bodies = new HashSet<Rigidbody>();

    public Host()
    {
        // The engine is stepped once before the first snapshot, so the baseline is the scene after
        // one step rather than the scene as Build left it.
        Engine.Step();
        Report();
    }

    public void Do(string line)
    {
        try
        {
            // RemoveEmptyEntries keeps repeated spaces from producing empty words. An empty line
            // gives an empty array, whose FirstOrDefault is null, and null falls to the default
            // case.
            Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is InvalidOperationException || e is NullReferenceException || e is TargetParameterCountException || e is TargetException)
        {
            // These cases end here: a missing word (IndexOutOfRange), a bad number (Format), an
            // unknown key name or a wrong argument type (Argument), no class of that name
            // (InvalidOperation from First), an unknown method (NullReference on a null
            // MethodInfo), the wrong argument count, or no such component in the scene (Target).
            // Any other exception propagates out of Do.
            Console.WriteLine(Commands);
        }
        // Runs even after a failed command, so any partial effects are still reported.
        Report();
    }

    void Command(string[] words)
    {
        switch (words.FirstOrDefault())
        {
            case "wait":
                // Seconds are parsed with the invariant culture, so "0.5" reads the same under any
                // locale.
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "tap":
                // The point takes its x and y from the line and z 0, and is passed together with
                // the board.
                Input.Touch(new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0), scene.Board);
                Engine.Step();
                break;
            case "key":
                // Enum.Parse is case-sensitive here, so the name must match a KeyCode member
                // exactly, such as "Escape".
                Input.Hold(Enum.Parse<KeyCode>(words[1]));
                Engine.Step();
                break;
            case "click":
                // For "click Type.Method 2 3", the words after the target are parsed as ints and
                // boxed, giving {2, 3} as the arguments. Unlike tap and key, no engine step
                // follows.
                Click(words[1].Split('.'), words.Skip(2).Select(int.Parse).Cast<object>().ToArray());
                break;
            case "front":
                // front passes the colliders themselves to OnTriggerEnter. side and hit wrap them
                // in a Collision for OnCollisionExit and OnCollisionEnter.
                Physics(words[1], scene.Front, "OnTriggerEnter", c => c);
                break;
            case "side":
                Physics(words[1], scene.Sides, "OnCollisionExit", c => new Collision(c));
                break;
            case "hit":
                Physics(words[1], scene.Sides, "OnCollisionEnter", c => new Collision(c));
                break;
            case "state":
                Console.WriteLine("coins " + scene.Coins.text + " | gems " + scene.Gems.text + " | level " + scene.Level.text
                    + " | bar " + scene.LevelBar.text + " | " + scene.NextCoin.text + " | open: " + string.Join(", ", scene.Screens.Where(Open).Select(s => s.name)));
                break;
            default:
                Console.WriteLine(Commands);
                break;
        }
    }

    void Click(string[] target, object[] args)
    {
        // The type is matched by simple name among all types in GameManager's assembly. If two
        // namespaces share a name, the first type found wins.
        var type = typeof(GameManager).Assembly.GetTypes().First(t => t.Name == target[0]);
        // FindObjectOfType is called through reflection because the type is known only at run
        // time. If no such object exists, the instance call below gets a null target.
        var component = typeof(UnityEngine.Object).GetMethod("FindObjectOfType").MakeGenericMethod(type).Invoke(null, null);
        try
        {
            // GetMethod finds only public methods.
            type.GetMethod(target[1]).Invoke(component, args);
        }
        catch (TargetInvocationException e)
        {
            // An exception thrown inside the game's method is logged with its real cause instead
            // of producing the command list. Report still runs afterwards.
            Debug.LogException(e.InnerException);
        }
    }

    // The board's oldest object with a collider tagged so; of a body and its child that are both
    // tagged, the child, which holds the collider that reaches the triggers.
    void Physics(string tag, GameObject other, string message, Func<Collider, object> about)
    {
        // Tagged objects without a collider, such as the prize markers, are skipped, as are
        // objects the engine reports as gone.
        var tagged = GameObject.FindGameObjectsWithTag(tag).Where(go => go.GetComponent<Collider>() != null && !Engine.IsGone(go)).ToList();
        var target = tagged.FirstOrDefault(go => !tagged.Any(child => child.transform.parent == go.transform));
        if (target == null)
        {
            Console.WriteLine("nothing tagged " + tag + " on the board");
            return;
        }
        var collider = target.GetComponent<Collider>();
        // Both sides are told. The fixed object (Front or Sides) hears about the target's collider
        // first, and then the target's body hears about the fixed object's collider.
        Engine.Send(other, message, about(collider));
        Engine.SendToBody(collider, message, about(other.GetComponent<Collider>()));
    }

    static bool Open(GameObject screen)
    {
        var animator = screen.GetComponent<Animator>();
        // An animated screen counts as open only if its last trigger is "Activate". One with no
        // triggers, or with [Activate, Deactivate], counts as closed even while active.
        return screen.activeInHierarchy && (animator == null || animator.triggers.LastOrDefault() == "Activate");
    }

    void Report()
    {
        foreach (var screen in scene.Screens)
        {
            var animator = screen.GetComponent<Animator>();
            var now = (Open(screen), animator?.triggers.Count ?? 0);
            seen.TryGetValue(screen, out var before);
            // New triggers take precedence over an open or close change in the same report. Only
            // the triggers added since the last report are printed: a count that went from 2 to 4
            // prints the last two.
            if (animator != null && now.Item2 > before.triggers)
            {
                Console.WriteLine("[animate] " + screen.name + ": " + string.Join(", ", animator.triggers.Skip(before.triggers)));
            }
            else if (now.Item1 != before.open)
            {
                // An opened screen is printed together with the visible text beneath it.
                Console.WriteLine((now.Item1 ? "[open] " : "[close] ") + screen.name + (now.Item1 ? Texts(screen) : ""));
            }
            seen[screen] = now;
        }
        // The set is built by object identity, so a body destroyed and re-spawned under the same
        // name counts as a removal and an arrival.
        var onBoard = UnityEngine.Object.FindObjectsOfType<Rigidbody>().ToHashSet();
        foreach (var body in onBoard.Except(bodies))
        {
            Console.WriteLine("[board] " + body.gameObject.name + " tagged " + body.tag + " at " + body.transform.position);
        }
        foreach (var body in bodies.Except(onBoard))
        {
            Console.WriteLine("[board] " + body.gameObject.name + " removed");
        }
        bodies = onBoard;
    }

    static string Texts(GameObject go)
    {
        var text = go.GetComponent<Text>();
        // The object's own text is included only when it is not empty, with line breaks flattened
        // to spaces. Active children follow in order, recursively. activeSelf is checked rather
        // than activeInHierarchy, so an inactive child's whole subtree is skipped.
        var own = text != null && text.text != "" ? " | " + text.text.Replace("\n", " ") : "";
        return own + string.Concat(Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject)
            .Where(child => child.activeSelf).Select(Texts));
    }
}
