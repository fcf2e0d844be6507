/*
 * xUnit tests that play levels inside the stub host. Each test builds a level or loose props
 * through the SceneTest helpers, moves simulated time with Host.Frame, Host.Run and Wait, and
 * feeds in held keys and button clicks. It then asserts on the public state of the managers,
 * banners, quizzes and props. Host is global, so setups begin with Host.Reset. Started and Ended
 * wrap the common opening and ending of a level, and Case wraps each quiz mechanism. Checks are
 * tied to elapsed seconds, so the Wait spans in a test form one timeline: changing one shifts
 * every later check.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest
{
    /// <summary>
    /// Opens a level run by manager T and lets one frame run its start-up. Both player letters are
    /// set before that frame, so the level spawns those characters. The strings mark the banner's
    /// texts in order, and as BannerShowsOneTextAtATimeUntilASectionEnds shows, a "Cont" text
    /// closes a section, so this first section holds two texts.
    /// </summary>
    private static Level Started<T>() where T : MonoBehaviour
    {
        Host.Reset();
        PlayerToUse.player1 = 'M';
        PlayerToUse.player2 = 'F';
        Level level = BuildLevel<T>("Untagged", "Cont", "Cont");
        Host.Frame();
        return level;
    }

    /// <summary>
    /// Reads activeSelf, not activeInHierarchy, so a child counts as shown even while its parent is
    /// hidden.
    /// </summary>
    private static bool Active(GameObject go, int child) => go.transform.GetChild(child).gameObject.activeSelf;

    [Fact]
    public void EachLevelFreezesPlayersDuringCutscenesAndBannersAndSwapsTheirCameras()
    {
        foreach (Func<Level> start in new Func<Level>[] { Started<GameManager_Tutorial>, Started<GameManager_First>, Started<GameManager_Second>, Started<GameManager_Third> })
        {
            Level level = start();
            // Each player letter picks a prefab, and the stub's Instantiate adds the "(Clone)"
            // suffix, so 'M' and 'F' show up as "p1M(Clone)" and "p2F(Clone)".
            Assert.Equal(("p1M(Clone)", "p2F(Clone)"), (level.Player1.name, level.Player2.name));
            // At 0.5 s the opening cutscene holds both controllers. By 2.1 s the banner is up, and
            // the controllers stay held until it is read.
            Wait(0.5f);
            Assert.True(level.Cine.blockmove);
            Assert.False(level.Control1.canmove || level.Control2.canmove);
            Wait(1.6f);
            Assert.True(level.Info.infoactive);
            Assert.False(level.Control1.canmove || level.Control2.canmove);
            ReadBanner(level);
            Assert.True(level.Control1.canmove && level.Control2.canmove);

            // b works the first player's camera swap and m the second's: while the key is held,
            // child 2 shows instead of child 1, and only that player's controller, under child 0,
            // stops.
            foreach (var (key, player, other) in new[] { ("b", level.Player1, level.Control2), ("m", level.Player2, level.Control1) })
            {
                PlayerRigidController control = player.transform.GetChild(0).GetComponent<PlayerRigidController>();
                Host.HoldKey(key);
                Host.Frame();
                Assert.True(Active(player, 2) && !Active(player, 1));
                Assert.False(control.canmove);
                Assert.True(other.canmove);
                Host.ReleaseKey(key);
                Host.Frame();
                Assert.True(Active(player, 1) && !Active(player, 2));
                Assert.True(control.canmove);
            }
        }
    }

    /// <summary>
    /// Play time of 99.75 s plus the 0.25 s frame after the tally adds up to 100 s, which shows as
    /// "01:40". The five seconds run afterwards are not counted, as the later "01:40" assertion
    /// requires.
    /// </summary>
    private static Level Ended<T>(int perfect, int errors) where T : MonoBehaviour
    {
        Host.Reset();
        Level level = BuildLevel<T>("Cont");
        Host.Run(99.75f, 0.25f);
        // The quizzes' tally, and the final point that the capsule, clouds or rain mark.
        level.Quiz.perfectquiz = perfect;
        level.Quiz.totalerror = errors;
        level.Info.finalpoint = true;
        Host.Frame(0.25f);
        Host.Run(5f, 0.25f);
        // Clicking Cont on the final banner is what opens the end panel checked by the caller.
        Host.Click(level.Cont, level.Info.OnContClick);
        Host.Frame();
        return level;
    }

    [Fact]
    public void LevelEndRevealsTimeQuizzesErrorsAndScoreOneByOne()
    {
        var cases = new (Func<int, int, Level>, int, int, string)[]
        {
            (Ended<GameManager_First>, 5, 3, "100425 pti"),
            (Ended<GameManager_Second>, 5, 3, "100425 pti"),
            (Ended<GameManager_Third>, 7, 0, "107000 pti"),
        };
        foreach (var (end, perfect, errors, score) in cases)
        {
            Level level = end(perfect, errors);
            Assert.True(level.EndPanel.activeSelf);
            // Reveal timeline after the panel opens: the time at 0.6 s, quizzes and errors at 1.6
            // s, the score at 2.6 s and the menu button by 5.1 s.
            Wait(0.6f);
            Assert.Equal("01:40", level.Time.text);
            Assert.True(level.Time.gameObject.activeSelf);
            Assert.False(level.Perfect.gameObject.activeSelf);
            Wait(1f);
            Assert.Equal(perfect + "/7", level.Perfect.text);
            Assert.Equal(errors.ToString(), level.Errors.text);
            Assert.False(level.Score.gameObject.activeSelf);
            Wait(1f);
            Assert.Equal(score, level.Score.text);
            Assert.False(level.MenuButton.activeSelf);
            Wait(2.5f);
            Assert.True(level.MenuButton.activeSelf);
            // The last ding has died away; the reveal does not start again.
            AudioSource ding = level.Manager.GetComponent<AudioSource>();
            ding.Stop();
            Wait(1f);
            Assert.False(ding.isPlaying);

            // LoadScene takes effect at the end of the frame, so the MainMenu builder is
            // registered first and one Host.Frame follows the click before the active scene is
            // checked.
            Host.Scenes["MainMenu"] = () => Obj("Menu");
            // Manager's runtime type differs per level, so OnReturnMenuPress is looked up by name;
            // GetMethod with only a name finds public methods only.
            Host.Click(level.MenuButton, () => level.Manager.GetType().GetMethod("OnReturnMenuPress").Invoke(level.Manager, null));
            Host.Frame();
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        }
    }

    [Fact]
    public void OpeningAndCutscenesPlayOnceLowerFirst()
    {
        Level level = Started<GameManager_First>();
        GameObject cams = level.Cine.gameObject;
        // The scene was saved with the banner's overlay showing.
        level.Info.transparence.SetActive(true);
        // The opening hides the overlay and shows the title with cameras 0 and 1 for about a
        // second. It then swaps to the board and both player cameras and opens the banner.
        Wait(0.5f);
        Assert.False(level.Info.transparence.activeSelf);
        Assert.True(level.Title.activeSelf && Active(cams, 0) && Active(cams, 1));
        Assert.False(level.Board.activeSelf || level.Cine.camP1.activeSelf || level.Cine.camP2.activeSelf);
        Wait(0.6f);
        Assert.Equal((false, false, false), (level.Title.activeSelf, Active(cams, 0), Active(cams, 1)));
        Assert.True(level.Board.activeSelf && level.Cine.camP1.activeSelf && level.Cine.camP2.activeSelf);
        Assert.True(level.Info.infoactive);
        Press("t");
        Wait(1f);
        Assert.False(level.Info.infoactive);

        // What the mechanisms set when their puzzles are solved.
        level.Cine.cam3trigger = true;
        level.Cine.cam2trigger = true;
        // Both triggers are set in the same frame, and the camera-2 cutscene plays first. Camera
        // 3's follows about 3 s later, lasts 2 s, and is followed by the banner.
        Host.Frame();
        Host.Frame();
        Assert.True(Active(cams, 2) && !Active(cams, 3));
        Assert.False(level.Control1.canmove);
        Wait(3f);
        Assert.True(Active(cams, 3) && !Active(cams, 2));
        Wait(2f);
        Assert.False(Active(cams, 3));
        Assert.True(level.Info.infoactive);
        Wait(2f);
        ReadBanner(level);
        Host.Frame();
        Assert.True(level.Control1.canmove);

        // A second cam2trigger after its cutscene has played shows nothing and does not block
        // movement.
        level.Cine.cam2trigger = true;
        Host.Frame();
        Assert.False(Active(cams, 2));
        Assert.False(level.Cine.blockmove);

        Level tutorial = Started<GameManager_Tutorial>();
        // With istutorial set, the camera-3 cutscene ends with the banner closed and the player
        // free to move.
        tutorial.Cine.istutorial = true;
        Wait(2.1f);
        ReadBanner(tutorial);
        tutorial.Cine.cam3trigger = true;
        Wait(4.1f);
        Assert.False(tutorial.Info.infoactive);
        Assert.True(tutorial.Control1.canmove);
    }

    /// <summary>
    /// Holds the key for exactly one frame, so scripts see a single press. The release only counts
    /// on the next frame the caller runs.
    /// </summary>
    private static void Press(string key)
    {
        Host.HoldKey(key);
        Host.Frame();
        Host.ReleaseKey(key);
    }

    [Fact]
    public void BannerShowsOneTextAtATimeUntilASectionEnds()
    {
        Host.Reset();
        // Texts 0–1 form the first section, ending at the Cont text 1. Texts 2–4 form the second,
        // ending at the Cont text 4, and text 5 stands alone.
        Level level = BuildLevel<GameManager_Tutorial>("Untagged", "Cont", "Untagged", "Untagged", "Cont", "Cont");
        Wait(2.1f);
        Assert.True(level.Info.elfbanner.activeSelf && level.Text(0).activeSelf);
        // Space moves on to the next text. Next and Cont stay hidden, and Cont appears between 1.9
        // s and 2.1 s after the section's last text shows.
        Press("space");
        Host.Frame();
        Assert.True(level.Text(1).activeSelf && !level.Text(0).activeSelf);
        Assert.False(level.Next.activeSelf || level.Cont.activeSelf);
        Wait(1.9f);
        Assert.False(level.Cont.activeSelf);
        Wait(0.2f);
        Assert.True(level.Cont.activeSelf);
        Press("space");
        Host.Frame();
        Assert.False(level.Info.infoactive || level.Info.elfbanner.activeSelf);
        Assert.True(level.Control1.canmove);

        // A prop opens the next section; T skips to its end.
        level.Info.infoactive = true;
        Host.Frame();
        Assert.Equal((true, false), (level.Text(2).activeSelf, level.Text(3).activeSelf));
        Press("t");
        // T skips the rest of section two, texts 2 to 4, so texttoshow lands on 5, the first text
        // of the next section, and Next is shown.
        Wait(0.1f);
        Assert.Equal(5, level.Info.texttoshow);
        Assert.False(level.Info.infoactive);
        Assert.True(level.Next.activeSelf);

        // With finalpoint set, skipping the banner opens the end panel within that same frame.
        level.Info.finalpoint = true;
        level.Info.infoactive = true;
        Host.Frame();
        Press("t");
        Assert.True(level.EndPanel.activeSelf && level.Info.canshowendpanel);
    }

    /// <summary>
    /// In the quiz layout these tests rely on, page 0 is the start page, and on each later page
    /// child 0 is a wrong answer and child 1 the right one.
    /// </summary>
    private static (GameObject wrong, GameObject right) Answers(Quiz_Manager quiz, int page)
    {
        Transform p = quiz.transform.GetChild(page);
        return (p.GetChild(0).gameObject, p.GetChild(1).gameObject);
    }

    [Fact]
    public void QuizOpensOnBothPadsCountsAnswersAndOpensTheGateOnce()
    {
        // The pads sit 10 apart, so each player stands on only one of them.
        Platform_Prop pad1 = Pad(0);
        Platform_Prop pad2 = Pad(10);
        Quiz_Manager quiz = BuildQuiz("Untagged", "FinalQuiz");
        GateProp gate = Gate();
        Mech_VB_First mech = Add<Mech_VB_First>(Obj("Mech"));
        mech.platform1 = pad1.gameObject;
        mech.platform2 = pad2.gameObject;
        mech.quizmanager = quiz.gameObject;
        mech.gate = gate.gameObject;
        Stand("Player1", pad1.gameObject);
        Wait(0.1f);
        // One player alone does not open the quiz. With both players on their pads, it opens on
        // page 0 and sets timeScale to 0 until it ends.
        Assert.False(quiz.isactive);
        Stand("Player2", pad2.gameObject);
        Wait(0.1f);
        Assert.True(Active(quiz.gameObject, 0) && Active(quiz.transform.GetChild(0).gameObject, 0));
        Assert.Equal(0f, Time.timeScale);

        Host.Click(quiz.transform.GetChild(0).GetChild(0).gameObject, quiz.OnStartQuizPressed);
        Assert.True(Active(quiz.gameObject, 1));
        var (wrong, right) = Answers(quiz, 1);
        // A second click on the same wrong answer adds no error, because after the first click the
        // button's normal red becomes 135/255 and it stops being interactable.
        Host.Click(wrong, quiz.OnAnswerClick);
        Host.Click(wrong, quiz.OnAnswerClick);
        Button wrongButton = wrong.GetComponent<Button>();
        Assert.Equal(135f / 255f, wrongButton.colors.normalColor.r, 3);
        Assert.False(wrongButton.interactable);
        Host.Click(right, quiz.OnAnswerClick);
        Assert.Equal(1f, right.GetComponent<Button>().colors.normalColor.g, 3);
        // A page with any wrong click earns no perfect answer, so page 1 leaves one error and zero
        // perfect. Page 2, answered right twice, adds just one perfect.
        Assert.Equal((0, 1), (quiz.perfectquiz, quiz.totalerror));
        // Only the last page, tagged FinalQuiz, shows endbutton instead of nextstep.
        Assert.True(quiz.nextstep.activeSelf && !quiz.endbutton.activeSelf);

        Host.Click(quiz.nextstep, quiz.OnNextStepPressed);
        Assert.True(Active(quiz.gameObject, 2) && !Active(quiz.gameObject, 1));
        Host.Click(Answers(quiz, 2).right, quiz.OnAnswerClick);
        Host.Click(Answers(quiz, 2).right, quiz.OnAnswerClick);
        Assert.Equal(1, quiz.perfectquiz);
        Assert.True(quiz.endbutton.activeSelf);
        Host.Click(quiz.endbutton, quiz.OnEndButtonPressed);
        // After the end button, time runs again and the gate opens. Within 0.5 s the quiz has
        // closed and the gate sound is playing.
        Host.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(gate.gateactive);
        Wait(0.5f);
        Assert.False(quiz.isactive || Active(quiz.gameObject, 0));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(gate.opengatesound.isPlaying);
    }

    [Fact]
    public void EachQuizMechanismStartsItsPartOnce()
    {
        // Builds the second level, two pads and a mechanism of type T, wired by field name through
        // Set because each mechanism names its target field differently. One frame runs so the
        // target can be checked before anyone stands. Then both players stand, the quiz is passed,
        // and the target must have started with the quiz closed.
        void Case<T>(string field, Func<Level, GameObject> part, Func<GameObject, bool> started) where T : MonoBehaviour
        {
            Host.Reset();
            Level level = BuildLevel<GameManager_Second>("Cont");
            Platform_Prop pad1 = Pad(0);
            Platform_Prop pad2 = Pad(10);
            GameObject target = part(level);
            T mech = Add<T>(Obj("Mech"));
            Set(mech, "platform1", pad1.gameObject);
            Set(mech, "platform2", pad2.gameObject);
            Set(mech, "quizmanager", level.Quiz.gameObject);
            Set(mech, field, target);
            Host.Frame();
            Assert.False(started(target));
            Stand("Player1", pad1.gameObject);
            Stand("Player2", pad2.gameObject);
            Wait(0.1f);
            Assert.True(level.Quiz.isactive);
            PassQuiz(level.Quiz);
            // The type name in the message tells which mechanism failed.
            Assert.True(started(target), typeof(T).Name);
            Assert.False(level.Quiz.isactive);
        }

        // Target builders and started-checks, shared by the mechanisms that drive the same kind of
        // prop.
        Func<Level, GameObject> gate = l => Gate().gameObject;
        Func<GameObject, bool> gateOpen = g => g.GetComponent<GateProp>().gateactive;
        Func<Level, GameObject> mechanism = l => Mechanism(5).gameObject;
        Func<GameObject, bool> moving = m => m.GetComponent<MechanismProp>().active;
        Func<Level, GameObject> glass = l => GlassBox(l, 0).gameObject;
        Func<GameObject, bool> glassActive = g => g.GetComponent<GlassBox_Prop>().isactive;
        Case<Mech_VIA_First>("gate", gate, gateOpen);
        Case<Mech_VIAQ_Third>("gate", gate, gateOpen);
        Case<Mech_VIBQ_Third>("gate", gate, gateOpen);
        Case<Mech_Finale_First>("capsule", l => Capsule(l).gameObject, c => c.GetComponent<Capsule_Prop>().isactive);
        Case<Mech_IIIBQ_Second>("glassbox", glass, glassActive);
        Case<Mech_VIAQ_Second>("glassbox", glass, glassActive);
        Case<Mech_VICQ_Second>("glassbox", glass, glassActive);
        Case<Mech_FinaleQ_Second>("cloud", mechanism, moving);
        Case<Mech_IXAQ_Third>("plan", mechanism, moving);
        Case<Mech_IXBQ_Third>("plan", mechanism, moving);
        Case<Mech_FinalQ_Third>("ultimatecloud", l => RainCloud(l).gameObject, c => c.GetComponent<FinalCloud_Prop>().active);
    }
}
