using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the host's part: builds the main menu and the tutorial from the game's components, then
/// plays a short session through Host and prints what each step gave back.
/// </summary>
public static class Program
{
    private static MainMenuNavigation navigation;
    private static SettingsMainMenu settings;
    private static GameMenu pauseMenu;
    private static GameObject[] characterButtons;
    private static Info_Manager info;
    private static CinematicManager cutscenes;
    private static Platform_Prop pad1, pad2;
    private static MechanismProp block;
    private static GameObject shotPrefab;

    public static void Main()
    {
        Host.Scenes["MainMenu"] = BuildMainMenu;
        Host.Scenes["Tutorial_Real"] = BuildTutorial;
        GameObject button = new GameObject("Button");

        SceneManager.LoadScene("MainMenu");
        Frames(2);
        Say("menu loaded: scene " + SceneManager.GetActiveScene().name + ", start button shown " + navigation.startbutton.activeSelf);

        Pick(characterButtons[1]);
        Pick(characterButtons[2]);
        Say("characters picked: player 1 " + settings.player1 + ", player 2 " + settings.player2 + ", start button shown " + navigation.startbutton.activeSelf);

        Host.Click(button, settings.SelectTutorial);
        Host.Click(navigation.startbutton, settings.OnStartGamePressed);
        Frames(2);
        GameObject player1 = cutscenes.camP1.transform.parent.gameObject;
        GameObject player2 = cutscenes.camP2.transform.parent.gameObject;
        Say("start pressed: scene " + SceneManager.GetActiveScene().name + ", spawned " + player1.name + " at " + player1.transform.position + " and " + player2.name + " at " + player2.transform.position);

        Host.Run(cutscenes.startcamduration * 2 + 0.1f);
        Say("opening over: title shown " + cutscenes.titlelevel.activeSelf + ", banner open " + info.infoactive + ", players blocked " + !Body(player1).GetComponent<PlayerRigidController>().canmove);

        ReadBanner();
        Say("banner read: banner open " + info.infoactive + ", player 1 can move " + Body(player1).GetComponent<PlayerRigidController>().canmove);

        Host.SetAxis("Horizontal_P1", 1);
        Host.SetAxis("Horizontal_P2", 1);
        Host.Run(0.6f);
        Host.SetAxis("Horizontal_P1", 0);
        Host.SetAxis("Horizontal_P2", 0);
        Host.Run(1f);
        Say("players walked: pads '" + pad1.actualel + "' and '" + pad2.actualel + "', block at " + block.transform.position + ", banner open " + info.infoactive);

        ReadBanner();
        Host.HoldKey("v");
        Host.Frame();
        Host.ReleaseKey("v");
        Host.Frame();
        GameObject shot = Tracked.last;
        Say("shot fired: " + shot.name + " at " + shot.transform.position + " flying " + shot.GetComponent<Rigidbody>().velocity);
        Host.Run(1.1f);
        Say("a second later: shot gone " + (shot == null));

        Press("escape");
        Say("escape: pause menu open " + pauseMenu.transform.GetChild(0).gameObject.activeSelf + ", time scale " + Time.timeScale);
        Press("escape");
        Say("escape again: pause menu open " + pauseMenu.transform.GetChild(0).gameObject.activeSelf + ", time scale " + Time.timeScale);

        Host.Click(button, pauseMenu.ReturnToMenu);
        Frames(2);
        Say("return to menu: scene " + SceneManager.GetActiveScene().name + ", time scale " + Time.timeScale + ", player 1 gone " + (player1 == null));
    }

