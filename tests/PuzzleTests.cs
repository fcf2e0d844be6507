/*
 * Drives the puzzle props and each level's puzzle scripts through simulated time and checks what
 * they move, open or switch on. Every test builds a scene with the SceneTest helpers, stands
 * tagged bodies on pads, drops hot or cold shots onto targets, advances time with Wait or
 * Host.Frame, then asserts on positions, angles, flags and texts. Most tests go in rounds: first
 * only part of each puzzle's conditions are met and nothing may start, then the rest are met and
 * every part must start. Host.Reset begins a second, separate scene inside the same test.
 */
using UnityEngine;
using Xunit;

public class PuzzleTests : SceneTest
{
    /// <summary>
    /// World height of a component's object, used for lifts, boxes and capsules that travel
    /// vertically.
    /// </summary>
    private static float Y(Component c) => c.transform.position.y;

    [Fact]
    public void MechanismsGatesBridgesAndRiverMove()
    {
        // The mechanism starts at the origin with its endpoint at y 5, so after one active second
        // it is expected exactly at 5 and back at 0 two seconds after it is turned off.
        MechanismProp mech = Mechanism(5);
        GateProp gate = Gate();
        GateProp vertical = Gate(true);
        // Child 0 is the L leaf and child 1 the R leaf, in the order Gate() creates them. A
        // horizontal gate starts them at yaw 185 and 180, a vertical one at 95 and 90.
        GameObject l = gate.transform.GetChild(0).gameObject, r = gate.transform.GetChild(1).gameObject;
        GameObject vl = vertical.transform.GetChild(0).gameObject, vr = vertical.transform.GetChild(1).gameObject;
        GameObject b = Obj("CurveBridge");
        CurveBridgeProp curve = Add<CurveBridgeProp>(b);
        curve.speed = 45;
        // The turning bridge has its pad as platform1, and the player is placed on that pad before
        // time starts running.
        Platform_Prop pad = Pad(0);
        RotBrigeProp turning = Add<RotBrigeProp>(Obj("RotBridge"));
        turning.platform1 = pad.gameObject;
        turning.speed = 45;
        // The river gets a Renderer first because the test reads the texture offset from that
        // renderer's material.
        GameObject river = Obj("River");
        river.AddComponent<Renderer>();
        Add<RiverMove_Prop>(river);
        // One frame passes with every flag still false, so the props start from rest before they
        // are switched on.
        Host.Frame();

        // All four moving props are switched on in the same step so that the one-second readings
        // below are compared over the same interval.
        mech.active = gate.gateactive = vertical.gateactive = curve.active = true;
        GameObject player = Stand("Player1", pad.gameObject);
        Wait(1f);
        Assert.Equal(5f, Y(mech));
        // Expected after one second: the horizontal L leaf moves from 185 to about 270 and R from
        // 180 to about 93. The vertical L leaf moves from 95 to about 181 and R from 90 to about
        // 4.
        Assert.InRange(Yaw(l), 270f, 272f);
        Assert.InRange(Yaw(r), 92f, 95f);
        Assert.InRange(Yaw(vl), 180f, 182f);
        Assert.InRange(Yaw(vr), 3f, 5f);
        // With the player on its pad and speed 45, the turning bridge is expected at a yaw between
        // 40 and 45 after one second.
        Assert.InRange(Yaw(turning.gameObject), 40f, 45f);
        // Compared to two decimal places, so any offset from 0.095 to 0.105 passes.
        Assert.Equal(0.1f, river.GetComponent<Renderer>().material.mainTextureOffset.x, 2);

        // The curve bridge is left active here. Only the mechanism and both gates are switched
        // off.
        mech.active = gate.gateactive = vertical.gateactive = false;
        // Lifting the player ten units up takes it off the pad. The turning bridge is then
        // expected to keep the yaw it reached rather than turn back.
        player.transform.position = new Vector3(0, 10, 0);
        Wait(2f);
        Assert.Equal(0f, Y(mech));
        // Two seconds after switching off, each leaf is expected near its starting yaw again: 185
        // and 180 for the horizontal gate, 95 for the vertical L leaf.
        Assert.InRange(Yaw(l), 183f, 187f);
        Assert.InRange(Yaw(r), 180f, 182f);
        Assert.InRange(Yaw(vl), 93f, 97f);
        Assert.InRange(Yaw(turning.gameObject), 40f, 45f);
        // Three seconds after activation the curve bridge's z angle is expected between 299 and
        // 300, and unchanged half a second later, so it must have stopped while still active.
        float z = b.transform.rotation.eulerAngles.z;
        Assert.InRange(z, 299f, 300f);
        Wait(0.5f);
        Assert.Equal(z, b.transform.rotation.eulerAngles.z);
    }

