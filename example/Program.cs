/*
 * Runs the game's scripts without the engine. Build makes the Game scene in code and gives each
 * component its serialized fields by reflection while its object is still inactive, so Awake
 * already sees them when the object is switched on. Run then steps Engine.Frame at a fixed sixty
 * frames a second. Main builds with the default difficulties and runs the requested seconds (30
 * when none are given). It then prints each bot's stones, invokes every Flurry button's click,
 * raises the two cheat events and prints the saved money and the active scene's name. Main reads
 * these results through the Bots and FlurryButtons arrays that Build fills.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the game's scripts: builds the game scene in code, sets the serialized
/// fields as Unity's loader would, and runs frames. Nothing is drawn.
/// </summary>
public static class Example
{
    /// <summary>
    /// One frame lasts 1/60 s, so Run's log line, printed every 60 frames, comes once per simulated
    /// second.
    /// </summary>
    public const float FrameTime = 1f / 60;

    public static Bot[] Bots;
    public static FlurryButton[] FlurryButtons;

    public static void Main(string[] args)
    {
        Build();
        // The argument is parsed with the invariant culture, so "2.5" reads the same on any
        // locale; a non-number throws FormatException before any frame runs.
        Run(args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 30f);
        foreach (var bot in Bots)
        {
            foreach (var stone in bot.stones)
            {
                Console.WriteLine("Bot " + bot.myId + " stone at " + stone.transform.position);
            }
        }
        foreach (var flurryButton in FlurryButtons)
        {
            flurryButton.GetComponent<Button>().onClick.Invoke();
        }
        // Raises the add-money event with 1000, and the next line prints whatever its listeners
        // stored under MoneyKey.
        LANRIDORCheatGUI.PressAddMoney(1000);
        Console.WriteLine("Money: " + PlayerPrefs.GetInt(MoneyController.MoneyKey));
        LANRIDORCheatGUI.PressClearPrefs();
        Console.WriteLine("Money: " + PlayerPrefs.GetInt(MoneyController.MoneyKey) + ", scene: " + SceneManager.GetActiveScene().name);
    }

    public static void Run(float seconds)
    {
        // The bound is a float quotient: 30 seconds gives about 1800 frames.
        for (int frame = 1; frame <= seconds / FrameTime; frame++)
        {
            Engine.Frame(FrameTime);
            if (frame % 60 == 0)
            {
                // Time.time is the running sum of the frame deltas, so at frame 60 it prints "1s".
                Console.WriteLine(Time.time.ToString("F0", CultureInfo.InvariantCulture) + "s: camera at " + CameraController.Instance.transform.position);
            }
        }
    }

    /// <summary>Loads a new game scene; the bots take their difficulties from the given assets, or two defaults.</summary>
    public static void Build(params BotDifficult[] difficults)
    {
        // Gives Menu build index 0 and Game build index 1, and is set before the scene is loaded
        // below.
        Engine.BuildScenes = new[] { "Menu", "Game" };
        SceneManager.LoadScene("Game");
        if (difficults.Length == 0)
        {
            // One default per bot: an angle range of 0 to 3 with chances 30, 50 and 20, and a
            // range of 0 to 1 with chances 10, 70 and 20; each set of chances sums to 100.
            difficults = new[] { Difficult(0, 3, 30, 50, 20), Difficult(0, 1, 10, 70, 20) };
        }

        // The turn zone is at z 0, home at z 30 and the brush end at z 24, all on x 0, so the
        // brush end lies 6 units short of home.
        Spawn<PointsManager>("Points", "turnZonePoint", Point("Turn zone", 0), "homeZonePoint", Point("Home", 30),
            "brushEndPoint", Point("Brush end", 24));

        // A prefab never counts as live, so the Stone and Brushes components added to these two
        // get no Awake, Start or Update until a copy is instantiated.
        var stone = Engine.Prefab("Stone");
        stone.AddComponent<Stone>();
        var brushes = Engine.Prefab("Brushes");
        // The two brushes are children of the Brushes root, 0.5 to its left and 0.5 to its right.
        Serialize(brushes.AddComponent<Brushes>(), "brush1", Child(brushes, "Brush 1", -0.5f), "brush2", Child(brushes, "Brush 2", 0.5f));
        Spawn<ItemManager>("Items", "stones", new[] { stone }, "brushes", new[] { brushes });

        // Only the turn-zone view is instant, and all three views share angleOffset (10, 0, 0)
        // from Follow.
        Spawn<CameraController>("Camera", "followParams", new[]
        {
            Follow(CameraController.FollowType.turnZone, new Vector3(0, 2, -5), true),
            Follow(CameraController.FollowType.followBall, new Vector3(0, 2, -5), false),
            Follow(CameraController.FollowType.observeHome, new Vector3(0, 12, -4), false)
        });
        Spawn<TurnController>("Turns");
        Spawn<GBNHZinit>("SDK");
        Spawn<BalanceLoader>("Balance");
        Spawn<CheatsLogic>("Cheats");
        Spawn<MoneyController>("Money");
        Spawn<TCManager>("Plug-in");
        FlurryButtons = new[]
        {
            AddFlurryButton("Rate Us", FlurryButton.FlurryEvents.RateUs, FlurryButton.Window.win),
            AddFlurryButton("Restart", FlurryButton.FlurryEvents.RestartGame, FlurryButton.Window.menu)
        };

        Bots = new Bot[2];
        for (int id = 0; id < Bots.Length; id++)
        {
            // The arrow is built the way Spawn builds objects: it stays inactive while arrowBody
            // is set, so its Awake finds the body child at local x 0.
            var arrowObject = Inactive("Arrow " + id);
            var arrow = Serialize(arrowObject.AddComponent<Arrow>(), "arrowBody", Child(arrowObject, "Body", 0).gameObject);
            arrowObject.SetActive(true);

            var botObject = Inactive("Bot " + id);
            // Every bot gets the same difficults array object.
            var control = Serialize(botObject.AddComponent<BotControl>(), "arrow", arrow, "difficults", difficults);
            // BotControl and Bot are filled in before the object is activated, so both Awakes run
            // with the arrow, botControl and myId in place; Serialize still finds myId if a base
            // class declares it.
            Bots[id] = Serialize(botObject.AddComponent<Bot>(), "botControl", control, "myId", id);
            botObject.SetActive(true);
            // These calls come after activation, and so after Awake. With the two defaults, bot 0
            // takes index 0 and bot 1 takes index 1; a single given difficulty goes to both bots,
            // since 0 % 1 and 1 % 1 are both 0.
            Bots[id].SetHand(id);
            Bots[id].SetDifficult(id % difficults.Length);
        }
    }

    public static BotDifficult Difficult(float minAngle, float maxAngle, float lowChance, float middleChance, float highChance)
    {
        return new BotDifficult
        {
            minAngle = minAngle, maxAngle = maxAngle, lowPowerThrowChance = lowChance,
            middlePowerThrowChance = middleChance, highPowerThrowChance = highChance
        };
    }

    public static FlurryButton AddFlurryButton(string name, FlurryButton.FlurryEvents flurryEvent, FlurryButton.Window window)
    {
        var go = Inactive(name);
        go.AddComponent<Button>();
        // Button and FlurryButton both wait for SetActive before their Awake runs, and by then
        // flurryEvent and window are already set.
        var flurryButton = Serialize(go.AddComponent<FlurryButton>(), "flurryEvent", flurryEvent, "window", window);
        go.SetActive(true);
        return flurryButton;
    }

    /// <summary>An object built as Unity's loader does: inactive, its fields set, then activated.</summary>
    public static T Spawn<T>(string name, params object[] fields) where T : Component, new()
    {
        // The object starts inactive because AddComponent on a live object runs Awake at once,
        // before Serialize could set the fields.
        var go = Inactive(name);
        var component = Serialize(go.AddComponent<T>(), fields);
        go.SetActive(true);
        return component;
    }

    public static GameObject Inactive(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>Sets fields, public or private, from pairs of field name and value.</summary>
    public static T Serialize<T>(T target, params object[] fields)
    {
        // The arguments are read as name and value pairs, so an odd count throws
        // IndexOutOfRangeException on the last name.
        for (int i = 0; i < fields.Length; i += 2)
        {
            var type = target.GetType();
            FieldInfo field;
            // GetField does not return private fields declared on base classes, so the loop walks
            // up BaseType. A name that no class declares runs type to null, and the next call
            // throws NullReferenceException.
            while ((field = type.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) == null)
            {
                type = type.BaseType;
            }
            field.SetValue(target, fields[i + 1]);
        }
        return target;
    }

    private static Transform Point(string name, float z)
    {
        var point = new GameObject(name).transform;
        point.position = new Vector3(0, 0, z);
        return point;
    }

    private static Transform Child(GameObject parent, string name, float x)
    {
        var child = new GameObject(name).transform;
        // Parenting keeps the world position, which for a new object is the origin, so the local x
        // set next is the child's offset from its parent.
        child.parent = parent.transform;
        child.localPosition = new Vector3(x, 0, 0);
        return child;
    }

    private static CameraController.FollowParams Follow(CameraController.FollowType type, Vector3 offset, bool isInstant)
    {
        return new CameraController.FollowParams { type = type, offset = offset, angleOffset = new Vector3(10, 0, 0), isInstant = isInstant };
    }
}
