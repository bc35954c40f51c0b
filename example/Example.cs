// The start: does the engine's part. It builds, in code, the objects that the game's scene holds,
// then plays it from commands typed one a line, at 60 frames a second.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
    /// <summary>
    /// Set once by Build and read by Status, so Status and Run need Build to have run first.
    /// </summary>
    private static Text ballCount, startLevel, endLevel, current, best, center, chrono, again;
    private static CanvasGroup bestGroup;
    private static GameObject revive;
    private static Transform pivot;

    /// <summary>
    /// Builds the scene once, then answers each input line with Run's report until input ends, when
    /// ReadLine returns null.
    /// </summary>
    public static void Main()
    {
        Build();
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.WriteLine(Run(line));
    }

    /** The scene, as the engine loads it: the serialized fields are set before Awake. */
    public static void Build()
    {
        new GameObject("Camera", typeof(Camera)).transform.position = new Vector3(0, 1, -3);
        Add<Controller>(new GameObject("Controller"));
        Add<Animatronic>(new GameObject("Animatronic"));
        // Kept so that Status can report the pivot's turn and height.
        pivot = Add<Pivot>(new GameObject("Pivot")).transform;
        // Being a child of the pivot, the tower moves and turns whenever the pivot does.
        Add<Tower>(Child(pivot, "Tower"));

        var shooter = new GameObject("Shooter");
        shooter.transform.position = new Vector3(0, 0.2f, -2);
        Child(shooter.transform, "ShooterBall", typeof(MeshRenderer));
        ballCount = new GameObject("BallCount", typeof(Text)).GetComponent<Text>();
        revive = new GameObject("ReviveBtn", typeof(Button));
        revive.SetActive(false);
        // The Shooter's fields "text" and "ReviveBtn" are set before its Awake, and its Revive
        // method becomes the listener of the revive button. The button starts inactive, and
        // GameObject.Find skips inactive objects, so "click ReviveBtn" fails until something
        // activates it.
        revive.GetComponent<Button>().onClick.AddListener(Add<Shooter>(shooter, "text", ballCount, "ReviveBtn", revive).Revive);

        // Children read by Progression.Awake: 0, 1 and 3 coloured images (3 holding the level's
        // text), 2 the bar (best fill, best tick, current fill, current tick), 4 the end badge.
        var progression = new GameObject("Progression").transform;
        // Each SetParent appends the child as the last sibling. Reordering these calls therefore
        // changes which index Progression reads as each part.
        Child(progression, "Left", typeof(Image));
        Child(progression, "Right", typeof(Image));
        var bar = Child(progression, "Bar").transform;
        Child(bar, "BestFill", typeof(Image));
        // Status reads this CanvasGroup's alpha: at 0 it reports the best as hidden.
        var bestTick = Child(bar, "BestTick", typeof(RectTransform), typeof(CanvasGroup)).transform;
        Child(bestTick, "BestMark", typeof(Image));
        best = Child(bestTick, "BestText", typeof(Text)).GetComponent<Text>();
        bestGroup = bestTick.GetComponent<CanvasGroup>();
        Child(bar, "CurrentFill", typeof(Image));
        current = Child(Child(bar, "CurrentTick", typeof(RectTransform), typeof(Image)).transform, "CurrentText", typeof(Text)).GetComponent<Text>();
        startLevel = Child(Child(progression, "StartBadge", typeof(Image)).transform, "StartText", typeof(Text)).GetComponent<Text>();
        endLevel = Child(Child(progression, "EndBadge", typeof(Image)).transform, "EndText", typeof(Text)).GetComponent<Text>();
        // Added only after every child exists, since its Awake reads them.
        Add<Progression>(progression.gameObject);

        var centerText = new GameObject("CenterText", typeof(Text));
        // The axis is in place before the ScaleModifier's Awake runs.
        Add<ScaleModifier>(centerText, "axis", ScaleModifier.Axis.XY);
        center = Add<CenterText>(centerText).GetComponent<Text>();
        chrono = Add<Chrono>(new GameObject("Chrono", typeof(Text))).GetComponent<Text>();
        again = new GameObject("AgainText", typeof(Text)).GetComponent<Text>();
        // Status reports "try again" as hidden until AgainText.Show enables the Text.
        again.enabled = false;
        Add<AgainText>(again.gameObject);
        Add<VoiceManager>(new GameObject("VoiceManager", typeof(AudioSource)), "shootClip", new AudioClip { name = "shoot (blank placeholder)" });
        Add<Premium>(new GameObject("Premium"));
        Add<PremiumButton>(new GameObject("PremiumButton", typeof(Button)));
        Add<RestorePurchasesButton>(new GameObject("RestorePurchasesButton", typeof(Button)));

        // Ball prefabs get a collider radius of 0.5 and Block prefabs 0.1.
        Prefab<Ball>(0.5f);
        Prefab<Block>(0.1f);
    }

    /// <summary>
    /// Returns the GameObject rather than its transform, so callers can reach either the transform
    /// or the components.
    /// </summary>
    private static GameObject Child(Transform parent, string name, params Type[] types)
    {
        var child = new GameObject(name, types);
        child.transform.SetParent(parent);
        return child;
    }

    /** Adds the script with its serialized fields, given as name and value pairs, set before Awake. */
    private static T Add<T>(GameObject gameObject, params object[] fields) where T : Component
    {
        // Deactivating the object around AddComponent holds back Awake until SetActive(active), so
        // the reflected field values are in place when Awake runs. Pairs are name then value:
        // Add<Shooter>(shooter, "text", ballCount, "ReviveBtn", revive) sets fields at i = 0 and i
        // = 2. An unknown field name makes GetField return null and SetValue throw.
        bool active = gameObject.activeSelf;
        gameObject.SetActive(false);
        var component = gameObject.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string) fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        gameObject.SetActive(active);
        return component;
    }

    /** An asset, not in the scene: an inactive object served to Resources.Load. */
    private static void Prefab<T>(float radius) where T : Component
    {
        // The prefab is made inactive before the script is added, so that script's Awake does not
        // run on the prefab itself.
        var prefab = new GameObject(typeof(T).Name, typeof(MeshRenderer), typeof(SphereCollider));
        prefab.SetActive(false);
        prefab.GetComponent<SphereCollider>().radius = radius;
        prefab.AddComponent<T>();
        Host.Register(prefab);
    }

    /** Carries out one command and returns what the player then sees, or why it could not. */
    public static string Run(string line)
    {
        // Empty entries are dropped, so "  wait   2" gives ["wait", "2"]. An empty line gives no
        // words and falls to the unknown-command reply.
        var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // Every command except wait acts and then advances exactly one frame.
            int frames = 1;
            switch (words.Length == 0 ? "" : words[0])
            {
                case "down":
                case "move":
                    // Both down and move press the pointer at X Y. The invariant culture makes
                    // "1.5" parse the same under any locale.
                    Host.SetPointer(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), true);
                    break;
                case "up":
                    // Releases the pointer where it already is.
                    Host.SetPointer(Input.mousePosition.x, Input.mousePosition.y, false);
                    break;
                case "wait":
                    // Seconds are turned into frames at 60 a second: "wait 0.5" gives 30. "wait 0"
                    // or a negative value gives no frames at all.
                    frames = (int) Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) * 60);
                    break;
                case "click":
                    // Find throws for a missing or inactive object. GetComponent gives null when
                    // the object has no Button.
                    var button = Find(words[1]).GetComponent<Button>();
                    if (button == null || !button.interactable)
                        return words[1] + " is not a button that can be clicked";
                    button.onClick.Invoke();
                    break;
                case "send":
                    // With only three words, the method is called with a null argument.
                    Find(words[1]).SendMessage(words[2], words.Length > 3 ? words[3] : null);
                    break;
                default:
                    return "unknown command: " + line + " (down X Y, move X Y, up, wait SECONDS, click NAME, send NAME METHOD [ARG])";
            }
            for (int i = 0; i < frames; i++)
                Host.Step(1 / 60f);
        }
        catch (Exception e)
        {
            // A missing word, such as "move 3", throws IndexOutOfRangeException and a bad number
            // throws FormatException. Both are reported here, using the inner exception's message
            // where one wraps the cause.
            return "cannot " + line + ": " + (e.InnerException ?? e).Message;
        }
        return Status();
    }

    private static GameObject Find(string name)
    {
        // GameObject.Find only finds active objects, hence the word "shown" in the error.
        var gameObject = GameObject.Find(name);
        if (gameObject == null)
            throw new ArgumentException("no object named " + name + " is shown");
        return gameObject;
    }

    /** What the player sees. */
    public static string Status()
    {
        // The angle is folded into [0, 360): for example -30 % 360 = -30, then +360 gives 330, and
        // % 360 keeps 330.
        return string.Format(CultureInfo.InvariantCulture,
            "level {0}>{1} | balls {2} | progress {3} | best {4} | center \"{5}\" | countdown \"{6}\" | try again {7} | revive {8} | angle {9:0.0} | height {10:0.00}",
            startLevel.text, endLevel.text, ballCount.enabled ? ballCount.text : "hidden", current.text,
            bestGroup.alpha > 0 ? best.text : "hidden", center.text, chrono.text, again.enabled ? "shown" : "hidden",
            revive.activeSelf ? "shown" : "hidden", ((pivot.eulerAngles.y % 360) + 360) % 360, pivot.position.y);
    }
}