    [Fact]
    public void GlassBoxesComeCountLeaveAndSwapTheBoard()
    {
        // Three "Cont" texts give the banner three one-page sections.
        Level level = BuildLevel<GameManager_Second>("Cont", "Cont", "Cont");
        var boxes = new[] { GlassBox(level, 10), GlassBox(level, 20), GlassBox(level, 30) };
        // Each glass box is created at y 10 and has its start point at y 5, so by the end of this
        // wait the first box is expected to rest at 5 to three decimals.
        Wait(2.1f);
        ReadBanner(level);
        Assert.Equal(5f, Y(boxes[0]), 3);
        boxes[0].isactive = true;
        // Two frames pass before the counter is read, so the update that reacts to isactive and
        // the one that writes the text both get a frame.
        Host.Frame();
        Host.Frame();
        Assert.Equal("1", level.Counter.text);
        // Over the 2.1 s that follow activation, the banner is expected to stay closed for 1.9 s
        // and to be open by 2.1 s. The box is expected to disappear only half a second after that.
        Wait(1.9f);
        Assert.False(level.Info.infoactive);
        Wait(0.2f);
        Assert.True(level.Info.infoactive && boxes[0].gameObject.activeSelf);
        Wait(0.5f);
        Assert.False(boxes[0].gameObject.activeSelf);
        Assert.Equal("1", level.Counter.text);
        // Activating the remaining two boxes together must raise the counter from 1 to 3 and show
        // Board1, the board child created inactive.
        boxes[1].isactive = boxes[2].isactive = true;
        Host.Frame();
        Host.Frame();
        Assert.Equal("3", level.Counter.text);
        Assert.True(level.Board.transform.GetChild(1).gameObject.activeSelf);

        // A box soon in place, activated at once and gone within two seconds.
        Host.Reset();
        // This second scene never reads its banner, so the level text is left unread.
        Level quick = BuildLevel<GameManager_Second>("Cont", "Cont");
        GlassBox_Prop box = GlassBox(quick, 10);
        // The box is put 0.2 above its start point with a faster speed, and "t" is held for
        // exactly one frame before the box is activated.
        box.transform.position = new Vector3(10, 5.2f, 0);
        box.speed = 0.1f;
        Wait(1.2f);
        Host.HoldKey("t");
        Host.Frame();
        Host.ReleaseKey("t");
        box.isactive = true;
        Wait(0.5f);
        // Half a second after activation the box is expected between y 2 and 3, on its way down
        // from about 5 towards its endpoint at 0.
        Assert.InRange(Y(box), 2f, 3f);
        Wait(2f);
        Assert.False(box.gameObject.activeSelf);
        Assert.True(quick.Info.infoactive);
    }