    private static void Say(string line)
    {
        Console.WriteLine(line);
    }

    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame();
        }
    }

    private static void Press(string key)
    {
        Host.HoldKey(key);
        Host.Frame();
        Host.ReleaseKey(key);
    }

    private static void Pick(GameObject character)
    {
        Host.Click(character, () =>
        {
            navigation.onCharacterSelect();
            settings.onCharacterSelect();
        });
        Host.Frame();
    }

    private static void ReadBanner()
    {
        for (int i = 0; i < 5 && info.infoactive; i++)
        {
            Press("space");
            Host.Run(2.1f);
        }
    }

    private static GameObject Body(GameObject player) => player.transform.GetChild(0).gameObject;

    private static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        go.transform.position = new Vector3(x, y, z);
        go.tag = tag;
        go.SetActive(active);
        return go;
    }

    // Adds a component with its sounds and materials assigned, as the scene assigns them.
    private static T Add<T>(GameObject go) where T : Component
    {
        T c = go.AddComponent<T>();
        foreach (FieldInfo f in typeof(T).GetFields())
        {
            if (f.FieldType == typeof(AudioSource))
            {
                f.SetValue(c, go.AddComponent<AudioSource>());
            }
            else if (f.FieldType == typeof(Material))
            {
                f.SetValue(c, new Material());
            }
        }
        return c;
    }

    private static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger = false)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }

    private static void BuildMainMenu()
    {
        GameObject canvas = Make("Canvas");
        GameObject panels = Make("Panels", canvas);
        GameObject first = Make("MainPanel", panels);
        for (int i = 0; i < 5; i++)
        {
            Make("Item" + i, first, active: i < 4);
        }
        Make("LevelPanel", panels);
        Make("CharacterPanel", panels);
        navigation = Add<MainMenuNavigation>(panels);
        navigation.startbutton = Make("StartButton", canvas);
        settings = Add<SettingsMainMenu>(Make("Settings", canvas));
        string[] tags = { "P1_F", "P1_M", "P2_F", "P2_M" };
        characterButtons = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            characterButtons[i] = Make(tags[i], canvas, tag: tags[i]);
            Make("Highlight", characterButtons[i]);
        }
        navigation.p1F_butt = characterButtons[0];
        navigation.p1M_butt = characterButtons[1];
        navigation.p2F_butt = characterButtons[2];
        navigation.p2M_butt = characterButtons[3];

        GameObject pause = Make("PauseCanvas");
        GameObject holder = Make("GameMenu", pause);
        Make("Menu", holder);
        GameMenu menu = Add<GameMenu>(holder);
        menu.exitpanel = Make("ExitPanel", holder, active: false);
        menu.restartpanel = Make("RestartPanel", holder, active: false);
        menu.commandpanel = Make("CommandPanel", holder, active: false);
        pauseMenu ??= menu;
    }

    private static void BuildTutorial()
    {
        GameObject manager = Make("GameManager");
        GameManager_Tutorial game = manager.AddComponent<GameManager_Tutorial>();
        GameObject floor = Make("Floor", null, 0, -0.5f, 0);
        Box(floor, 100, 1, 100);
        floor.layer = 8;

        GameObject infoObject = Make("InfoManager");
        GameObject banner = Make("ElfBanner", infoObject, active: false);
        foreach (string tag in new[] { "Untagged", "Cont", "Cont" })
        {
            Make("Text", banner, active: false, tag: tag);
        }
        info = Add<Info_Manager>(infoObject);
        info.elfbanner = banner;
        info.transparence = Make("Transparence", infoObject, active: false);
        info.contbutton = Make("ContButton", infoObject, active: false);
        info.nextbutton = Make("NextButton", infoObject);
        info.endpanel = Make("EndPanel", infoObject, active: false);

        GameObject board = Make("Board");
        Make("Board0", board);
        Make("Board1", board, active: false);
        GameObject cinematic = Make("CamManager");
        for (int i = 0; i < 8; i++)
        {
            Make("CutsceneCam" + i, cinematic, active: false);
        }
        cutscenes = cinematic.AddComponent<CinematicManager>();
        cutscenes.infomanager = infoObject;
        cutscenes.gameboard = board;
        cutscenes.titlelevel = Make("Title", active: false);
        cutscenes.startcamduration = 2f;

        GameObject prefabs = Make("Prefabs", active: false);
        shotPrefab = Make("Shot", prefabs, tag: "Hot");
        Box(shotPrefab, 0.2f, 0.2f, 0.2f);
        shotPrefab.AddComponent<Rigidbody>().useGravity = false;
        Add<Projectile_Script>(shotPrefab);
        shotPrefab.AddComponent<Tracked>();

        game.infomanager = infoObject;
        game.cammanager = cinematic;
        game.gameboard = board;
        game.spawn_p1 = Make("Spawn1", null, 0, 1, 0);
        game.spawn_p2 = Make("Spawn2", null, 0, 1, 5);
        game.p1F = Player("P1F", prefabs, "Player1");
        game.p1M = Player("P1M", prefabs, "Player1");
        game.p2F = Player("P2F", prefabs, "Player2");
        game.p2M = Player("P2M", prefabs, "Player2");

        pad1 = Pad(3, 0);
        pad2 = Pad(3, 5);
        block = Add<MechanismProp>(Make("Block", null, 10, 0, 0));
        block.startpoint = new Vector3(10, 0, 0);
        block.endpoint = new Vector3(10, 3, 0);
        block.speed = 0.05f;
        Mech_IA_Tutorial puzzle = Make("PuzzleIA").AddComponent<Mech_IA_Tutorial>();
        puzzle.infomanager = infoObject;
        puzzle.plat1 = pad1.gameObject;
        puzzle.plat2 = pad2.gameObject;
        puzzle.block = block.gameObject;
    }

    // Controller and shooter on child 0 with its muzzle and ground check, cameras on children 1 and 2.
    private static GameObject Player(string name, GameObject prefabs, string tag)
    {
        GameObject root = Make(name, prefabs);
        GameObject body = Make("Body", root, tag: tag);
        Box(body, 1, 2, 1);
        body.AddComponent<Rigidbody>();
        body.AddComponent<Animator>();
        GameObject muzzle = Make("Muzzle", body, 0, 0, 1);
        Make("GroundCheck", body, 0, -1, 0);
        body.AddComponent<PlayerRigidController>().Ground = 1 << 8;
        TPSshooter shooter = body.AddComponent<TPSshooter>();
        shooter.projectile = shotPrefab;
        shooter.spawnProjectile = muzzle;
        Make("Camera", root);
        Make("AltCamera", root, active: false);
        return root;
    }

    private static Platform_Prop Pad(float x, float z)
    {
        GameObject pad = Make("Pad", null, x, 0, z, tag: "Player");
        Box(pad, 1, 1, 1, true);
        Make("Base", pad, x, 0, z);
        Make("Light", pad, x, 0, z).AddComponent<Renderer>();
        return Add<Platform_Prop>(pad);
    }
}

/// <summary>
/// Remembers the last shot made from the prefab, so the session can follow it.
/// </summary>
public class Tracked : MonoBehaviour
{
    public static GameObject last;

    void Awake()
    {
        last = gameObject;
    }
}
