// What the engine's scene files and prefabs would hold, built in code: the objects, components,
// field values and hierarchy that the scripts look up, with blank placeholder art.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// Each builder runs inside Host.LoadScene while waking is suspended, so every object and field
/// below exists before any Awake; scripts are then woken from the active roots.
/// </summary>
public static class Scenes
{
    /// <summary>The HomeScript handler that each content's swipe is wired to.</summary>
    public static readonly Dictionary<string, string> PageHandlers = new Dictionary<string, string>
    {
        { "sContent", "pageChanged" }, { "dsContent", "pageChanged" }, { "ddContent", "p2Changed" }, { "arContent", "arenaPageChanged" },
    };

    /// <summary>
    /// Registration order is the build order kept in Host.sceneNames; SingleMode and VSMode share
    /// one builder, so both give the same match scene.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("HomeScene", Home);
        Host.RegisterScene("SingleMode", Match);
        Host.RegisterScene("VSMode", Match);
    }

    /// <summary>
    /// A null parent makes a root, and LoadScene destroys and wakes objects by their roots. An
    /// object made inactive keeps its whole subtree from running and from GameObject.Find.
    /// </summary>
    static GameObject Go(string name, GameObject parent, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return g;
    }

    static Text Label(GameObject parent, string name, string text = "", bool active = true)
    {
        var label = Go(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>Sets a field as the inspector would, private serialized ones included.</summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>A select button or its overlay: child 0 the price (its child 1 the Text), child 1
    /// the select label, child 2 the free (rate or like) label.</summary>
    static GameObject PriceButton(string name, GameObject parent, bool selectShown)
    {
        // Children are made in the order the summary gives, so their indices match it; Price and
        // Free start hidden, and only Select follows the argument.
        var button = Go(name, parent);
        var price = Go("Price", button, false);
        Go("Coin", price);
        // Coin is made first, so PriceText is child 1 of Price.
        Label(price, "PriceText");
        Go("Select", button, selectShown);
        Go("Free", button, false);
        return button;
    }

    /// <summary>A scroll-snap content, its button and overlay, each set on HomeScript by name.</summary>
    static void Selector(HomeScript home, GameObject parent, string content, string button, string overlay, int pages)
    {
        // The three name arguments are also HomeScript field names, as "sContent", "sBtn" and
        // "sOverlay" for the single panel. Each page under Pages holds a Picture at child 0 and a
        // Lock at child 1.
        var c = Go(content, parent);
        c.AddComponent<HorizontalScrollSnap>();
        var holder = Go("Pages", c);
        for (int i = 0; i < pages; i++)
        {
            var page = Go("Page" + i, holder);
            Go("Picture", page);
            Go("Lock", page);
        }
        Set(home, content, c);
        // The button is made with its Select label shown, the overlay with it hidden.
        Set(home, button, PriceButton(button, parent, true));
        Set(home, overlay, PriceButton(overlay, parent, false));
    }

    static void Toast(GameObject canvas)
    {
        // Home and Match each build their own Toast under their Canvas; the script is added after
        // its CanvasGroup and Message child.
        var toast = Go("Toast", canvas);
        toast.AddComponent<CanvasGroup>();
        Label(toast, "Message");
        toast.AddComponent<Toast>();
    }

    static void Home()
    {
        // Prefabs is an inactive root, so the templates under it never wake or run and
        // GameObject.Find cannot reach them; a clone made by Host.Clone is a root with the
        // template's own active flag, so it does run.
        var prefabs = Go("Prefabs", null, false);
        var canvas = Go("Canvas", null);
        var home = canvas.AddComponent<HomeScript>();
        home.Ads = Go("Ads", prefabs);
        home.Ads.AddComponent<Ads_Script>();
        home.bg_sound = Go("bg_sound", prefabs);
        // Seven placeholder clips, Clip0 to Clip6.
        home.bg_sound.AddComponent<SoundManager>().AudioFiles = Enumerable.Range(0, 7).Select(i => new AudioClip { name = "Clip" + i }).ToArray();

        home.homePanel = Go("HomePanel", canvas);
        home.coins = Label(home.homePanel, "Coins");
        home.adsButton = Go("RemoveAdsButton", home.homePanel);
        home.removeAds_Anim = home.adsButton.AddComponent<Animator>();
        home.leaderBtn = Go("LeaderboardButton", home.homePanel);
        home.music_on = Go("MusicOn", home.homePanel);
        home.music_off = Go("MusicOff", home.homePanel);
        home.share_btn = Go("ShareButton", home.homePanel);

        // Every panel but HomePanel and RemoveAdsPanel starts inactive.
        home.singlePanel = Go("SinglePanel", canvas, false);
        // Nine pages here and four for the arena below, the same counts as the wrestlers and
        // arenas that Match builds.
        Selector(home, home.singlePanel, "sContent", "sBtn", "sOverlay", 9);

        home.doublePanel = Go("DoublePanel", canvas, false);
        // Each row is prefix, content, button and overlay; the overlay names ssOverlay and
        // dsOverlay stand as the HomeScript fields are named. The loop fills p1Tx, p1nBtn, p1pBtn,
        // p1scroll and p1tick, and the same for p2.
        foreach (var side in new[] { new[] { "p1", "dsContent", "dsBtn", "ssOverlay" }, new[] { "p2", "ddContent", "ddBtn", "dsOverlay" } })
        {
            string p = side[0];
            // The field gets the label's GameObject, not its Text.
            Set(home, p + "Tx", Label(home.doublePanel, p + "Tx", p == "p1" ? "Player 1" : "Player 2").gameObject);
            Set(home, p + "nBtn", Go(p + "nBtn", home.doublePanel));
            Set(home, p + "pBtn", Go(p + "pBtn", home.doublePanel));
            var scroll = Go(p + "scroll", home.doublePanel);
            Set(home, p + "scroll", scroll);
            Set(home, p + "tick", Go(p + "tick", home.doublePanel, false));
            // Each side's selector is built under its scroll object, not directly under the panel.
            Selector(home, scroll, side[1], side[2], side[3], 9);
        }

        home.arenaPanel = Go("ArenaPanel", canvas, false);
        Selector(home, home.arenaPanel, "arContent", "arBtn", "arOverlay", 4);

        home.confirmPanel = Go("ConfirmPanel", canvas, false);
        home.confirmationTx = Label(home.confirmPanel, "ConfirmText");
        home.removeAds_Panel = Go("RemoveAdsPanel", canvas);
        Toast(canvas);
        // GameCenter sits on its own root, outside the Canvas.
        Go("GameCenter", null).AddComponent<GameCenter>();
    }

    static void Match()
    {
        var prefabs = Go("Prefabs", null, false);
        // Punch, GamePlay and EnvironmentInitializer all sit on this one ScriptManager object.
        var manager = Go("ScriptManager", null);
        var canvas = Go("Canvas", null);
        var ui = Go("UI", canvas);
        var fightButtons = Go("FightButtons", ui);

        var punch = manager.AddComponent<Punch>();
        // Each material is named after the Punch field it fills.
        foreach (var m in new[] { "player1m1", "player1m2", "player2m1", "player2m2" }) Set(punch, m, new Material { name = m });
        // Three blank 1×1 textures.
        punch.tlist = Enumerable.Range(0, 3).Select(i => (Texture)new Texture2D(1, 1)).ToArray();
        foreach (var p in new[] { "p1", "p2" })
        {
            // For p1 this sets p1b1 to p1b3 to the inactive fight buttons p1Punch, p1DoublePunch
            // and p1Move; b4, the Down button, sits on UI and starts shown only for p1.
            Set(punch, p + "b1", Go(p + "Punch", fightButtons, false));
            Set(punch, p + "b2", Go(p + "DoublePunch", fightButtons, false));
            Set(punch, p + "b3", Go(p + "Move", fightButtons, false));
            Set(punch, p + "b4", Go(p + "Down", ui, p == "p1"));
        }
        // The same Text also goes to GamePlay.coins below, so both scripts write one label.
        punch.coins = Label(ui, "Coins");
        punch.scorePanel = Go("ScorePanel", canvas, false);
        punch.scored = Label(punch.scorePanel, "Scored");
        punch.blueScore = Label(punch.scorePanel, "BlueScore");
        punch.redScore = Label(punch.scorePanel, "RedScore");
        var gameOver = Go("GameOverPanel", canvas, false);
        var box = Go("Box", gameOver);
        Go("Title", box);
        var result = Go("Result", box);
        Go("Icon", result);
        Label(result, "ResultText");
        punch.GameOverPanel = gameOver;
        punch.winStatus = Label(box, "WinStatus");
        // BlueScore and RedScore exist twice, on ScorePanel and in the game-over Box; the two
        // pairs are told apart only by these fields.
        punch.blueScore1 = Label(box, "BlueScore");
        punch.redScore1 = Label(box, "RedScore");
        punch.congratsMessage = Label(gameOver, "Congrats", "", false);
        punch.watchVidePanel = Go("WatchVideoPanel", canvas, false);

        var play = manager.AddComponent<GamePlay>();
        play.ui_Objects = ui;
        play.gameOverPanel = gameOver;
        play.pausePanel = Go("PausePanel", canvas, false);
        // This LeaderboardButton lies inside the inactive game-over panel.
        play.leaderboardButton = Go("LeaderboardButton", gameOver);
        play.coins = punch.coins;

        var environment = manager.AddComponent<EnvironmentInitializer>();
        // Fighter tags parts with these names PlayerDead and every other part player1Dead.
        environment.deadNames = new List<string> { "Head", "Chest", "Pelvis" };
        var effect = Go("HitEffect", prefabs);
        // Nine wrestlers, Wrestler1 to Wrestler9, all share one HitEffect template as their hands'
        // effect.
        environment.players = Enumerable.Range(1, 9).Select(i => Fighter("Wrestler" + i, prefabs, effect, environment.deadNames)).ToList();
        environment.animSumos = Enumerable.Range(1, 9).Select(i => AnimatedSumo("AnimatedSumo" + i, prefabs)).ToList();
        environment.arenas = Enumerable.Range(1, 4).Select(i => Arena("Arena" + i, prefabs)).ToList();

        var camera = Go("Main Camera", null);
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, -155, -8);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraScript>().speed = 10;
        Go("CenterObject", null).transform.position = new Vector3(0, -157.82f, 1.23f);
        Toast(canvas);
    }

    /// <summary>The player prefab: scripts on the root, body parts under its first child (head at
    /// 7, chest at 10), and the inactive model that ActivateSumo shows.</summary>
    static GameObject Fighter(string name, GameObject prefabs, GameObject effect, List<string> deadNames)
    {
        var root = Go(name, prefabs);
        var body = Go("Body", root);
        // names, x and y are parallel: part i gets local position (x[i], y[i], 1.8), so Head at
        // index 7 sits at (0, 2.2, 1.8) and Chest at index 10 at (0, 1.6, 1.8). The index order is
        // also the child order under Body.
        string[] names = { "Pelvis", "LeftLeg", "LeftFoot", "RightLeg", "RightFoot", "LeftArm", "LeftHand", "Head", "RightArm", "RightHand", "Chest" };
        float[] x = { 0, -0.2f, -0.2f, 0.2f, 0.2f, -0.5f, -0.5f, 0, 0.5f, 0.5f, 0 };
        float[] y = { 1, 0.5f, 0, 0.5f, 0, 1.5f, 1.2f, 2.2f, 1.5f, 1.2f, 1.6f };
        var parts = new Dictionary<string, GameObject>();
        for (int i = 0; i < names.Length; i++)
        {
            var part = Go(names[i], body);
            part.transform.localPosition = new Vector3(x[i], y[i], 1.8f);
            part.tag = deadNames.Contains(names[i]) ? "PlayerDead" : "player1Dead";
            part.AddComponent<Rigidbody>();
            part.AddComponent<CharacterJoint>();
            // Every part gets a Rigidbody, a CharacterJoint and a Collider, so the host steps each
            // one in its fixed loop.
            part.AddComponent<Collider>();
            parts[names[i]] = part;
        }
        parts["Head"].AddComponent<Lookat>();
        // The chest's upward force of 300 is also given to Balance: Forced holds the component and
        // Forces its starting vector.
        var chestForce = parts["Chest"].AddComponent<ConstantForce>();
        chestForce.force = new Vector3(0, 300, 0);
        // The feet look for the "Ground" tag that Arena gives its ground object.
        foreach (var foot in new[] { "LeftFoot", "RightFoot" }) parts[foot].AddComponent<GroundCheck>().groundTag = "Ground";
        foreach (var hand in new[] { "LeftHand", "RightHand" }) parts[hand].AddComponent<MainCharController>().effect = effect;
        // Only arms and hands get hinges; LeftPlayer and RightPlayer receive them below.
        foreach (var hinged in new[] { "LeftArm", "LeftHand", "RightArm", "RightHand" }) parts[hinged].AddComponent<HingeJoint>();
        var model = Go("Model", root, false);

        var controls = root.AddComponent<Controls>();
        var ai = root.AddComponent<AI>();
        var balance = root.AddComponent<Balance>();
        var move = root.AddComponent<moveTowards>();
        var left = root.AddComponent<LeftPlayer>();
        var right = root.AddComponent<RightPlayer>();

        controls.Chest = parts["Chest"].GetComponent<Rigidbody>();
        controls.LegsRoot = parts["Pelvis"].GetComponent<Rigidbody>();
        controls.LegsBalance = balance;
        controls.Primary = parts["RightHand"].GetComponent<Rigidbody>();
        controls.Primary2 = parts["LeftHand"].GetComponent<Rigidbody>();
        // Every wrestler gets the same keys: W, S, J and K.
        controls.ForwardsKey = KeyCode.W;
        controls.BackwardsKey = KeyCode.S;
        controls.PrimaryActionKey = KeyCode.J;
        controls.SecondaryActionKey = KeyCode.K;
        controls.left = left;
        controls.right = right;
        controls.leftLegGround = parts["LeftFoot"].GetComponent<GroundCheck>();
        controls.rightLegGround = parts["RightFoot"].GetComponent<GroundCheck>();
        controls.sumo = model;
        controls.move = move;

        // The AI starts disabled, so the host gives it no Start or Update until something enables
        // it.
        ai.enabled = false;
        ai.Control = controls;
        ai.HoldingDistance = 0;
        ai.Hand = parts["RightHand"].transform;
        ai.Hand2 = parts["LeftHand"].transform;
        ai.Chest = parts["Chest"].transform;

        balance.Chest = parts["Chest"].transform;
        balance.IsStanding = true;
        balance.playerHealth = 100;
        balance.Forced = new[] { chestForce };
        balance.Forces.Add(chestForce.force);

        move.value = 100;
        move.rbLeft = parts["LeftFoot"].GetComponent<Rigidbody>();
        move.rbRight = parts["RightFoot"].GetComponent<Rigidbody>();
        move.BodyBalance = balance;
        move.sphere = parts["Chest"];

        foreach (var arm in new[] { new KeyValuePair<MonoBehaviour, string>(left, "Left"), new KeyValuePair<MonoBehaviour, string>(right, "Right") })
        {
            // Private fields are set by name; 400f is boxed as a float, and FieldInfo.SetValue
            // throws ArgumentException if the force field has another type.
            Set(arm.Key, "shoulderHJ", parts[arm.Value + "Arm"].GetComponent<HingeJoint>());
            Set(arm.Key, "handHJ", parts[arm.Value + "Hand"].GetComponent<HingeJoint>());
            Set(arm.Key, "force", 400f);
        }
        return root;
    }

    /// <summary>The animated sumo that bows; its "Down" clip calls down1 at its end.</summary>
    static GameObject AnimatedSumo(string name, GameObject prefabs)
    {
        var sumo = Go(name, prefabs);
        // Setting this Animator's Down bool sends down1 half a second later if it is still true.
        Host.AnimationEvent(sumo.AddComponent<Animator>(), "Down", "down1", 0.5f);
        sumo.AddComponent<Sumo>();
        return sumo;
    }

    static GameObject Arena(string name, GameObject prefabs)
    {
        var arena = Go(name, prefabs);
        var ground = Go("Ground", arena);
        // The Ground tag matches the feet's groundTag; RingOut carries MustGameOver instead.
        ground.tag = "Ground";
        ground.AddComponent<CheckDead>();
        var ringOut = Go("RingOut", arena);
        ringOut.tag = "MustGameOver";
        ringOut.AddComponent<dead>();
        ringOut.AddComponent<CheckDead>();
        return arena;
    }
}