    [Fact]
    public void CapsuleAndRainCloudMarkTheFinalPoint()
    {
        // A single "Cont" text is enough here because the banner is never read.
        Level level = BuildLevel<GameManager_Third>("Cont");
        Capsule_Prop capsule = Capsule(level);
        Host.Frame();
        capsule.isactive = true;
        Wait(0.6f);
        // Vector3 == in Unity compares approximately, so the Left child only has to reach its open
        // target at x 45.1, one unit past its start at 46.1, within that tolerance.
        Assert.True(capsule.transform.GetChild(0).position == capsule.L_target.transform.position);
        Assert.True(level.Cine.cam4trigger);
        Wait(1.1f);
        // The capsule starts at y -30, so y -35 means it has dropped five units in the 1.7 s since
        // activation.
        Assert.Equal(-35f, Y(capsule));
        Assert.True(level.Info.finalpoint);

        Host.Reset();
        Level third = BuildLevel<GameManager_Third>("Cont");
        // The cloud's five Part children are indexed below: child 3 carries the renderer whose
        // material is checked and child 4 is shown later.
        FinalCloud_Prop cloud = RainCloud(third);
        Host.Frame();
        cloud.active = true;
        Host.Frame();
        // Assert.Same checks reference identity: the renderer must now hold the very Material
        // object that Add created for the darkcloud field.
        Assert.Same(cloud.darkcloud, cloud.transform.GetChild(3).GetComponent<Renderer>().material);
        Assert.False(cloud.transform.GetChild(4).gameObject.activeSelf);
        Wait(0.6f);
        Assert.True(cloud.transform.GetChild(4).gameObject.activeSelf);
        // Passes only when the rain sound is not yet playing and soundoff is true.
        Assert.False(cloud.rainsound.isPlaying || cloud.soundoff == false);
        Wait(1f);
        Assert.True(cloud.rainsound.isPlaying);
        // Rain is expected 1.6 s after activation and the final point another 1.5 s later, so it
        // is still false here.
        Assert.False(third.Info.finalpoint);
        Wait(1.5f);
        Assert.True(third.Info.finalpoint);
    }

    [Fact]
    public void TutorialPuzzlesStartTheirPartsAndCutscenes()
    {
        // Three "Cont" texts let ReadBanner get through the opening section of the banner.
        Level level = BuildLevel<GameManager_Tutorial>("Cont", "Cont", "Cont");
        // Each pad has its own x so that its trigger box does not overlap the pads next to it.
        Platform_Prop a = Pad(10), b = Pad(12), up = Pad(14), down = Pad(16), ice = Pad(18), left = Pad(20), right = Pad(22);
        MechanismProp block = Mechanism(5), stair = Mechanism(5), bridge = Mechanism(5);
        GateProp gate4 = Gate(), gate5 = Gate();
        ArrowProperties fixedArrow = Arrow(30, false), turning = Arrow(33), arrow5 = Arrow(36);
        IcyObject_Prop icy = Icy(40);
        // Mech sets each named field to the linked component's GameObject. A misspelt field name
        // is silently left unset.
        Mech<Mech_IA_Tutorial>(("infomanager", level.Info), ("plat1", a), ("plat2", b), ("block", block));
        // Both check zones already hold the state they want, so this puzzle waits only on its
        // arrows.
        Mech<Mech_IIA_Tutorial>(("arrowNR", fixedArrow), ("arrowR", turning), ("collider1", Check(0, "water", "water")), ("collider2", Check(5, "ice", "ice")), ("stair", stair), ("cammanager", level.Cine));
        Mech<Mech_IIIA_Tutorial>(("platUpCold", up), ("platDownHot", down), ("bridge", bridge), ("cammanager", level.Cine));
        Mech<Mech_IVA_Tutorial>(("plat1", ice), ("icy", icy), ("gate", gate4), ("cammanager", level.Cine));
        Mech<Mech_VA_Tutorial>(("arrow", arrow5), ("platL", left), ("platR", right), ("gate", gate5), ("cammanager", level.Cine));
        // Both zones get a 2×2×2 trigger, a Marker child and a Trigger_Tutorial. Only the second
        // zone is tagged "Finish".
        GameObject zone = Obj("TriggerZone", null, 50, 0, 0);
        GameObject finish = Obj("FinishZone", null, 60, 0, 0, "Finish");
        foreach (GameObject z in new[] { zone, finish })
        {
            Box(z, 2, 2, 2, true);
            Obj("Marker", z);
            Add<Trigger_Tutorial>(z).infomanager = level.Info.gameObject;
        }
        Wait(2.1f);
        ReadBanner(level);

        // First round: every two-pad puzzle has just one pad occupied, and no arrow or icy object
        // has been shot, so nothing may start yet.
        Stand("Player1", a.gameObject);
        Stand("Player2", up.gameObject);
        Stand("Player1", ice.gameObject);
        Stand("Player1", left.gameObject);
        Stand("Player2", right.gameObject);
        Wait(0.1f);
        Assert.False(block.active || bridge.active || gate4.gateactive || gate5.gateactive || level.Info.infoactive);

        // Second round: the second pads are filled and one Hot shot lands on each arrow and on the
        // icy object.
        Stand("Player2", b.gameObject);
        Stand("Player1", down.gameObject);
        Shoot("Hot", fixedArrow.gameObject);
        Shoot("Hot", turning.gameObject);
        Shoot("Hot", icy.gameObject);
        Shoot("Hot", arrow5.gameObject);
        Wait(0.1f);
        Assert.True(block.active && level.Info.infoactive);
        Assert.True(bridge.active && level.Cine.cam3trigger && level.Cine.istutorial);
        Assert.True(gate4.gateactive && level.Cine.cam5trigger);
        Assert.True(gate5.gateactive && level.Cine.cam6trigger);
        // The stair is expected to stay off after the first Hot shot on the turning arrow, even
        // two seconds later.
        Assert.False(stair.active);
        Wait(2f);
        Assert.False(stair.active);
        // A second Hot shot on the turning arrow, then four seconds, is expected to leave it
        // facing 'L' and to start the stair with cutscene 2.
        Shoot("Hot", turning.gameObject);
        Wait(4f);
        Assert.Equal('L', turning.direction);
        Assert.True(stair.active && level.Cine.cam2trigger);

        // One player alone in the trigger zone must leave it active. Only when both players are
        // inside are both zones expected to close, with the end panel and banner shown.
        Stand("Player1", zone);
        Wait(0.1f);
        Assert.True(zone.activeSelf);
        Stand("Player2", zone);
        Stand("Player1", finish);
        Stand("Player2", finish);
        Wait(0.1f);
        Assert.False(zone.activeSelf || finish.activeSelf);
        Assert.True(level.EndPanel.activeSelf && level.Info.infoactive);
    }

