/*
 * Builds small menu, camera and door scenes from bare objects, drives them with Host frames,
 * clicks and key presses, and checks active flags, positions, scene names and the stored character
 * choice. Navigation and CharacterMenu build the main-menu hierarchy that several tests share.
 * PauseScene adds each GameMenu it creates to the menus list, so a test can tell which copy is
 * still alive after a scene load. Scene builders are registered under scene names, and each test
 * steps two frames after a load before it asserts.
 */
using System.Collections.Generic;
using BrokenVector.LowPolyFencePack;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// Shared clicked object for handlers that are not tied to a particular button.
    /// </summary>
    private readonly GameObject button = Obj("Button");
    /// <summary>
    /// Filled by PauseScene in creation order: index 0 is the main-menu copy, 1 the copy built with
    /// Second_Level, and 2 the copy rebuilt by the reload.
    /// </summary>
    private readonly List<GameMenu> menus = new List<GameMenu>();

    /// <summary>
    /// Panel order matters because Shown reads panels by child index. Panel0 gets five items, and
    /// Item4 is later used as the exit confirmation.
    /// </summary>
    private static MainMenuNavigation Navigation()
    {
        GameObject menu = Obj("Menu");
        GameObject first = Obj("Panel0", menu);
        for (int i = 0; i < 5; i++)
        {
            // Items 0 to 3 start active and Item4 starts hidden, so the exit confirmation is
            // closed at the start.
            Obj("Item" + i, first, active: i < 4);
        }
        Obj("Panel1", menu);
        Obj("Panel2", menu);
        MainMenuNavigation nav = Add<MainMenuNavigation>(menu);
        nav.startbutton = Obj("StartButton");
        return nav;
    }

    /// <summary>
    /// Reads activeSelf, so the result is the panel's own flag whatever its parent's state.
    /// </summary>
    private static bool Shown(MainMenuNavigation nav, int panel) => nav.transform.GetChild(panel).gameObject.activeSelf;

    [Fact]
    public void MainMenuShowsOnePanelAndStepsForwardAndBack()
    {
        MainMenuNavigation nav = Navigation();
        // After one frame only panel 0 shows and the start button is hidden.
        Host.Frame();
        Assert.Equal(new[] { true, false, false }, new[] { Shown(nav, 0), Shown(nav, 1), Shown(nav, 2) });
        Assert.False(nav.startbutton.activeSelf);

        // Play moves from panel 0 to 1, LevelSelected from 1 to 2, and Back returns from 2 to 1.
        Host.Click(button, nav.OnPlayPressed);
        Assert.Equal(new[] { false, true, false }, new[] { Shown(nav, 0), Shown(nav, 1), Shown(nav, 2) });
        Host.Click(button, nav.OnLevelSelected);
        Assert.True(Shown(nav, 2));
        Host.Click(button, nav.OnBackPressed);
        Assert.Equal(new[] { false, true, false }, new[] { Shown(nav, 0), Shown(nav, 1), Shown(nav, 2) });

        // Item4 of panel 0 is the confirmation that Exit shows and No hides.
        GameObject confirm = nav.transform.GetChild(0).GetChild(4).gameObject;
        Host.Click(button, nav.OnExitPressed);
        Assert.True(confirm.activeSelf);
        Host.Click(button, nav.OnNoExitPressed);
        Assert.False(confirm.activeSelf);
        // No only closes the confirmation; only Yes sets QuitRequested.
        Assert.False(Host.QuitRequested);
        Host.Click(button, nav.OnYesExitPressed);
        Assert.True(Host.QuitRequested);
    }

    /// <summary>
    /// Each character button gets a Highlight child at index 0, which the tests read to see whether
    /// that choice is still offered.
    /// </summary>
    private static (MainMenuNavigation, SettingsMainMenu, Dictionary<string, GameObject>) CharacterMenu()
    {
        MainMenuNavigation nav = Navigation();
        SettingsMainMenu settings = Add<SettingsMainMenu>(Obj("Settings"));
        var buttons = new Dictionary<string, GameObject>();
        foreach (string tag in new[] { "P1_F", "P1_M", "P2_F", "P2_M" })
        {
            buttons[tag] = Obj(tag, tag: tag);
            Obj("Highlight", buttons[tag]);
        }
        nav.p1F_butt = buttons["P1_F"];
        nav.p1M_butt = buttons["P1_M"];
        nav.p2F_butt = buttons["P2_F"];
        nav.p2M_butt = buttons["P2_M"];
        return (nav, settings, buttons);
    }

    // Each character button's OnClick names both handlers.
    private static void Pick(MainMenuNavigation nav, SettingsMainMenu settings, GameObject button)
    {
        // Runs the navigation handler first and then the settings handler in one click. The extra
        // frame lets the start button's state update before the caller asserts.
        Host.Click(button, () =>
        {
            nav.onCharacterSelect();
            settings.onCharacterSelect();
        });
        Host.Frame();
    }

    [Fact]
    public void ChosenCharactersSpawnInTheChosenLevel()
    {
        var (nav, settings, buttons) = CharacterMenu();
        Level level = null;
        // The builder stores the level it makes, so the test can inspect the spawned players after
        // the load.
        Host.Scenes["First_Level"] = () => level = BuildLevel<GameManager_First>("Cont");
        Host.Frame();

        Pick(nav, settings, buttons["P1_M"]);
        // Picking P1_M turns its own highlight off and leaves P1_F's on.
        Assert.False(buttons["P1_M"].transform.GetChild(0).gameObject.activeSelf);
        Assert.True(buttons["P1_F"].transform.GetChild(0).gameObject.activeSelf);
        Assert.False(nav.startbutton.activeSelf);
        // The start button shows only after both players have chosen.
        Pick(nav, settings, buttons["P2_F"]);
        Assert.True(nav.startbutton.activeSelf);

        // The level is chosen before Start is pressed; the two frames cover the scene load.
        Host.Click(button, settings.SelectFirstLevel);
        Host.Click(nav.startbutton, settings.OnStartGamePressed);
        Host.Frame();
        Host.Frame();
        Assert.Equal("First_Level", SceneManager.GetActiveScene().name);
        // PlayerToUse keeps the choices, which shows they outlive the menu scene.
        Assert.Equal(('M', 'F'), (PlayerToUse.player1, PlayerToUse.player2));
        Assert.Equal("p1M(Clone)", level.Player1.name);
        Assert.Equal("p2F(Clone)", level.Player2.name);
        Assert.True(level.Player1.transform.position == level.Spawn1.transform.position);
        Assert.True(level.Player2.transform.position == level.Spawn2.transform.position);
        // Unity's overloaded == returns true for a destroyed object, so this shows the menu went
        // away with its scene.
        Assert.True(nav == null);
    }

    [Fact]
    public void WithNoChoicePlayerOneIsFAndPlayerTwoIsM()
    {
        // No Pick calls here, so the defaults apply: 'F' for player 1 and 'M' for player 2.
        var (nav, settings, _) = CharacterMenu();
        Level level = null;
        Host.Scenes["Tutorial_Real"] = () => level = BuildLevel<GameManager_Tutorial>("Cont");
        Host.Frame();
        Host.Click(button, settings.SelectTutorial);
        Host.Click(button, settings.OnStartGamePressed);
        Host.Frame();
        Host.Frame();
        Assert.Equal("p1F(Clone)", level.Player1.name);
        Assert.Equal("p2M(Clone)", level.Player2.name);
    }

    [Fact]
    public void MenuCamerasPanInTurnAndGoBackToTheirStart()
    {
        GameObject rig = Obj("Cameras");
        for (int i = 0; i < 4; i++)
        {
            Obj("Cam" + i, rig, active: false);
        }
        MainMenu_CamMov tour = Add<MainMenu_CamMov>(rig);
        // Starts are 10 apart on x and every end is 3 units above its start, so any move shows up
        // as a change from the start position.
        var starts = new[] { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(20, 0, 0), new Vector3(30, 0, 0) };
        tour.startcam1 = starts[0];
        tour.startcam2 = starts[1];
        tour.startcam3 = starts[2];
        tour.startcam4 = starts[3];
        tour.endcam1 = starts[0] + Vector3.up * 3;
        tour.endcam2 = starts[1] + Vector3.up * 3;
        tour.endcam3 = starts[2] + Vector3.up * 3;
        tour.endcam4 = starts[3] + Vector3.up * 3;
        tour.speedcam1 = tour.speedcam2 = tour.speedcam3 = tour.speedcam4 = 1f;

        var order = new List<int>();
        // Over 14 frames, order records each camera that is away from its start, but only when it
        // differs from the last entry. A camera that stays away for several frames is therefore
        // listed once per turn.
        for (int frame = 0; frame < 14; frame++)
        {
            Host.Frame();
            for (int i = 0; i < 4; i++)
            {
                bool away = rig.transform.GetChild(i).position != starts[i];
                if (away && (order.Count == 0 || order[order.Count - 1] != i))
                {
                    order.Add(i);
                }
            }
        }
        // Cameras 2, 1, 3, 4, then 2 again; each ends back at its start.
        Assert.Equal(new[] { 1, 0, 2, 3, 1 }, order);
        // After the tour, camera 4 is back at its start and inactive, while camera 2 is active
        // again.
        Assert.True(rig.transform.GetChild(3).position == starts[3]);
        Assert.True(rig.transform.GetChild(1).gameObject.activeSelf);
        Assert.False(rig.transform.GetChild(3).gameObject.activeSelf);
    }

    /// <summary>
    /// The Menu child sits at index 0 of GameMenu, and tests read it as the pause panel. The three
    /// sub-panels start hidden.
    /// </summary>
    private void PauseScene()
    {
        GameObject canvas = Obj("Canvas");
        GameObject holder = Obj("GameMenu", canvas);
        Obj("Menu", holder);
        GameMenu menu = Add<GameMenu>(holder);
        menu.exitpanel = Obj("ExitPanel", holder, active: false);
        menu.restartpanel = Obj("RestartPanel", holder, active: false);
        menu.commandpanel = Obj("CommandPanel", holder, active: false);
        menus.Add(menu);
    }

    /// <summary>
    /// Holds the key for exactly one frame, so the key goes down and comes up once.
    /// </summary>
    private static void Press(string key)
    {
        Host.HoldKey(key);
        Host.Frame();
        Host.ReleaseKey(key);
    }

    [Fact]
    public void PauseMenuOpensInLevelsAndLivesAcrossLoads()
    {
        GameObject marker = null;
        Level level = null;
        Host.Scenes["MainMenu"] = PauseScene;
        Host.Scenes["Second_Level"] = () =>
        {
            PauseScene();
            level = BuildLevel<GameManager_Second>("Cont");
            marker = Obj("LevelMarker");
        };
        // In MainMenu, escape leaves the pause panel closed.
        SceneManager.LoadScene("MainMenu");
        Host.Frame();
        Host.Frame();
        GameMenu menu = menus[0];
        GameObject panel = menu.transform.GetChild(0).gameObject;
        Press("escape");
        Assert.False(panel.activeSelf);

        SceneManager.LoadScene("Second_Level");
        Host.Frame();
        Host.Frame();
        // The level's own GameMenu is gone while the main-menu copy survives, so panel still
        // points at a live object.
        Assert.True(menus[1] == null);
        Assert.True(menu != null);
        Press("escape");
        Assert.True(panel.activeSelf);
        // The level's quiz manager leaves the pause alone: the opening and the clock wait.
        Wait(60f);
        // After a minute of pause, time is still stopped and the cinematic still blocks movement.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(level.Cine.blockmove);
        Press("escape");
        Assert.False(panel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        // With finalpoint set, clicking Cont makes the clock read "00:00" 0.6 s later.
        level.Info.finalpoint = true;
        Host.Frame();
        Host.Click(level.Cont, level.Info.OnContClick);
        Wait(0.6f);
        Assert.Equal("00:00", level.Time.text);

        Press("escape");
        Host.Click(button, menu.ContinueGame);
        Assert.False(panel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Press("escape");
        Assert.True(panel.activeSelf);
        Host.Click(button, menu.ContinueGame);

        // Each opener shows its own panel, and ChooseCloseButton hides that panel again.
        foreach (var (open, shown) in new (System.Action, GameObject)[] { (menu.CommandList, menu.commandpanel), (menu.ReloadPanel, menu.restartpanel), (menu.ExitPanel, menu.exitpanel) })
        {
            Host.Click(button, open);
            Assert.True(shown.activeSelf);
            Host.Click(button, menu.ChooseCloseButton);
            Assert.False(shown.activeSelf);
        }

        // The reload runs the builder again, which replaces marker. The old reference must then
        // compare equal to null while the new one does not.
        GameObject before = marker;
        Host.Click(button, menu.ReloadLevel);
        Host.Frame();
        Host.Frame();
        Assert.True(before == null);
        Assert.True(marker != null);
        Assert.Equal("Second_Level", SceneManager.GetActiveScene().name);
        Assert.True(menus[2] == null && menu != null);

        Press("escape");
        // ReturnToMenu restores the time scale to 1 and leaves the panel closed.
        Host.Click(button, menu.ReturnToMenu);
        Host.Frame();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void FenceDoorOpensOnAClickAndShutsOnTheNext()
    {
        GameObject door = Obj("Door");
        Box(door);
        door.AddComponent<DoorToggle>();
        Host.Frame();
        // The first OnMouseDown turns the door to face +x, and the second turns it back to +z.
        door.SendMessage("OnMouseDown");
        Assert.True(door.transform.forward == Vector3.right);
        door.SendMessage("OnMouseDown");
        Assert.True(door.transform.forward == Vector3.forward);
    }
}
