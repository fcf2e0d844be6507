/*
 * Builds test scenes in code with the parts and inspector fields that the game's scripts read, so
 * the tests can drive them through Host. Small builders each make one prop (pads, arrows, water
 * checks, gates, lifts, levers, boxes), and Add and Set fill public fields by reflection.
 * BuildLevel joins these into a whole level with manager, banner, cutscenes, board, quiz, spawns
 * and player prefabs. The SceneTest constructor resets Host and the static player and tracker
 * state before each test, because xUnit makes a fresh test class instance for every test. Parallel
 * runs are disabled because that state is static and shared.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Notes each object made from a prefab that carries it, so a test can find the copies.
/// </summary>
public class Tracker : MonoBehaviour
{
    /// <summary>
    /// Static and shared by every test, so the SceneTest constructor clears it to keep copies from
    /// an earlier test out of the list.
    /// </summary>
    public static readonly List<GameObject> made = new List<GameObject>();

    void Awake()
    {
        made.Add(gameObject);
    }
}

/// <summary>
/// Builds scenes the way the levels wire them: objects, colliders, bodies and inspector fields.
/// </summary>
public abstract class SceneTest
{
    /// <summary>
    /// xUnit runs this before every test method. It clears the host, the tracked copies and both
    /// player choices, which are set to the null char.
    /// </summary>
    protected SceneTest()
    {
        Host.Reset();
        Tracker.made.Clear();
        PlayerToUse.player1 = '\0';
        PlayerToUse.player2 = '\0';
    }

    /// <summary>
    /// The position is set after parenting, so x, y and z are world coordinates. A child made with
    /// the defaults sits at the world origin, not at its parent. The object is activated or
    /// deactivated last.
    /// </summary>
    protected static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        go.transform.position = new Vector3(x, y, z);
        go.tag = tag ?? "Untagged";
        go.SetActive(active);
        return go;
    }

    // Adds a component and gives it its own sounds and materials, as the scene assigns them.
    protected static T Add<T>(GameObject go) where T : Component
    {
        T c = go.AddComponent<T>();
        // GetFields also returns inherited public fields. Only fields typed exactly AudioSource or
        // Material that are still null are filled, so arrays and subclass-typed fields are
        // skipped.
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.FieldType == typeof(AudioSource) && f.GetValue(c) == null)
            {
                // Every AudioSource field gets its own new component on the same object, so two
                // sound fields never share a source.
                f.SetValue(c, go.AddComponent<AudioSource>());
            }
            else if (f.FieldType == typeof(Material) && f.GetValue(c) == null)
            {
                // Every null Material field gets a fresh Material named after the field, so a test
                // can use Assert.Same to check that a renderer now holds that exact instance.
                f.SetValue(c, new Material { name = f.Name });
            }
        }
        return c;
    }

    // Sets an inspector field by name; a field the component lacks is left out.
    protected static void Set(object target, string field, object value)
    {
        // GetField(string) finds only public fields. A value of the wrong type for the field makes
        // SetValue throw.
        target.GetType().GetField(field)?.SetValue(target, value);
    }

    protected static BoxCollider Box(GameObject go, float sx = 1, float sy = 1, float sz = 1, bool trigger = false)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(sx, sy, sz);
        box.isTrigger = trigger;
        return box;
    }

    protected static Rigidbody Body(GameObject go, bool gravity = true)
    {
        Rigidbody rb = go.AddComponent<Rigidbody>();
        rb.useGravity = gravity;
        return rb;
    }

    // A body that stands in a player's place: tagged, solid, not falling.
    protected static GameObject Stand(string tag, GameObject where)
    {
        // Placed exactly at the target's position so its solid box overlaps the target's trigger.
        // The object's name and tag are both the given tag.
        GameObject p = Obj(tag, null, where.transform.position.x, where.transform.position.y, where.transform.position.z, tag);
        Box(p, 0.5f, 0.5f, 0.5f);
        // Without gravity the body stays where it is put instead of falling through a pad's
        // trigger box.
        Body(p, false);
        return p;
    }

    // A hot or cold shot placed on its target.
    protected static GameObject Shoot(string tag, GameObject target)
    {
        // Named with a "Shot" suffix and tagged "Hot" or "Cold", then centred on the target so the
        // two colliders overlap from the first frame.
        GameObject s = Obj(tag + "Shot", null, target.transform.position.x, target.transform.position.y, target.transform.position.z, tag);
        Box(s, 0.2f, 0.2f, 0.2f);
        Body(s, false);
        return s;
    }

    protected static GameObject Floor(float y = -0.5f)
    {
        GameObject floor = Obj("Floor", null, 0, y, 0);
        // A 100×1×100 box centred at y -0.5, so its top surface is at y 0.
        Box(floor, 100, 1, 100);
        // Layer 8 is the bit that PlayerPrefab's Ground mask 1 << 8 (256) selects.
        floor.layer = 8;
        return floor;
    }

    protected static Platform_Prop Pad(float x, string tag = "Player")
    {
        // Pads are tagged "Player" unless told otherwise. Their children are Base (child 0) and
        // Light (child 1), the latter with a Renderer.
        GameObject pad = Obj("Pad", null, x, 0, 0, tag);
        Box(pad, 1, 1, 1, true);
        Obj("Base", pad, x);
        Obj("Light", pad, x).AddComponent<Renderer>();
        return Add<Platform_Prop>(pad);
    }

    protected static ArrowProperties Arrow(float x, bool rotable = true)
    {
        // The arrow root sits at y 5 with a solid box, so shots placed on it collide with it. Mesh
        // is child 0, and Pivot sits under Mesh.
        GameObject root = Obj("Arrow", null, x, 5, 0);
        Box(root);
        Body(root, false);
        GameObject mesh = Obj("Mesh", root, x, 5, 0);
        mesh.AddComponent<Renderer>();
        Obj("Pivot", mesh, x, 5, 0);
        ArrowProperties arrow = Add<ArrowProperties>(root);
        arrow.RotableArrow = rotable;
        arrow.rotspeed = 50f;
        return arrow;
    }

    // A water prop in the given state ("water", "ice" or "cloud"), resting on a floor.
    protected static GenericWaterProp Water(float x, float z, string state, string tag = null)
    {
        // The root's unit box is centred at y 0.5, so its bottom rests exactly on the floor top at
        // 0.
        GameObject root = Obj("WaterProp", null, x, 0.5f, z, tag);
        Box(root);
        Body(root);
        Add<Animator>(root);
        foreach (string child in new[] { "Water", "Ice", "Cloud" })
        {
            // Water, Ice and Cloud become children 0, 1 and 2, each with a unit trigger box.
            Box(Obj(child, root, x, 0.5f, z), 1, 1, 1, true);
        }
        GenericWaterProp prop = Add<GenericWaterProp>(root);
        // "water" and any other unknown string leave both flags false.
        prop.isIce = state == "ice";
        prop.isCloud = state == "cloud";
        return prop;
    }

    // A check zone wanting the given state, with a water prop inside in the state it has.
    protected static CheckWaterState Check(float x, string wanted, string has)
    {
        return Check(x, wanted, has, out _);
    }

    protected static CheckWaterState Check(float x, string wanted, string has, out GenericWaterProp prop)
    {
        // The 2×2×2 trigger spans x±1, y -0.5 to 1.5 and z 19 to 21. The water prop made at the
        // same x and z is therefore inside it.
        GameObject zone = Obj("Check", null, x, 0.5f, 20);
        Box(zone, 2, 2, 2, true);
        CheckWaterState check = Add<CheckWaterState>(zone);
        // An unknown wanted string sets none of the three flags.
        check.water = wanted == "water";
        check.ice = wanted == "ice";
        check.cloud = wanted == "cloud";
        prop = Water(x, 20, has);
        return check;
    }

    protected static IcyObject_Prop Icy(float x)
    {
        GameObject icy = Obj("Icy", null, x, 0, 10);
        Box(icy, 1, 1, 1, true);
        Obj("Cover", icy, x, 0, 10);
        return Add<IcyObject_Prop>(icy);
    }

    protected static LeverProp Lever(Level level, float x)
    {
        GameObject l = Obj("Lever", null, x, 0, 10);
        Box(l, 1, 1, 1, true);
        Add<Animator>(l);
        LeverProp lever = Add<LeverProp>(l);
        // The switcher is a Switch child with a Renderer. The banner and manager are passed as
        // GameObjects, not components.
        lever.switcher = Obj("Switch", l).AddComponent<Renderer>().gameObject;
        lever.infobanner = level.Info.gameObject;
        lever.gamemanager = level.Manager.gameObject;
        return lever;
    }

    protected static CondizProp Conditioner(Level level, float x)
    {
        GameObject c = Obj("Cond", null, x, 0, 10);
        Box(c, 1, 1, 1, true);
        // Five Renderer parts, children 0 to 4.
        for (int k = 0; k < 5; k++)
        {
            Obj("Part" + k, c, x, 0, 10).AddComponent<Renderer>();
        }
        CondizProp cond = Add<CondizProp>(c);
        cond.infomanager = level.Info.gameObject;
        cond.gamemanager = level.Manager.gameObject;
        return cond;
    }

    // A fan: blades on child 1, its light on child 3, solid so shots hit it.
    protected static Vent_Prop Fan(float x)
    {
        GameObject v = Obj("Fan", null, x, 0, 0);
        // A non-trigger box, unlike pads and icy objects.
        Box(v);
        for (int i = 0; i < 4; i++)
        {
            Obj("Part" + i, v, x, 0, 0).AddComponent<Renderer>();
        }
        return Add<Vent_Prop>(v);
    }

    // A puzzle's mechanism script, its fields pointed at the props it reads and the parts it drives.
    protected static T Mech<T>(params (string field, Component part)[] links) where T : MonoBehaviour
    {
        // The object is named after the script type. Each link is passed to Set, so a link whose
        // field name the script lacks is dropped silently.
        T mech = Add<T>(Obj(typeof(T).Name));
        foreach (var (field, part) in links)
        {
            // The field gets the part's GameObject, whatever kind of component was linked.
            Set(mech, field, part.gameObject);
        }
        return mech;
    }

    protected static MechanismProp Mechanism(float endY, float speed = 0.5f)
    {
        GameObject m = Obj("Mechanism");
        MechanismProp mech = Add<MechanismProp>(m);
        // The mechanism object sits at the origin, so endY is the height it has to reach.
        mech.endpoint = new Vector3(0, endY, 0);
        mech.speed = speed;
        return mech;
    }

    protected static GateProp Gate(bool vertical = false)
    {
        GameObject g = Obj("Gate");
        // L is made first and R second, so they are children 0 and 1.
        GameObject left = Obj("L", g);
        GameObject right = Obj("R", g);
        // The L leaf starts 5 degrees past the R leaf: 185 against 180, or 95 against 90 when
        // vertical.
        left.transform.rotation = Quaternion.Euler(0, vertical ? 95 : 185, 0);
        right.transform.rotation = Quaternion.Euler(0, vertical ? 90 : 180, 0);
        GateProp gate = Add<GateProp>(g);
        gate.isvertical = vertical;
        gate.speed = 90;
        return gate;
    }

    protected static Capsule_Prop Capsule(Level level)
    {
        // Left and Right sit one unit either side of the centre x 47.1. Their open targets sit two
        // units out, at 45.1 and 49.1, and are created after the component, so they become
        // children 2 and 3.
        GameObject c = Obj("Capsule", null, 47.1f, -30, -20.6f);
        Obj("Left", c, 46.1f, -30, -20.6f);
        Obj("Right", c, 48.1f, -30, -20.6f);
        Capsule_Prop capsule = Add<Capsule_Prop>(c);
        capsule.L_target = Obj("LeftOpen", c, 45.1f, -30, -20.6f);
        capsule.R_target = Obj("RightOpen", c, 49.1f, -30, -20.6f);
        capsule.infobanner = level.Info.gameObject;
        capsule.cammanager = level.Cine.gameObject;
        return capsule;
    }

    protected static FinalCloud_Prop RainCloud(Level level)
    {
        GameObject c = Obj("RainCloud");
        for (int i = 0; i < 5; i++)
        {
            // Five Renderer parts, children 0 to 4. The rain cloud test reads child 3's material
            // and child 4's active state.
            Obj("Part" + i, c).AddComponent<Renderer>();
        }
        FinalCloud_Prop cloud = Add<FinalCloud_Prop>(c);
        cloud.infomanager = level.Info.gameObject;
        cloud.cammanager = level.Cine.gameObject;
        return cloud;
    }

    protected static GlassBox_Prop GlassBox(Level level, float x)
    {
        // Created at y 10, five units above its start point at y 5. The endpoint is y 0.
        GlassBox_Prop box = Add<GlassBox_Prop>(Obj("GlassBox", null, x, 10, 0));
        box.startpoint = new Vector3(x, 5, 0);
        box.endpoint = new Vector3(x, 0, 0);
        box.speed = 0.04f;
        box.secondtowait = 1;
        box.infomanager = level.Info.gameObject;
        box.gamemanager = level.Manager.gameObject;
        box.cammanager = level.Cine.gameObject;
        return box;
    }

    // Start, one right answer, end: a quiz of one page passed.
    protected static void PassQuiz(Quiz_Manager quiz)
    {
        // Child 0 is StartPanels and child 1 is the first Page. That page's child 1 is its "Right"
        // answer, so only the first page is answered.
        Host.Click(quiz.transform.GetChild(0).gameObject, quiz.OnStartQuizPressed);
        Host.Click(quiz.transform.GetChild(1).GetChild(1).gameObject, quiz.OnAnswerClick);
        Host.Click(quiz.endbutton, quiz.OnEndButtonPressed);
        Host.Frame();
    }

    /// <summary>
    /// eulerAngles.y is normalised to the range 0 to 360, which the yaw ranges in the tests depend
    /// on.
    /// </summary>
    protected static float Yaw(GameObject go) => go.transform.rotation.eulerAngles.y;

    protected static void Wait(float seconds)
    {
        Host.Run(seconds);
    }

    /// <summary>
    /// A level scene: its manager, the guide banner, the cutscene cameras, the board, the quiz, the
    /// spawn points and the four player prefabs with controller, shooter, ground check and cameras.
    /// </summary>
    protected class Level
    {
        public MonoBehaviour Manager;
        public Info_Manager Info;
        public CinematicManager Cine;
        public Quiz_Manager Quiz;
        public GameObject Board, Title, Cont, Next, EndPanel, MenuButton, Spawn1, Spawn2;
        public TextMeshProUGUI Time, Perfect, Errors, Score, Counter;

        /// <summary>
        /// Found as the parent of the cutscene manager's camP1, so it can be read only once camP1
        /// has been assigned.
        /// </summary>
        public GameObject Player1 => Cine.camP1.transform.parent.gameObject;
        public GameObject Player2 => Cine.camP2.transform.parent.gameObject;
        /// <summary>
        /// Child 0 of the player root matches PlayerPrefab, where Body is created first and carries
        /// the controller.
        /// </summary>
        public PlayerRigidController Control1 => Player1.transform.GetChild(0).GetComponent<PlayerRigidController>();
        public PlayerRigidController Control2 => Player2.transform.GetChild(0).GetComponent<PlayerRigidController>();
        /// <summary>
        /// Banner child i is the i-th text tag passed to BuildLevel.
        /// </summary>
        public GameObject Text(int i) => Info.elfbanner.transform.GetChild(i).gameObject;
    }

    // texts: the banner's tags in order, "Cont" ending each section.
    protected static Level BuildLevel<T>(params string[] texts) where T : MonoBehaviour
    {
        var level = new Level();
        GameObject m = Obj("GameManager");
        level.Manager = m.AddComponent<T>();
        // The inactive holder keeps the shot template and the player prefabs out of the live
        // scene.
        GameObject prefabs = Obj("Prefabs", active: false);
        Floor();

        GameObject info = Obj("InfoManager");
        GameObject banner = Obj("ElfBanner", info, active: false);
        foreach (string tag in texts)
        {
            // Each tag becomes an inactive Text child of the banner, in the order given.
            Obj("Text", banner, tag: tag, active: false);
        }
        level.Cont = Obj("Cont", info, active: false);
        level.Next = Obj("Next", info);
        level.EndPanel = Obj("EndPanel", info, active: false);
        level.Info = Add<Info_Manager>(info);
        level.Info.elfbanner = banner;
        level.Info.transparence = Obj("Transparence", info, active: false);
        level.Info.contbutton = level.Cont;
        level.Info.nextbutton = level.Next;
        level.Info.endpanel = level.EndPanel;

        level.Board = Obj("Board");
        Obj("Board0", level.Board);
        // Board0 starts shown and Board1 hidden. The glass box test expects child 1 to be shown
        // once every box is active.
        Obj("Board1", level.Board, active: false);
        level.Title = Obj("Title", active: false);
        GameObject cine = Obj("CamManager");
        // Eight inactive cutscene children under the camera manager.
        for (int i = 0; i < 8; i++)
        {
            Obj("Cut" + i, cine, active: false);
        }
        level.Cine = Add<CinematicManager>(cine);
        level.Cine.infomanager = info;
        level.Cine.gameboard = level.Board;
        level.Cine.titlelevel = level.Title;
        level.Cine.startcamduration = 1f;
        level.Cine.endcamduration = 1f;

        level.Quiz = BuildQuiz("FinalQuiz");

        // The shot template is tagged "Hot" and carries the Tracker, so every copy made from it is
        // recorded in Tracker.made.
        GameObject shot = Obj("Shot", prefabs, tag: "Hot");
        Box(shot, 0.2f, 0.2f, 0.2f);
        Body(shot, false);
        Add<Projectile_Script>(shot);
        Add<Tracker>(shot);

        level.Spawn1 = Obj("Spawn1", null, 2, 1, 0);
        level.Spawn2 = Obj("Spawn2", null, -2, 1, 0);
        level.Time = Text("Time");
        level.Perfect = Text("Perfect");
        level.Errors = Text("Errors");
        level.Score = Text("Score");
        level.Counter = Text("Counter");
        level.MenuButton = Obj("MenuButton", active: false);
        // Counter is bound to levershoot, glassboxup and condizionatoriraff at once. Whichever of
        // these the manager type has shows the count, and Set skips the fields it lacks.
        var fields = new Dictionary<string, object>
        {
            ["quizmanager"] = level.Quiz.gameObject, ["infomanager"] = info, ["cammanager"] = cine,
            ["gameboard"] = level.Board, ["spawn_p1"] = level.Spawn1, ["spawn_p2"] = level.Spawn2,
            ["perfectquiz"] = level.Perfect, ["errorquiz"] = level.Errors, ["time"] = level.Time,
            ["punteggiofinale"] = level.Score, ["menubuttonfinale"] = level.MenuButton,
            ["levershoot"] = level.Counter, ["glassboxup"] = level.Counter, ["condizionatoriraff"] = level.Counter,
            ["finalding"] = m.AddComponent<AudioSource>(),
        };
        foreach (string p in new[] { "p1F", "p1M", "p2F", "p2M" })
        {
            // p1F and p1M are tagged "Player1", and p2F and p2M "Player2".
            fields[p] = PlayerPrefab(p, prefabs, p.StartsWith("p1") ? "Player1" : "Player2", shot);
        }
        foreach (var f in fields)
        {
            Set(level.Manager, f.Key, f.Value);
        }
        return level;
    }

    private static TextMeshProUGUI Text(string name)
    {
        return Obj(name, active: false).AddComponent<TextMeshProUGUI>();
    }

    protected static GameObject PlayerPrefab(string name, GameObject holder, string tag, GameObject shot)
    {
        GameObject root = Obj(name, holder);
        GameObject body = Obj("Body", root, tag: tag);
        // A 1×2×1 body, so the GroundCheck at y -1 sits on its bottom face.
        Box(body, 1, 2, 1);
        Body(body);
        Add<Animator>(body);
        // Muzzle is child 0, which is the spawnProjectile assigned below. GroundCheck is child 1.
        Obj("Muzzle", body, 0, 0, 1);
        Obj("GroundCheck", body, 0, -1, 0);
        PlayerRigidController control = Add<PlayerRigidController>(body);
        // Bit 8 (256) matches the layer that Floor sets.
        control.Ground = 1 << 8;
        TPSshooter shooter = Add<TPSshooter>(body);
        shooter.projectile = shot;
        shooter.spawnProjectile = body.transform.GetChild(0).gameObject;
        // Camera and AltCamera are siblings of Body under the root. AltCamera starts hidden.
        Obj("Camera", root);
        Obj("AltCamera", root, active: false);
        return root;
    }

    // A quiz manager whose pages carry the given tags; each page has a wrong and a right answer.
    protected static Quiz_Manager BuildQuiz(params string[] pages)
    {
        GameObject q = Obj("QuizManager");
        GameObject starts = Obj("StartPanels", q, active: false);
        // StartPanels is child 0 and holds one inactive Start panel per page.
        for (int i = 0; i < pages.Length; i++)
        {
            Obj("Start" + i, starts, active: false);
        }
        foreach (string tag in pages)
        {
            // Pages follow as children 1 to n. Each has Wrong (child 0, tagged WrongAns) and Right
            // (child 1, tagged CorrectAns).
            GameObject page = Obj("Page", q, tag: tag, active: false);
            Obj("Wrong", page, tag: "WrongAns").AddComponent<Button>();
            Obj("Right", page, tag: "CorrectAns").AddComponent<Button>();
        }
        Quiz_Manager quiz = Add<Quiz_Manager>(q);
        quiz.nextstep = Obj("NextStep");
        quiz.endbutton = Obj("EndButton");
        return quiz;
    }

    // Reads the banner through with Space up to the end of its section.
    protected static void ReadBanner(Level level)
    {
        // At most five presses. It stops as soon as the banner closes, so a banner that never
        // closes costs about 5 × 2.1 = 10.5 s plus five frames.
        for (int i = 0; i < 5 && level.Info.infoactive; i++)
        {
            // Space is held for exactly one frame and then released, so each press counts once.
            Host.HoldKey("space");
            Host.Frame();
            Host.ReleaseKey("space");
            Wait(2.1f);
        }
    }
}