    [Fact]
    public void FirstLevelPuzzlesStartTheirParts()
    {
        // Four "Cont" texts, one section more than the tutorial.
        Level level = BuildLevel<GameManager_First>("Cont", "Cont", "Cont", "Cont");
        ArrowProperties cold = Arrow(30), hot = Arrow(33);
        MechanismProp m1 = Mechanism(5), m2 = Mechanism(5), plan = Mechanism(5), parkour = Mechanism(5), lift = Mechanism(5);
        GateProp gate2 = Gate(), gate3 = Gate();
        // The ob pad is tagged "Object" instead of "Player", and below an "Untagged" body is stood
        // on it.
        Platform_Prop p1 = Pad(10), p2 = Pad(12), ob = Pad(14, "Object"), one = Pad(16), two = Pad(18), v1 = Pad(20), v2 = Pad(22);
        LeverProp[] levers = { Lever(level, 40), Lever(level, 42) };
        Mech<Mech_IIA_First>(("arrow1", cold), ("arrow2", hot), ("mechanism1", m1), ("mechanism2", m2), ("cammanager", level.Cine));
        // The cold arrow feeds arrowup and the hot arrow arrowdown. Both checks already hold their
        // wanted state.
        Mech<Mech_IIB_First>(("collider1", Check(0, "water", "water")), ("collider2", Check(5, "cloud", "cloud")), ("arrowup", cold), ("arrowdown", hot), ("gate", gate2));
        Mech<Mech_IIIA_First>(("platformP1", p1), ("platformP2", p2), ("platformOb", ob), ("gate", gate3));
        Mech<Mech_IVB_First>(("platPlayer1", one), ("platPlayer2", two), ("plan", plan));
        Mech<Mech_VA_First>(("platform1", v1), ("platform2", v2), ("parkour", parkour));
        Mech<Mech_PlatFinale_First>(("lever1", levers[0]), ("lever2", levers[1]), ("mechanism", lift), ("cammanager", level.Cine));
        Wait(2.1f);
        ReadBanner(level);

        // First round: one Cold shot, one player on each of p1 and p2, one pad of the other pair,
        // and only the first lever shot. No mechanism may start.
        Shoot("Cold", cold.gameObject);
        Stand("Player1", p1.gameObject);
        Stand("Player2", p2.gameObject);
        Stand("Player1", one.gameObject);
        Shoot("Hot", levers[0].gameObject);
        Wait(0.1f);
        Assert.False(m1.active || gate3.gateactive || plan.active || parkour.active || lift.active);

        // Second round: the hot arrow is shot Hot, ob, two and v2 are occupied and the second
        // lever is shot. Pad v1 is never used, so Player1 on v2 alone is expected to start the
        // parkour.
        Shoot("Hot", hot.gameObject);
        Stand("Untagged", ob.gameObject);
        Stand("Player2", two.gameObject);
        GameObject standing = Stand("Player1", v2.gameObject);
        Shoot("Hot", levers[1].gameObject);
        Wait(0.1f);
        Assert.True(m1.active && m2.active && level.Cine.cam2trigger);
        Assert.True(gate3.gateactive && parkour.active && plan.active);
        Assert.True(lift.active && level.Cine.cam3trigger);
        // Gate 2 is expected to open with a delay: still closed at 0.1 s and open by 2.1 s.
        Assert.False(gate2.gateactive);
        Wait(2f);
        Assert.True(gate2.gateactive);

        // Taking the player off v2 and shooting the hot arrow Cold is expected to switch both the
        // parkour and mechanism 1 back off.
        standing.transform.position = new Vector3(0, 10, 0);
        Shoot("Cold", hot.gameObject);
        Wait(0.1f);
        Assert.False(parkour.active || m1.active);
    }

    [Fact]
    public void SecondLevelPuzzlesStartTheirParts()
    {
        // Four "Cont" texts for this level's opening section.
        Level level = BuildLevel<GameManager_Second>("Cont", "Cont", "Cont", "Cont");
        // The four checks are shared by several puzzle scripts below. Each already holds the state
        // it wants.
        CheckWaterState[] checks = { Check(0, "water", "water"), Check(5, "ice", "ice"), Check(10, "cloud", "cloud"), Check(15, "water", "water") };
        ArrowProperties c = Arrow(30), h = Arrow(33), hl = Arrow(36), cr = Arrow(39), hr = Arrow(42), cl = Arrow(45);
        Platform_Prop icePad = Pad(10), one = Pad(12), two = Pad(14), t1 = Pad(16), t2 = Pad(18), t3 = Pad(20), live = Pad(22);
        IcyObject_Prop icegate = Icy(50);
        GateProp gateA = Gate(), gateB = Gate(), gateC = Gate(), gateD = Gate();
        GameObject b = Obj("CurveBridge");
        CurveBridgeProp bridge = Add<CurveBridgeProp>(b);
        MechanismProp parkour = Mechanism(5), lift = Mechanism(5), plane = Mechanism(5), runway = Mechanism(5), centre = Mechanism(5);
        // The three glass boxes feed the final lift, which is expected to start only once all
        // three are active.
        GlassBox_Prop[] boxes = { GlassBox(level, 60), GlassBox(level, 62), GlassBox(level, 64) };
        GameObject[] clouds = { Obj("Cloud1"), Obj("Cloud2"), Obj("Cloud3") };
        // The centre and the three clouds get Renderers because the finale swaps the centre's
        // material and the test reads it.
        centre.gameObject.AddComponent<Renderer>();
        foreach (GameObject cloud in clouds)
        {
            cloud.AddComponent<Renderer>();
        }

        Mech<Mech_IA_Second>(("platform", icePad), ("icegate", icegate), ("gate", gateA));
        Mech<Mech_IB_Second>(("checkcollider1", checks[0]), ("checkcollider2", checks[1]), ("platform1", one), ("platform2", two), ("bridge", bridge));
        Mech<Mech_IIA_Second>(("platform1", t1), ("platform2", t2), ("platform3", t3), ("parkour", parkour), ("cammanager", level.Cine));
        Mech<Mech_IIB_Second>(("checkcollider1", checks[0]), ("checkcollider2", checks[1]), ("checkcollider3", checks[2]), ("checkcollider4", checks[3]), ("arrow1", c), ("arrow2", h), ("arrow3", hl), ("arrow4", cr), ("gate", gateB));
        Mech<Mech_IIIC_Second>(("checkcollider1", checks[0]), ("checkcollider2", checks[1]), ("checkcollider3", checks[2]), ("checkcollider4", checks[3]), ("arrow1", cr), ("arrow2", hl), ("gate", gateC));
        Mech<Mech_IVA_Second>(("checkcollider", checks[2]), ("arrow", h), ("gate", gateD));
        Mech<Mech_PlatFin_Second>(("mechanism", lift), ("glassbox1", boxes[0]), ("glassbox2", boxes[1]), ("glassbox3", boxes[2]), ("cammanager", level.Cine));
        Mech<Mech_VA_Second>(("platform", live), ("parkour", runway));
        Mech<Mech_VC_Second>(("checkcollider1", checks[0]), ("checkcollider2", checks[1]), ("checkcollider3", checks[2]), ("checkcollider4", checks[3]), ("arrow1", hr), ("arrow2", c), ("arrow3", cl), ("arrow4", h), ("plane", plane));
        // The finale script is kept so that its cloud end points and speed can be set after Mech
        // has wired it.
        var finale = Mech<Mech_Finale_nuvole_Second>(("cloudcentro", centre), ("cloud1", clouds[0].transform), ("cloud2", clouds[1].transform), ("cloud3", clouds[2].transform), ("infobanner", level.Info), ("cammanager", level.Cine));
        finale.cloud1_endp = new Vector3(-5, 0, 0);
        finale.cloud2_endp = new Vector3(5, 0, 0);
        finale.cloud3_endp = new Vector3(0, 0, 5);
        finale.speed = 0.5f;
        Wait(2.1f);
        ReadBanner(level);

        // First round: for each multi-pad puzzle only some pads are occupied. Each arrow gets the
        // shot paired with it in the list below.
        Stand("Player1", icePad.gameObject);
        Stand("Player1", one.gameObject);
        Stand("Player1", t1.gameObject);
        Stand("Player2", t2.gameObject);
        GameObject onLive = Stand("Player1", live.gameObject);
        foreach (var (arrow, shot) in new[] { (c, "Cold"), (h, "Hot"), (hl, "Hot"), (cr, "Cold"), (hr, "Hot"), (cl, "Cold") })
        {
            Shoot(shot, arrow.gameObject);
        }
        // Only two of the three boxes are activated, so the lift must not start yet.
        boxes[0].isactive = boxes[1].isactive = true;
        Wait(0.1f);
        Assert.False(gateA.gateactive || bridge.active || parkour.active || lift.active || plane.active);
        // Gate D (a cloud check and a Hot arrow h) and the runway (Player1 on live) have
        // everything they need from the first round.
        Assert.True(gateD.gateactive && runway.active);

        // Second round: the icegate is shot Hot, the missing pads are filled and the third box is
        // activated.
        Shoot("Hot", icegate.gameObject);
        Stand("Player2", two.gameObject);
        Stand("Player2", t3.gameObject);
        boxes[2].isactive = true;
        Wait(2f);
        Assert.True(gateA.gateactive && !icegate.gameObject.activeSelf);
        Assert.True(bridge.active);
        Assert.True(parkour.active && level.Cine.cam2trigger);
        Assert.True(lift.active && level.Cine.cam3trigger);
        // Gates B and C and the plane still wait on arrows that have had only one shot.
        Assert.False(gateC.gateactive || gateB.gateactive || plane.active);

        // A second Hot on hl and a second Cold on cl, then four seconds, is expected to open gates
        // B and C and start the plane. Moving the player off live must stop the runway.
        Shoot("Hot", hl.gameObject);
        Shoot("Cold", cl.gameObject);
        onLive.transform.position = new Vector3(0, 10, 0);
        Wait(4f);
        Assert.True(gateB.gateactive && gateC.gateactive && plane.active);
        Assert.False(runway.active);

        // Switching the centre cloud on is what starts the finale.
        centre.active = true;
        Wait(0.3f);
        // Cloud 3 starts at the origin and is expected at its end point (0, 0, 5) within 0.3 s,
        // compared with Unity's approximate ==.
        Assert.True(clouds[2].transform.position == finale.cloud3_endp);
        Assert.True(level.Info.finalpoint && level.Cine.cam4trigger);
        Assert.Same(finale.greycloud, centre.GetComponent<Renderer>().material);
    }

    [Fact]
    public void ThirdLevelPuzzlesStartTheirParts()
    {
        // Four "Cont" texts for the opening section.
        Level level = BuildLevel<GameManager_Third>("Cont", "Cont", "Cont", "Cont");
        CheckWaterState[] checks = { Check(0, "water", "water"), Check(5, "ice", "ice"), Check(10, "cloud", "cloud"), Check(15, "water", "water") };
        // The pool check both wants and holds water. The out parameter returns its water prop so
        // the carry puzzle can use it as normalWat.
        CheckWaterState pool = Check(20, "water", "water", out GenericWaterProp water);
        // This check wants ice but holds water, so gate 7b can open only after this prop is shot
        // Cold.
        CheckWaterState short1 = Check(25, "ice", "water", out GenericWaterProp toFreeze);
        ArrowProperties cr = Arrow(30), hr = Arrow(33), hl = Arrow(36), cl = Arrow(39);
        Platform_Prop l = Pad(10), r = Pad(12), e1 = Pad(14), g1 = Pad(16), g2 = Pad(18), b1 = Pad(20), p2 = Pad(22), p1 = Pad(24);
        IcyObject_Prop icy = Icy(50);
        GateProp gateIA = Gate(), gateIB = Gate(), gate3 = Gate(), gate3b = Gate(), gate7 = Gate(), gate7b = Gate();
        MechanismProp park1 = Mechanism(5), stair = Mechanism(5), either = Mechanism(5), live = Mechanism(5), fives = Mechanism(5), lift = Mechanism(5);
        Vent_Prop fan = Fan(60);
        GameObject bucket = Obj("BucketWater", null, 0, -10, 0);
        bucket.AddComponent<Renderer>();
        CondizProp[] conds = { Conditioner(level, 70), Conditioner(level, 72) };

        Mech<Mech_IA_Third>(("platformL", l), ("platformR", r), ("arrow", cr), ("gate", gateIA), ("icy", icy), ("cammanager", level.Cine));
        Mech<Mech_IB_Third>(("platformL", l), ("platformR", r), ("arrow", cr), ("gate", gateIB), ("icy", icy), ("cammanager", level.Cine));
        Mech<Mech_IIA_Third>(("arrowT", cr), ("arrowM", hr), ("arrowB", cr), ("parkour1", park1), ("stair", stair), ("cammanager", level.Cine));
        // Both platform fields point at e1, so one player on e1 is expected to meet both.
        Mech<Mech_IIB_Third>(("platform1", e1), ("platform2", e1), ("parkour", either));
        var carry = Mech<Mech_IIIA_Third>(("platform1", g1), ("platform2", g2), ("gate", gate3), ("coll", pool), ("normalWat", water), ("bucketWat", bucket.transform), ("vent", fan));
        // The bucket starts at y -10 and is expected to finish exactly at upbuckpos (20, 1.5, 22).
        carry.ventcollpos = new Vector3(20, 0.5f, 22);
        carry.upbuckpos = new Vector3(20, 1.5f, 22);
        Mech<Mech_IIIB_Third>(("checkcollider1", checks[0]), ("checkcollider2", checks[1]), ("checkcollider3", checks[2]), ("checkcollider4", checks[3]), ("arrow1", cr), ("arrow2", hl), ("gate", gate3b), ("plat", b1));
        Mech<Mech_VA_Third>(("arrow", hr), ("collL", checks[0]), ("collR", checks[1]), ("parkour", live));
        Mech<Mech_VB_Third>(("checkcollider1", checks[0]), ("checkcollider2", checks[1]), ("checkcollider3", checks[2]), ("checkcollider4", checks[3]), ("arrow1", cr), ("arrow2", hr), ("arrow3", hl), ("arrow4", cr), ("parkour", fives), ("cammanager", level.Cine));
        Mech<Mech_VIIA_Third>(("checkcollider1", checks[0]), ("checkcollider2", checks[1]), ("checkcollider3", checks[2]), ("checkcollider4", checks[3]), ("arrow1", hr), ("arrow2", cl), ("arrow3", cr), ("arrow4", hr), ("icy", icy), ("gate", gate7));
        Mech<Mech_VIIB_Third>(("plat1", p2), ("plat2", p1), ("coll1", checks[0]), ("coll2", short1), ("icy", icy), ("gate", gate7b));
        Mech<Mech_PlatFin_Third>(("cond1", conds[0]), ("cond2", conds[1]), ("mechanism", lift), ("cammanager", level.Cine));
        Wait(2.1f);
        ReadBanner(level);

        // First round: each two-pad puzzle gets one player, the four arrows get one shot each and
        // only the first conditioner is shot.
        Stand("Player1", l.gameObject);
        Stand("Player2", r.gameObject);
        Stand("Player2", e1.gameObject);
        Stand("Player1", g1.gameObject);
        Stand("Player2", p2.gameObject);
        Stand("Player1", p1.gameObject);
        foreach (var (arrow, shot) in new[] { (cr, "Cold"), (hr, "Hot"), (hl, "Hot"), (cl, "Cold") })
        {
            Shoot(shot, arrow.gameObject);
        }
        Shoot("Cold", conds[0].gameObject);
        Wait(0.1f);
        Assert.False(gateIA.gateactive || gate3.gateactive || gate3b.gateactive || lift.active);
        Assert.True(either.active && live.active);
        // After the first round the pool's water prop is expected to be hidden and the bucket's
        // renderer switched on.
        Assert.False(water.gameObject.activeSelf);
        Assert.True(bucket.GetComponent<Renderer>().enabled);

        // Second round: the icy object is shot Hot, g2 and b1 are filled, the second conditioner
        // is shot Cold and the fan is shot Hot.
        Shoot("Hot", icy.gameObject);
        Stand("Player2", g2.gameObject);
        Stand("Player1", b1.gameObject);
        Shoot("Cold", conds[1].gameObject);
        Shoot("Hot", fan.gameObject);
        Wait(2f);
        // Both IA and IB share the pads, arrow and icy object, yet each has its own gate and
        // cutscene, so both must open.
        Assert.True(gateIA.gateactive && level.Cine.cam6trigger);
        Assert.True(gateIB.gateactive && level.Cine.cam7trigger);
        Assert.True(park1.active && stair.active && level.Cine.cam2trigger);
        Assert.True(gate3.gateactive && gate3b.gateactive);
        Assert.True(lift.active && level.Cine.cam3trigger);
        Assert.False(fives.active || gate7.gateactive || gate7b.gateactive);

        // Third round: second shots on hl and cl are expected to start the fives parkour and open
        // gate 7, but not gate 7b.
        Shoot("Hot", hl.gameObject);
        Shoot("Cold", cl.gameObject);
        Wait(4f);
        Assert.True(fives.active && level.Cine.cam5trigger && gate7.gateactive);
        Assert.False(gate7b.gateactive);
        // By now the bucket is expected to have been carried up to upbuckpos and the carry puzzle
        // to report ready.
        Assert.True(bucket.transform.position == carry.upbuckpos && carry.ready);
        Shoot("Cold", toFreeze.gameObject);
        Wait(0.1f);
        Assert.True(gate7b.gateactive);

        // The fan is on before the water check has ever passed.
        Host.Reset();
        // With no level here, a floor is added so the water prop has something to rest on.
        Floor();
        // This check wants water but holds ice, so it fails until the prop is shot Hot.
        CheckWaterState frozen = Check(0, "water", "ice", out GenericWaterProp ice);
        Vent_Prop vent = Fan(10);
        // The bucket starts 0.1 below upbuckpos, at the same x and z.
        GameObject hidden = Obj("BucketWater", null, 0, 1.4f, 22);
        hidden.AddComponent<Renderer>();
        var early = Mech<Mech_IIIA_Third>(("platform1", Pad(20)), ("platform2", Pad(22)), ("gate", Gate()), ("coll", frozen), ("normalWat", ice), ("bucketWat", hidden.transform), ("vent", vent));
        early.ventcollpos = new Vector3(0, 0.5f, 22);
        early.upbuckpos = new Vector3(0, 1.5f, 22);
        Host.Frame();
        // The fan is shot Hot a full second before the ice is shot, so the fan is already on when
        // the check first passes.
        Shoot("Hot", vent.gameObject);
        Wait(1f);
        Shoot("Hot", ice.gameObject);
        Wait(3f);
        // Even in this order, the bucket is expected to end at upbuckpos and the puzzle to report
        // ready.
        Assert.True(hidden.transform.position == early.upbuckpos && early.ready);
    }
}
